// Stand-in of the Android side of PandaUtils (the game's Java helper class), as the device of a
// normal user answers: device getters return plain values, data-collection, ad and update calls are
// logged, and both registers succeed and report back as the Java side does, by UnitySendMessage to
// the game object "InteractiveManager": RegisterSuccess("account|password"). A one-key account is
// "guest" and a number counted on the device, with a password made from that number.
using UnityEngine;

public static class PandaUtilsAndroid
{
    const string Receiver = "InteractiveManager";
    const string OneKeyCountKey = "PandaUtilsAndroid.OneKeyCount";

    /// <summary>Hands the game's calls on the Java class PandaUtils to this stand-in.</summary>
    public static void Register()
    {
        AndroidJavaClass.Register("PandaUtils", Call);
    }

    static object Call(string method, object[] args)
    {
        switch (method)
        {
            case "getAndroidMacAddress": return "02:00:00:00:00:00";
            case "getProviderName": return "China Mobile";
            case "getDeviceNetworkInfo": return "WIFI";
            case "getDeviceProcessOfNum": return 4;
            case "getDeviceFreeMemory": return 512L * 1024 * 1024;
            case "getDeviceSDCardSpace": return "4096";
        }
        Debug.Log("PandaUtils." + method + "(" + string.Join(", ", args) + ")");
        if (method == "commonRegister")
        {
            Registered((string)args[0], (string)args[1]);
        }
        else if (method == "oneKeyRegister")
        {
            int n = PlayerPrefs.GetInt(OneKeyCountKey) + 1;
            PlayerPrefs.SetInt(OneKeyCountKey, n);
            Registered("guest" + n.ToString("D6"), new System.Random(n).Next(10000000, 100000000).ToString());
        }
        return null;
    }

    static void Registered(string account, string password)
    {
        GameObject.Find(Receiver).SendMessage("RegisterSuccess", account + "|" + password);
    }
}
