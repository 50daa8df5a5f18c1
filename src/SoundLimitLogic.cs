/*
 * Limits which fight sounds reach FightSoundManager.PlaySound, through a singleton set in Awake
 * and cleared in OnDestroy. One SoundPlay overload counts concurrent plays per type, capped at
 * SoundMax and released by OverSound. The other plays a url at most once per point until
 * clearSoundPlay frees it by id, tracking each play as a url#id#point string. getSoundID hands out
 * the ids used by the second scheme.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using System;

public class SoundLimitLogic : MonoBehaviour {

    /// <summary>
    /// Maximum number of plays of one type counted at a time.
    /// </summary>
    public const int SoundMax = 2;

    /// <summary>
    /// 获得自己
    /// </summary>
    public static SoundLimitLogic _self;
    private int _SoundID = 0;

    public List<GameObject> listArr = new List<GameObject>();
    public Dictionary<string, List<string>> dicSound = new Dictionary<string, List<string>>();
    private List<string> arrUrlID = new List<string>();

    /// <summary>
    /// 播放声音的 统计限制
    /// </summary>
    public Dictionary<int, int> SoundLimitCount = new Dictionary<int, int>();

    /// <summary>
    /// 声音时时 是否删除
    /// </summary>
    public Dictionary<int, int> clearSoundCount = new Dictionary<int, int>();

    void Awake()
    {
        _self = this;
    }

    void Start()
    {

    }

    /// <summary>
    /// 统一的播放接口
    /// </summary>
    /// <param name="url"></param>
    /// <param name="type"></param>
    public void SoundPlay(string url,int type) 
    {
        // A new type starts at 1 and plays. Later calls play while the count stays within
        // SoundMax; past the cap they are dropped without changing the count, so three calls
        // without OverSound play twice.
        int count = 0;
        if (SoundLimitCount.ContainsKey(type))//判断是否是同一声音
        {
            count = SoundLimitCount[type];
            count++;
            if (count <= SoundMax)
            {
                SoundLimitCount[type] = count;//累计同一声音的播放
                FightSoundManager.Instance.PlaySound(url, type);
            }
        }
        else
        {
            count++;
            SoundLimitCount.Add(type, count);
            FightSoundManager.Instance.PlaySound(url, type);
        }
    }

    /// <summary>
    /// 统一结束 接口
    /// </summary>
    /// <param name="url"></param>
    /// <param name="soundID"></param>
    public void OverSound(string url,int soundID) 
    {
        // Counts one play down and removes the type at zero, so the next SoundPlay starts fresh.
        // Unknown ids are ignored.
        int count = 0;
        if (SoundLimitCount.ContainsKey(soundID))
        {
            count = SoundLimitCount[soundID];
            count--;
            if (count <= 0)
            {
                SoundLimitCount.Remove(soundID);
            }
            else
            {
                SoundLimitCount[soundID] = count;
            }
        }
        
    }

    /// <summary>
    /// 获得播放ID
    /// </summary>
    /// <returns></returns>
    public int getSoundID() 
    {
        // Post-increment, so the first id is 0 and each call returns the next integer.
        return _SoundID++;
    }

    /// <summary>
    /// 统一播放声音
    /// </summary>
    /// <param name="url"></param>
    /// <param name="soundID"></param>
    /// <param name="point"></param>
    public void SoundPlay(string url, int soundID,string point) 
    {
        // Skips a url already recorded at that point. url and point must not contain '#', since
        // clearSoundPlay splits entries on it.
        List<string> arr = null;
        string str = string.Empty;
        if (dicSound.ContainsKey(point))
        {//存在位置
            arr = dicSound[point];
            if (!arr.Contains(url))
            {
                str = url + "#" + soundID + "#" + point;
                arrUrlID.Add(str);
                arr.Add(url);
                FightSoundManager.Instance.PlaySound(url, soundID);
            }
        }
        else
        {//新位置
            arr = new List<string>();
            str = url + "#" + soundID + "#" + point;
            arr.Add(url);
            dicSound.Add(point,arr);
            arrUrlID.Add(str);
            FightSoundManager.Instance.PlaySound(url, soundID);
        }
    }

    /// <summary>
    /// 清除指定声音
    /// </summary>
    /// <param name="soundID"></param>
    public void clearSoundPlay(int soundID) 
    {
        // Frees the url at its point for every entry with this id, but removes only the last
        // matching entry from arrUrlID. Each matching entry's point must still be present in
        // dicSound.
        int cnt = arrUrlID.Count;
        int n =-1;
        string str = string.Empty;
        for (int i = 0; i < cnt; i++) 
        {
            string[] arr = arrUrlID[i].Split('#');
            int temp = int.Parse(arr[1]);
            if (temp == soundID)
            {
                n = i;
                List<string> arrT = dicSound[arr[2]];
                if (dicSound[arr[2]].Contains(arr[0]))
                {//存在播放过的位置
                    dicSound[arr[2]].Remove(arr[0]);
                }
            }
        }
        if (n != -1)
        {
            arrUrlID.RemoveAt(n);
        }
        
    }

    void OnDestroy()
    {
        // Destroys every GameObject in listArr before clearing the collections and releasing the
        // singleton.
        while (listArr.Count > 0)
        {
            Destroy(listArr[0]);
            listArr.RemoveAt(0);
        }
        arrUrlID.Clear();
        SoundLimitCount.Clear();
        dicSound.Clear();
        listArr.Clear();
        clearSoundCount.Clear();

        listArr = null;
        _self = null;
        SoundLimitCount = null;
        dicSound = null;
        _SoundID = 0;
        arrUrlID = null;
    }
}
