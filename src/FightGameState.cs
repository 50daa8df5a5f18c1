using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// State of the fight under way, from the start-fight reply until the fight closes: its server id,
/// the balls of the opening board and the soldier types that refill it, and the skill reports the
/// server checks the fight with (45079 ActivityNumReq per hero skill tapped, 45077 SkillReq per
/// heal applied).
/// </summary>
public class FightGameState
{
    private static FightGameState instance;

    public static FightGameState Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new FightGameState();
            }
            return instance;
        }
    }

    public string mFightId = string.Empty;

    /// <summary>
    /// Set once the fight is decided; bubbles no longer release skills then.
    /// </summary>
    public bool mIsClosed;

    /// <summary>
    /// Enemy bubbles on the board; this match board has none.
    /// </summary>
    public List<Bubble> bubbleList = new List<Bubble>();

    private List<FightBallRe> mBalls = new List<FightBallRe>();
    private List<int> mSoldierNos = new List<int>();
    private int mBallIndex;
    private int mSequence;

    public void BeginWithStartFightResp(StartFightResp resp)
    {
        mFightId = resp.getFightId();
        mIsClosed = false;
        mSequence = 0;
    }

    /// <summary>
    /// A friend's hero joins the fight as the NPC helper.
    /// </summary>
    public void BeginWithSupportResp(FriendSupportResp resp)
    {
        QueryHeroInfoRe hero = new QueryHeroInfoRe();
        hero.setHeroId(resp.getHelpHeroId());
        hero.setHeroNo(resp.getHelpHeroNo());
        hero.setHeroLevel(resp.getHelpHeroLevel());
        hero.setSoldierNo(XMLManager.Instance.HeroXmlVOClass.GetHeroItemData(resp.getHelpHeroNo().ToString()).SoldierType);
        hero.setEquips(string.Empty);
        Client.Instance().Data.OutNPCHelpHeroInfoRe = hero;
        Client.Instance().Data.NPCHelp = true;
    }

    /// <summary>
    /// The opening board, in board order (row by row), and the soldier types of the heroes out.
    /// </summary>
    public void SetCurrentFightBallReList(List<FightBallRe> balls, List<int> soldierNos)
    {
        mBalls = balls;
        mSoldierNos = soldierNos;
        mBallIndex = 0;
    }

    public int GetCurrentSoliderTypeAtIndex(int index)
    {
        return mBalls[index].getSoldierType();
    }

    /// <summary>
    /// The next ball of the opening board.
    /// </summary>
    public FightBallRe GetCurrentBall()
    {
        return mBalls[mBallIndex++ % mBalls.Count];
    }

    /// <summary>
    /// A ball to refill the board with: one of the soldier types out, at random.
    /// </summary>
    public FightBallRe GetPathListBall()
    {
        FightBallRe ball = new FightBallRe();
        ball.setSoldierType(mSoldierNos[Random.Range(0, mSoldierNos.Count)]);
        return ball;
    }

    public void PushActivityNum(string skillNo)
    {
        ActivityNumReq req = new ActivityNumReq();
        req.setSequence(++mSequence);
        req.setFightId(mFightId);
        req.setSkillNo(skillNo);
        NetUtils.Send(45079, req, false);
    }

    /// <summary>
    /// Reports one skill effect: who (hero id, or the soldier's verify id), the skill, its target
    /// and the amount.
    /// </summary>
    public void PushUseSkill(long id, string skillNo, string objectNum, int value, int propAddAttack = 0)
    {
        SkillRe re = new SkillRe();
        re.setHeroId(id);
        re.setSkillNo(skillNo);
        re.setObjectNum(objectNum);
        re.setReverse(value.ToString());
        re.setPropAddAttack(propAddAttack);
        SkillReq req = new SkillReq();
        req.setSequence(++mSequence);
        req.setFightId(mFightId);
        req.setSkillReListCount(1);
        req.setSkillReList(new List<object> { re });
        NetUtils.Send(45077, req, false);
    }
}
