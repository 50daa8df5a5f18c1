/*
 * Carries one delayed hit. The caller fills in attack, defmul, attackId, the two bonus
 * dictionaries, speed, mEnemyBuf and attackHeroIndex, then calls setTime. When the delay ends,
 * funDie passes these values to EnemyItemManager.roleChangeHp and returns the object to
 * ObjectPool, so values from its last use remain until they are overwritten.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 由该组件运用ObjectPool对象池
/// </summary>
public class SkillDie : MonoBehaviour {

    int _attack;
    float _defmul;
    string _attackId;
    Dictionary<string, float> _addAttack = new Dictionary<string, float>();
    Dictionary<string, float> _adddefense = new Dictionary<string, float>();
    int _speed;

    int _multiple = 100;

    public string mEnemyBuf = string.Empty;

    public string attackHeroIndex = string.Empty;

    public void setTime()
    {
        // Invoke counts scaled game time and the delay is multiplied by timeScale, so the real
        // wait stays speed/100 seconds: speed 150 gives 1.5 game seconds at timeScale 1, and 3
        // game seconds, still 1.5 real ones, at timeScale 2.
        float time = Time.timeScale * _speed / 100;
        Invoke("funDie", time);
    }

    #region getter and setter
    /// <summary>
    /// 攻击力
    /// </summary>
    public int attack { get { return _attack; } set { _attack = value; } }
    /// <summary>
    /// 攻击方增益几率
    /// </summary>
    public float defmul { get { return _defmul; } set { _defmul = value; } }
    /// <summary>
    /// 攻击方ID
    /// </summary>
    public string attackId { get { return _attackId; } set { _attackId = value; } }
    /// <summary>
    /// 攻击方增加属性
    /// </summary>
    public Dictionary<string, float> addAttack { get { return _addAttack; } set { _addAttack = value; } }
    /// <summary>
    /// 防御方增加属性
    /// </summary>
    public Dictionary<string, float> adddefense { get { return _adddefense; } set { _adddefense = value; } }
    /// <summary>
    /// 飞行速度
    /// </summary>
    public int speed { get { return _speed; } set { _speed = value; ; } }

    #endregion

    void funDie()
    {
        EnemyItemManager.m_Instence.roleChangeHp(attack, defmul, attackId, addAttack, adddefense, mEnemyBuf, string.Empty, attackHeroIndex);
        if (gameObject != null)
        {
            ObjectPool.Instance.AddPool(gameObject);
        }
    }




    void OnDestroy()
    {
        _addAttack.Clear();
        _adddefense.Clear();
        _addAttack = null;
        _adddefense = null;
        if (gameObject != null && gameObject.activeSelf)
        {
            Destroy(gameObject);
        }
    }
}
