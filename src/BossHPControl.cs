/*
 * Scales a bar's width in proportion to a monster's current HP out of the maximum given to
 * InitBoss, with 430 as full width; Awake publishes the instance through a static field.
 */
using UnityEngine;
/// <summary>
/// 怪物攻击界面血条
/// </summary>
public class BossHPControl : MonoBehaviour {
    public static BossHPControl Instance;
    /// <summary>
    /// 怪物HP体
    /// </summary>
    int MaxHp;
    /// <summary>
    /// 最大显示值
    /// </summary>
    int MaxLength=430;
    /// <summary>
    /// 现在显示
    /// </summary>
    public GameObject BossHp;

    void Awake()
    {
        Instance = this;
    }

    //初始化血条
    public void InitBoss(int maxHp)
    {
        // A zero maximum is ignored, leaving MaxHp and the bar as they were.
        if (maxHp == 0)
        {
            return;
        }
        MaxHp = maxHp;
        BossHp.transform.localScale = new Vector3(MaxLength, 25, 1);
    }

    public  void ChangeNPC(int currentHp)
    {
        if (currentHp <0)
        {
            currentHp = 0;
        }
        // The product and division run in integers before the float conversion, so 500 of 1000 HP
        // gives 215 and fractions are truncated.
        float _ChangeValue = currentHp * MaxLength / MaxHp;
        // The width never drops below 0.1, so the scale stays nonzero even at 0 HP.
        if (_ChangeValue < 0.1)
        {
            _ChangeValue = 0.1f;
        }
        BossHp.transform.localScale = new Vector3(_ChangeValue, 25, 1);
    }

    void OnDestroy()
    {
        BossHp = null;
        Instance = null;
    }
}
