using UnityEngine;

/// <summary>
/// Shares a picture of the screen (the everyday "share" activity). The share SDK that would post it
/// (GameConfig's ShareSDK keys) is not part of this build, so the request is logged.
/// </summary>
public class ShareManager
{
    private static ShareManager _Instance;

    public static ShareManager Instance
    {
        get
        {
            if (_Instance == null)
            {
                _Instance = new ShareManager();
            }
            return _Instance;
        }
    }

    /// <summary>Shares the width x height area of the screen.</summary>
    public void ShareContent(int width, int height)
    {
        Debug.Log("ShareManager.ShareContent(" + width + ", " + height + "): no share SDK here");
    }
}
