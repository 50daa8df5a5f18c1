/*
 * A pooled, clickable skill bubble tied to one hero and one skill. InitData stores the ids and
 * activates the bubble, which registers it with BubbleSkillManger. Broke fires the skill at most
 * once per activation: it refuses while paused, after the fight has closed, or once the bubble is
 * dead. Des then unregisters the bubble, tells the hero icon, and returns the bubble to its pool
 * one second later.
 */
using UnityEngine;

public class Bubble : PoolElement {

    public long mSkillId;
    public long mHeroId;
    public bool mIsDead = false;

    public HeroIconController mHeroController;

    /// <summary>
    /// State and board cell of a bubble standing on the board (SoldierGridManager.CheckTile reads
    /// them from FightGameState.bubbleList); skill bubbles never stand there.
    /// </summary>
    public const int STATE_NORMAL = 0;
    public int bubbleState;
    public int Row;
    public int Col;

    public override void BecomeActive()
    {
        this.gameObject.SetActive(true);
        // Activation clears the dead flag so a reused bubble can be broken again.
        mIsDead = false;
        BubbleSkillManger.Instance.AddBubbleToList(this);
    }

    public override void BecomeDisactive()
    {
        // The bubble is put back under its pool's object before it is deactivated.
        this.gameObject.transform.parent = mSimplePool.transform;
        this.gameObject.SetActive(false);
        base.BecomeDisactive();
    }

    public void InitData(long skillId, long heroId, HeroIconController heroController)
    {
        mSkillId = skillId;
        mHeroId = heroId;
        mHeroController = heroController;
        // -1 is the value Des leaves behind after a break, so receiving it here is logged as an
        // error.
        if (mSkillId == -1)
        {
            Debug.LogError("mSkillId is:" + mSkillId +","+heroId);
        }

        BecomeActive();
    }

    private bool CanClick() {
        var result = true;
        if (this.mIsDead) {
            result = false;
        }
        return result;
    }
    public bool Broke(bool forceBreak=false)
    {
        if (PauseManager.Instance.Paused)
        {
            Debug.LogWarning("Paused 不再触发小球");
            return false;
        }
        if (FightGameState.Instance.mIsClosed)
        {
            Debug.Log("战斗结束,不再触发小球");
            return false;
        }
        if (mIsDead) {
            return false;
        }
        if (!forceBreak) { 
            if (!this.CanClick()) { 
                return false;
            }
        }
        
        // The bubble is marked dead before the skill fires, so any second Broke call returns
        // false.
        mIsDead = true;
        // The skill is triggered at the bubble's world position.
        FightDataService.Instance.SetHeroSkill(mHeroId.ToString(), mSkillId, transform.position, false);
        FightGameState.Instance.PushActivityNum(mSkillId.ToString());

        Des();
        return true;
    }

    private void Des()
    {
        BubbleSkillManger.Instance.RemoveBubbleFromList( this);
        // Clears any pending invokes before the one-second BecomeDisactive is scheduled below.
        CancelInvoke();
        if (mHeroController != null)
        {
            mHeroController.BubbleDes((int)mSkillId);
        }
        else
        {
            Debug.LogError("wooo...mHeroController is null,null");
        }
        // Deactivation is delayed by one second, while mSkillId is reset to -1 at once.
        this.Invoke("BecomeDisactive", 1);
        mSkillId = -1;
    }

    private void ClearUIReferences()
    {
        // Drops the hero icon reference when the bubble is destroyed.
        mHeroController = null;
    }

    void OnDestroy()
    {
        ClearUIReferences();
    }
}
