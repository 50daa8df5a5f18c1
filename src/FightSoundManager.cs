using UnityEngine;
using System.Collections;

/// <summary>
/// Plays the battle's sound prefabs (AssetBundle/Fight/SkillSound/... preloaded by
/// FightPreloadManager): each play is a copy of the prefab under this object whose AudioSource
/// plays at the sound volume of the settings, and is removed after mLifeTime seconds. Made on
/// first use and kept across scenes; Clear stops and removes every sound still playing.
/// </summary>
public class FightSoundManager : MonoBehaviour
{
    private static FightSoundManager instance;

    public static FightSoundManager Instance
    {
        get
        {
            if (instance == null)
            {
                GameObject go = new GameObject("FightSoundManager");
                DontDestroyOnLoad(go);
                instance = go.AddComponent<FightSoundManager>();
            }
            return instance;
        }
    }

    private float mLifeTime = 3f;

    /// <summary>
    /// Plays after delay seconds (battle time). An empty path plays nothing.
    /// </summary>
    public void PlaySound(string url, float delay = 0)
    {
        if (!string.IsNullOrEmpty(url))
        {
            StartCoroutine(Play(url, delay, -1));
        }
    }

    /// <summary>
    /// Plays at once a sound that SoundLimitLogic counts under soundId, and releases that count when
    /// the sound is over.
    /// </summary>
    public void PlaySound(string url, int soundId)
    {
        if (!string.IsNullOrEmpty(url))
        {
            StartCoroutine(Play(url, 0, soundId));
        }
    }

    IEnumerator Play(string url, float delay, int soundId)
    {
        if (delay > 0)
        {
            yield return new WaitForSeconds(delay);
        }
        GameObject sound = Instantiate(FightPreloadManager.Instance.GetSkillSound(url)) as GameObject;
        sound.transform.parent = transform;
        AudioSource source = sound.GetComponent<AudioSource>();
        source.volume = PlayerPrefsManager.Instance.GetSoundVoume();
        source.Play();
        yield return new WaitForSeconds(mLifeTime);
        if (sound != null)
        {
            Destroy(sound);
        }
        if (soundId >= 0 && SoundLimitLogic._self != null)
        {
            SoundLimitLogic._self.OverSound(url, soundId);
        }
    }

    public void Clear()
    {
        StopAllCoroutines();
        foreach (Transform child in transform)
        {
            Destroy(child.gameObject);
        }
    }
}
