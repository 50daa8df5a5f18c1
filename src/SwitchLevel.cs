using UnityEngine;

/// <summary>
/// Changes scenes. Switch names the new level at once, shows the loading tip and loads the scene
/// through DownloadManager; the tip goes when the scene is in. Made on first use, on a persistent
/// object "SwitchLevel" with a label child "Loading" that shows a random tip from the Tips table.
/// </summary>
public class SwitchLevel : MonoBehaviour
{
    // How long the tip stays over a freshly loaded scene.
    private const float HideDelay = 0.5f;

    private static SwitchLevel s_Instance = null;

    private UILabel mLoading;
    private string mCurrentLevel = string.Empty;

    public static SwitchLevel Instance
    {
        get
        {
            if (s_Instance == null)
            {
                GameObject go = new GameObject("SwitchLevel");
                DontDestroyOnLoad(go);
                s_Instance = go.AddComponent<SwitchLevel>();
                GameObject loading = new GameObject("Loading");
                loading.transform.parent = go.transform;
                s_Instance.mLoading = loading.AddComponent<UILabel>();
                loading.SetActive(false);
            }
            return s_Instance;
        }
    }

    /// <summary>
    /// The level switched to last; it is set before that scene starts. Clearing it makes the next
    /// Switch to the same level load it again.
    /// </summary>
    public string CurrentLevel
    {
        get { return mCurrentLevel; }
        set { mCurrentLevel = value; }
    }

    /// <summary>
    /// Loads the level unless it is the current one.
    /// </summary>
    public void Switch(string level)
    {
        if (level == mCurrentLevel)
        {
            return;
        }
        mCurrentLevel = level;
        ShowLoading();
        DownloadManager.Instance.LoadScene(level, OnLevelLoaded);
    }

    private void OnLevelLoaded(params object[] args)
    {
        HideLoading(false);
    }

    public void ShowLoading()
    {
        CancelInvoke("HideLoadingNow");
        mLoading.text = XMLManager.Instance.TipsClass.GetRandomTip();
        mLoading.gameObject.SetActive(true);
    }

    /// <summary>
    /// Hides the tip now, or after a short moment when immediately is false.
    /// </summary>
    public void HideLoading(bool immediately)
    {
        CancelInvoke("HideLoadingNow");
        if (immediately)
        {
            HideLoadingNow();
        }
        else
        {
            Invoke("HideLoadingNow", HideDelay);
        }
    }

    private void HideLoadingNow()
    {
        mLoading.gameObject.SetActive(false);
    }
}
