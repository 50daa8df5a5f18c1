using System;
using UnityEngine;

/// <summary>
/// Receives the Android side's answers to PandaUtils' register calls (commonRegister,
/// oneKeyRegister), which it sends as UnitySendMessage does to this persistent object
/// "InteractiveManager", and tells the handlers: "Scuss" after a register, once the new account and
/// password are the current ones in PlayerPrefsManager; "CommondRegister" or "OneKeyRegister" when
/// that kind of register failed. Made on first use.
/// </summary>
public class InteractiveManager : MonoBehaviour
{
    private const string SUCCESS = "Scuss";

    private static InteractiveManager s_Instance = null;

    private Action<string> mHandlers;

    public static InteractiveManager Instance
    {
        get
        {
            if (s_Instance == null)
            {
                GameObject go = new GameObject("InteractiveManager");
                DontDestroyOnLoad(go);
                s_Instance = go.AddComponent<InteractiveManager>();
            }
            return s_Instance;
        }
    }

    public void AddEventHandler(Action<string> handler)
    {
        mHandlers += handler;
    }

    public void RemoveEventHandler(Action<string> handler)
    {
        mHandlers -= handler;
    }

    /// <summary>
    /// Java: a register succeeded; the text is "account|password" (an account has no '|').
    /// </summary>
    public void RegisterSuccess(string accountAndPassword)
    {
        string[] parts = accountAndPassword.Split(new char[] { '|' }, 2);
        PlayerPrefsManager.Instance.SetUserName(parts[0]);
        PlayerPrefsManager.Instance.SetPassword(parts[1]);
        Notify(SUCCESS);
    }

    /// <summary>
    /// Java: the register of that kind failed; the text is "CommondRegister" or "OneKeyRegister".
    /// </summary>
    public void RegisterFail(string register)
    {
        Notify(register);
    }

    private void Notify(string result)
    {
        if (mHandlers != null)
        {
            mHandlers(result);
        }
    }
}
