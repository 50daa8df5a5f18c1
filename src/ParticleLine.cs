/*
 * Links two transforms: InitData stores them, passes them to its StrippedEffect and activates the
 * object, and End destroys it.
 */
using UnityEngine;

public class ParticleLine : MonoBehaviour
{
    public Transform mTarget1;
    public Transform mTarget2;
    public StrippedEffect mStrippedEffect;

    private Transform mSelfTrans;

    /// <summary>
    /// 初始化程序的入口
    /// </summary>
    /// <param name="trans1"></param>
    /// <param name="trans2"></param>
    public void InitData(Transform trans1, Transform trans2)
    {
        mTarget1 = trans1;
        mTarget2 = trans2;
        mSelfTrans = this.transform;

        // The effect gets both endpoints before the object is activated.
        mStrippedEffect.InitData(trans1, trans2);
        this.gameObject.SetActive(true);
    }

    public void End()
    {
        UnityEngine.GameObject.Destroy(this.gameObject);
    }
}
