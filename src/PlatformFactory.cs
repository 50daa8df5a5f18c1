using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Holds the platform SDK (IPlatform) and passes its answers on: the SDK's native side reports to
/// this persistent object "PlatformFactory" (PlatformCallback, as UnitySendMessage does), and each
/// answer is raised as "Platform_Return_Event" with data = List&lt;int&gt;{(int)PlatformReturnCode}.
/// Made on first use; Init starts the SDK once.
/// </summary>
public class PlatformFactory : ClientEventDispatcher
{
    public const string PLATFORM_RETURN_EVENT = "Platform_Return_Event";

    private static PlatformFactory s_Instance = null;

    private IPlatform mPlatform;

    public static PlatformFactory Instance
    {
        get
        {
            if (s_Instance == null)
            {
                GameObject go = new GameObject("PlatformFactory");
                DontDestroyOnLoad(go);
                s_Instance = go.AddComponent<PlatformFactory>();
            }
            return s_Instance;
        }
    }

    public void Init()
    {
        if (mPlatform == null)
        {
            mPlatform = new SdkPlatform();
            mPlatform.PlatformInit();
        }
    }

    public IPlatform GetPlatform()
    {
        return mPlatform;
    }

    /// <summary>
    /// The SDK's answer, "&lt;InitCode|LoginCode|PayCode&gt;_&lt;number&gt;".
    /// </summary>
    public void PlatformCallback(string returnCode)
    {
        ClientEventArgs e = new ClientEventArgs();
        e.data = new List<int> { (int)mPlatform.PlatformCallback(returnCode) };
        DispatchEvent(PLATFORM_RETURN_EVENT, e);
    }
}
