/*
 * Marker that follows a soldier. Init plays a sound and sets the marker's rotation from its type,
 * Update keeps it 10 units along -z from the soldier's model, and Destroy hands it back to the
 * object pool.
 */
using UnityEngine;

public class CancelEffect : MonoBehaviour
{
    private SoldierItemModel mSoldier;
    public int mType = 1;
    
	public CancelEffect()

	{

	}

    public void Init(SoldierItemModel soldier, int type)
    {
        mSoldier = soldier;
        mType = type;
        FightSoundManager.Instance.PlaySound("AssetBundle/Fight/SkillSound/NPC/Ding");
        // Type 1 is turned 90 degrees about the z axis; every other type keeps zero rotation.
        if (mType == 1)
        {
            this.gameObject.transform.localEulerAngles = new Vector3(0, 0, 90);
        }
        else
        {
            this.gameObject.transform.localEulerAngles = new Vector3(0, 0, 0);
        }
    }
	
    public void Destroy()
    {
        // Calling Destroy on an inactive object does nothing.
        if (this.gameObject.activeSelf)
            ObjectPool.Instance.AddPool(this.gameObject);
    }

	void Update()
	{
        if (mSoldier != null && mSoldier.m_Model != null)
		    this.gameObject.transform.position = mSoldier.m_Model.transform.position+new Vector3(0,0,-10);
	}
}
