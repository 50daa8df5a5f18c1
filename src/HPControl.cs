/*
 * Shows a pooled floating HP number built from up to six digit sprites. InitWithNum picks a sprite
 * name prefix from the sign, the hero flag and whether the size is over 100, then shows one sprite
 * per digit. It schedules Des after m_LifeTime and starts a random arcing path tween. Des stops
 * the tween, hides every digit and returns the object to ObjectPool so the next InitWithNum starts
 * from hidden digits.
 */
using UnityEngine;

public class HPControl : MonoBehaviour
{
    public Transform[] m_ChildNums;
    float m_LifeTime = 1;
    string[] HeroAddHPNamePrefs = new string[] { "num2_", "num3_" };
    string[] HeroMinusHPNamePrefs = new string[] { "num1_", "num1_0" };
    string[] EnemyMinusHPNamePrefs = new string[] { "numrs_0", "numrb_0" };
    /// <summary>
    /// Values strictly above this use the first prefix of each pair, so 100 itself uses the second.
    /// </summary>
    int mThreshold = 100;
    void OnDestroy()
    {
        m_ChildNums = null;
    }

    public void InitWithNum(int num, bool isHero = false)
    {
        string _NameStr = string.Empty;

        if (isHero)
        {
            if (num >= 0)
            {
                // For a hero, +150 gives prefix "num2_" and digit sprites "num2_1", "num2_5",
                // "num2_0".
                _NameStr = num > mThreshold? HeroAddHPNamePrefs[0]:HeroAddHPNamePrefs[1];
            }
            else
            {
                // The value is negated so the digit string carries no minus sign.
                num *= -1;
                _NameStr = num > mThreshold ? HeroMinusHPNamePrefs[0] : HeroMinusHPNamePrefs[1];
            }
        }
        else
        {
            if (num >= 0)
            {
                // Positive values for non-heroes use the same prefixes as hero healing.
                _NameStr = num > mThreshold ? HeroAddHPNamePrefs[0] : HeroAddHPNamePrefs[1];
            }
            else
            {
                num *= -1;
                _NameStr = num > mThreshold ? EnemyMinusHPNamePrefs[0] : EnemyMinusHPNamePrefs[1];
            }
        }

        string _StrNum = num.ToString();
        // Digits past the sixth are dropped, and m_ChildNums must hold at least that many entries.
        for (int i = 0; i < Mathf.Min(_StrNum.Length, 6); ++i)
        {
            m_ChildNums[i].gameObject.SetActive(true);
            m_ChildNums[i].GetComponent<UISprite>().spriteName = _NameStr + _StrNum[i];
            m_ChildNums[i].GetComponent<UISprite>().MakePixelPerfect();
        }

        // Des runs after 1 second while the path lasts 0.5 s, so the number rests for the last
        // half second.
        Invoke("Des", m_LifeTime);
        InitPos();
    }

    void InitPos()
    {
        float _Threshold = 20;
        float _ThresholdThree = 40;
        Vector3 _StartPos = transform.position;
        // Horizontal step is random in 10–30, and the third waypoint goes 2.4 times that far.
        float _MoveSpeed = UnityEngine.Random.Range(_Threshold * 0.5f, _Threshold * 1.5f);
        int _WillOffsetNum = UnityEngine.Random.Range(0, 10);
        float _MoveSpeed1 = _MoveSpeed;
        float _MoveSpeed2 = _MoveSpeed1 * 1.2f;
        // The middle waypoint rises 40–120 units, and the end settles near the start height.
        float _OffsetZZZ = UnityEngine.Random.Range(_ThresholdThree, _ThresholdThree * 3);
        // Int overload: the end height offset is a whole number from -10 to 9.
        float _OffsetNumZ = UnityEngine.Random.Range(-10, 10);
        //纵向波动
        Vector3[] _PosWayPoint = new Vector3[]{
            _StartPos,
            _StartPos + new Vector3(_MoveSpeed1, _OffsetZZZ, 0),
            _StartPos + new Vector3(_MoveSpeed2 * 2, _OffsetNumZ, 0)
        };
        iTween.MoveTo(gameObject, iTween.Hash("time", m_LifeTime - 0.5f, "path", _PosWayPoint, "easeType", iTween.EaseType.linear));
    }

    public void Des()
    {
        iTween.Stop(gameObject);
        for (int i = 0; i < m_ChildNums.Length; i++)
        {
            m_ChildNums[i].gameObject.SetActive(false);
        }
        ObjectPool.Instance.AddPool(gameObject);
    }
}
