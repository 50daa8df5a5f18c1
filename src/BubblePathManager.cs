/*
 * Produces random bubble paths of ten points inside a rectangle marked by corner transforms. Start
 * copies the corner positions. Each GenPath call then takes x between the top-left and top-right
 * corners and y between the top-left and bottom-left corners, with z fixed at -10. Before Start
 * has run, the corners are still zero vectors, so every point is (0, 0, -10).
 */
using UnityEngine;
using System.Collections.Generic;

public class BubblePathManager : MonoBehaviour
{
    public Transform mtl;//上左
    public Transform mtr;//上右
    public Transform mbl;//下左
    public Transform mbr;//下右

    private Vector3 mtlv;//上左
    private Vector3 mtrv;//上右
    private Vector3 mblv;//下左
    private Vector3 mbrv;//下右

    private int mCurrentStep = 0;

    private int mMaxSteps = 10;

    private float mOrgZ = -10;
    #region App 生命周期
    private static BubblePathManager s_Instance = null;
    public static BubblePathManager Instance {
        get {
            return s_Instance;
        }
    }

    void Awake() {
        // Each Awake overwrites the static instance, so the most recently woken manager is the one
        // returned.
        s_Instance = this;
    }
    void Start() {
        this.InitPos();
    }
    #endregion
    #region 初始化
    private void InitPos()
    {
        mtlv = this.mtl.transform.position;
        mtrv = this.mtr.transform.position;
        mblv = this.mbl.transform.position;
        mbrv = this.mbr.transform.position; 
    }
    #endregion
    #region 轨迹生成
    /// <summary>
    /// 每做出节目轨迹值
    /// </summary>
    /// <returns></returns>
    public List<Vector3> GenPath()
    {
        List<Vector3> path = new List<Vector3>();
        for (int i = 0; i < mMaxSteps;++i )
        {
            // The float version of Random.Range can return either end, e.g. x from -3 to 3
            // inclusive.
            float f = Random.Range(mtlv.x, mtrv.x);
            float y = Random.Range(mtlv.y, mblv.y);

           // Every point uses the same z, mOrgZ.
           path.Add(new Vector3(f, y, mOrgZ));
        }
     
        return path;
        
    }
    #endregion
}
