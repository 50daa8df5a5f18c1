/*
 * Gives an enemy an ice-maze buff state for a given number of seconds. SetBuffTime registers the
 * buff and starts a coroutine; after the wait, the coroutine unregisters the buff and calls
 * Destroy, which runs the base cleanup and pools the object.
 */
using UnityEngine;
using System.Collections;

public class BuffControl : BaseBuff 
{
    private EnemyItemModel mEnemy;
    public BuffControl()
    {

    }
    public void SetBuffTime(int time,string tile,EnemyItemModel enemy)
    {
        mEnemy = enemy;
        state = (int)BuffState.BossBuff_IceMaze;
        mEnemy.AddBaseBuff(this);
        StartCoroutine(IEvent(time,tile));
    }
    private IEnumerator IEvent(int time,string tile)
    {
        yield return new WaitForSeconds(System.Convert.ToSingle(time));
        if (mEnemy != null)
        {
            mEnemy.RemoveBaseBuff(this);
            Destroy();
        }
    }

    public override void Destroy()
    {
        base.Destroy();
        ObjectPool.Instance.AddPool(this.gameObject);
    }
}
