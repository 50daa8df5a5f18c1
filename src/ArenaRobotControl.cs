/*
 * Drives an opponent's progress bar over time in an arena fight. Init turns a "min,max;min,max"
 * string into one random second count per pair, shuffles them, and gives each entry an equal share
 * of the full bar. StartProgress takes entries one at a time and runs RobotProgress, which adds a
 * fixed increment once per tick until that entry's seconds run out, then asks for the next. When
 * the queue is empty, the bar is set full and ArenaWinorLose(false) is called; SetStop ends the
 * ticking at the next tick.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;

public class ArenaRobotControl : MonoBehaviour
{
    /// <summary>
    /// 张血分配队列
    /// </summary>
    List<int> mTimeList;
    /// <summary>
    /// 总进度
    /// </summary>
    float mProgress;
    /// <summary>
    /// 当前张进度
    /// </summary>
    int mCurrentTime;
    /// <summary>
    /// 停止标记
    /// </summary>
    bool mStop;
    /// <summary>
    /// 一张血度度
    /// </summary>
    float mLevelProgress;

    public void Init(string robotTime)
    {
        mTimeList = new List<int>();

        List<int> temp = new List<int>();
        string[] times = robotTime.Split(';');
        for (int i = 0; i < times.Length; i++)
        {
            string[] value = times[i].Split(',');
            // Unity's int Random.Range excludes the maximum, so a pair "3,5" yields 3 or 4
            // seconds.
            temp.Add(Random.Range(int.Parse(value[0]), int.Parse(value[1])));
        }
        // Removing random indices one by one shuffles the drawn durations into mTimeList.
        while (temp.Count > 0)
        {
            int index = Random.Range(0, temp.Count);
            int t = temp[index];
            temp.RemoveAt(index);
            mTimeList.Add(t);
        }
        //每张意义
        mLevelProgress = 1.0f / mTimeList.Count;
        StartProgress();
    }

    void StartProgress()
    {
        if (mTimeList.Count > 0)
        {
            mCurrentTime = mTimeList[0];
            mTimeList.RemoveAt(0);
            // Per-tick increment for this entry: with 3 entries and 4 seconds, mLevelProgress is
            // 1/3 and p is 1/12, so four ticks add exactly 1/3.
            float p = mLevelProgress / mCurrentTime;
            StartCoroutine(RobotProgress(p));
        }
        else
        {
            TopHpInfoManager.Instance.SetOtherSlider(1);
            Debug.LogError("机器人赢了...");
            EnemyItemManager.m_Instence.ArenaWinorLose(false);
        }
    }

    public void SetStop()
    {
        mStop = true;
    }

    IEnumerator RobotProgress(float p)
    {
        // The stop flag is checked before progress is added, so a stopped robot adds nothing more.
        if (mStop)
            yield break;
        mProgress += p;
        // WaitForSeconds counts scaled time, so multiplying by timeScale keeps each tick near one
        // real second. A paused fight (PauseManager.PausedScale) holds the tick until it resumes.
        while (Time.timeScale <= PauseManager.PausedScale)
            yield return null;
        yield return new WaitForSeconds(1 * Time.timeScale);
        // Each tick counts down one second of the current entry; at zero the next entry starts
        // with its own increment.
        mCurrentTime--;
        TopHpInfoManager.Instance.SetOtherSlider(mProgress);
        if (mCurrentTime > 0)
        {
            StartCoroutine(RobotProgress(p));
        }
        else
        {
            StartProgress();
        }
    }
}
