/*
 * Scene singleton that makes ParticleLine objects from a prefab kept inactive as a template.
 * GetParticleLine clones it at the origin and hands both endpoints to the clone, which activates
 * itself. Null endpoints only log an error, and creation still goes on.
 */
using UnityEngine;

public class LineManager : MonoBehaviour
{
    private static LineManager s_Instance = null;
    public static LineManager Instance
    {
        get
        {
            return s_Instance;
        }
    }

    

    public GameObject mParticleLinePrefab;

    // Use this for initialization
    void Awake()
    {
        s_Instance = this;
        mParticleLinePrefab.SetActive(false);
    }

    public ParticleLine GetParticleLine(Transform trans1, Transform trans2)
    {
        if (trans1 == null || trans2 == null)
        {
            Debug.LogError("所有参数均不可为空");
        }

        GameObject particleLineGo = Instantiate(mParticleLinePrefab, new Vector3(0, 0, 0), Quaternion.identity) as GameObject;
        ParticleLine particleLine = particleLineGo.GetComponent<ParticleLine>();

        //初始化
        particleLine.InitData(trans1, trans2);

        return particleLine;
    }

    void OnDestroy()
    {
        s_Instance = null;
    }

}
