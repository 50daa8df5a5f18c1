/*
 * Shakes the attached transform in place. PlayShake picks an amplitude and a step count from the
 * ShakeType. The ShakeUpdate coroutine then moves the local position every 0.05 s and finally
 * restores the position recorded in Start. Device level 1 gets no shake.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// 震动
/// </summary>
public class Shake : MonoBehaviour
{

    private int mIndex;
    private bool mShaking;

    #region 震动幅度

    /// <summary>
    /// 最小值
    /// </summary>
    private int mShakeRateMin = 5;

    /// <summary>
    /// 中等值
    /// </summary>
    private int mShakeRateCenter = 7;

    /// <summary>
    /// 最大值
    /// </summary>
    private int mShakeRateMax = 10;

    #endregion

    #region 震动间隔

    /// <summary>
    /// 最小值
    /// </summary>
    private int mNumMin = 10;

    /// <summary>
    /// 中等值
    /// </summary>
    private int mNumCenter = 20;

    /// <summary>
    /// 最大值
    /// </summary>
    private int mNumMax = 30;

    #endregion

    /// <summary>
    /// 震动
    /// </summary>
    private int mShakeNum = 30;

    /// <summary>
    /// 震动振幅
    /// </summary>
    private int mShakeRate = 1;

    private Vector3 mStartPostion;

    private Transform _transform;

    private float mDelta = 0;

    void Start()
    {
        _transform = gameObject.transform;
        // The rest position is read once. Every shake ends by snapping back to it, so later moves
        // made to this transform by other code are undone at that point.
        mStartPostion = _transform.localPosition;
    }

    /// <summary>
    /// 播放震动
    /// </summary>
    /// <param name="shakeType"></param>
    public void PlayShake(ShakeType shakeType)
    {
        if (GameConfig.Instance.DeviceLevel == 1)
        {
            return;
        }
        // Any type other than ShakeMin or ShakeCenter gets the largest settings.
        if (shakeType == ShakeType.ShakeMin)
        {
            mShakeRate = mShakeRateMin;
            mShakeNum = mNumMin;
        }
        else if (shakeType == ShakeType.ShakeCenter)
        {
            mShakeRate = mShakeRateCenter;
            mShakeNum = mNumCenter;
        }
        else
        {
            mShakeRate = mShakeRateMax;
            mShakeNum = mNumMax;
        }

        if (mDelta > 0)
        {
            mDelta += Time.deltaTime;
            if (mDelta < 2)
            {
                return;
            }
            else
            {
                mDelta = 0;
            }
        }

        if (mShaking == true)
        {
            _transform.localPosition = mStartPostion;
            StopCoroutine("ShakeUpdate");
        }

        mIndex = 0;
        mShaking = true;

        StartCoroutine(ShakeUpdate());
    }

    /// <summary>
    /// 震动显示
    /// </summary>
    /// <returns></returns>
    private IEnumerator ShakeUpdate()
    {
        while (mShaking)
        {
            yield return new WaitForSeconds(0.05f);
            float newX;
            float newY;
            float newZ;
            // Even steps add the amplitude to x and y, and odd steps subtract it, so the position
            // alternates between rest and rest plus (rate, rate). With ShakeCenter that means 7
            // units over 20 steps, about 1 s.
            if (mIndex % 2 == 0)
            {
                newX = _transform.localPosition.x + mShakeRate;
                newY = _transform.localPosition.y + mShakeRate;
                newZ = _transform.localPosition.z;
            }
            else
            {
                newX = _transform.localPosition.x - mShakeRate;
                newY = _transform.localPosition.y - mShakeRate;
                newZ = _transform.localPosition.z;
            }
            _transform.localPosition = new Vector3(newX, newY, newZ);

            mIndex++;

            // After the final step the position is reset to the rest position, whether the step
            // count ran out or mShaking was cleared.
            if (mShaking == false || mIndex >= mShakeNum)
            {
                mIndex = 0;
                mShaking = false;
                _transform.localPosition = mStartPostion;
                break;
            }

        }

    }




}
