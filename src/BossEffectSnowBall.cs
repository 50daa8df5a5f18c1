/*
 * Slows the soldier in one grid cell for a configured number of seconds. Init looks the soldier up
 * by row and column, then scales its animation frame rate and integer speed by the skill's
 * AttackMul. It also registers itself in the enemy special-skill list and starts a timer. When the
 * timer ends, Destroy parses the stored "row_col" key back into indices and undoes the slowdown on
 * whatever soldier now sits in that cell. It then leaves the list and goes back to the pool.
 */
using UnityEngine;
using System.Collections;


public class BossEffectSnowBall : BaseBossSkill
{
    private string mTile;
    private int mTime;
    public float mRate;
    public BossEffectSnowBall()

    {

    }

    public string Tile
    {
        get { return mTile; }
    }

    public void Init(int row, int col, EnemySkillData enemySkillData)
    {
        if (DDPLogic.s_Instance.objArray.Count <= row || DDPLogic.s_Instance.objArray[row].Count <= col)
        {
            return;
        }
        SoldierItemModel soldier = DDPLogic.s_Instance.objArray[row][col];
        // Kept as "row_col", for example "2_5", so Destroy can find the same cell again by
        // splitting on the underscore.
        mTile = row + "_" + col;
        skillId = int.Parse(enemySkillData.No);
        mTime = enemySkillData.ContinueTime;
        float rate = enemySkillData.AttackMul;
        mRate = rate;
        skillId = int.Parse(enemySkillData.No);

        InitiativeEnemySkill._Instance.EnemySpecialSkill.Add(this);
        if (soldier.CanAddBuff())
        {
            soldier.animation2D.ChangeFrameRate(rate);
            // Speed is floored after scaling; for example, 10 at rate 0.5 becomes 5, and Destroy
            // divides 5 by 0.5 to get back 10.
            soldier.GetsoldierItemInfoVo.speed = Mathf.FloorToInt(soldier.GetsoldierItemInfoVo.speed * rate);
        }
        StartCoroutine(SnowBallOver());
    }

    private IEnumerator SnowBallOver()
    {
        yield return new WaitForSeconds(mTime);
        Destroy();
    }


    public override void Destroy()
    {
        int _row = int.Parse(mTile.Split(new char[] { '_' })[0]);
        int _col = int.Parse(mTile.Split(new char[] { '_' })[1]);
        if (DDPLogic.s_Instance.objArray != null && DDPLogic.s_Instance.objArray.Count > _row && DDPLogic.s_Instance.objArray[_row].Count > _col)
        {
            SoldierItemModel soldier = DDPLogic.s_Instance.objArray[_row][_col];
            if (soldier.CanAddBuff())
            {
                soldier.animation2D.RevertFrameRate();
                soldier.GetsoldierItemInfoVo.speed = Mathf.FloorToInt(soldier.GetsoldierItemInfoVo.speed / mRate);
            }
        }
        if (InitiativeEnemySkill._Instance.EnemySpecialSkill.Contains(this))
        {
            InitiativeEnemySkill._Instance.EnemySpecialSkill.Remove(this);
        }
        StopCoroutine("SnowBallOver");
        ObjectPool.Instance.AddPool(this.gameObject);
    }
}
