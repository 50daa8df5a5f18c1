// Stand-in of the platform SDK (GameConfig.rechargePlatform) that PlatformFactory creates:
// init and login succeed, and a pay request is answered unpaid unless a test has set Paid. Each
// answer goes back as the SDK's native side sends it: by UnitySendMessage to the game object
// "PlatformFactory", method PlatformCallback, with "InitCode_1", "LoginCode_1", "PayCode_0|1".
// A paid order is told to the platform's server (Billing, which a test sets with Paid: it hands
// the order, the game's sign info, to the game server as the platform's server would).
using UnityEngine;

public class SdkPlatform : IPlatform
{
    /// <summary>Only a test's own call sets it: then pay requests are answered paid.</summary>
    public static bool Paid;
    /// <summary>The platform's server, told of each paid order (productDes); only a test sets it.</summary>
    public static System.Action<string> Billing;

    public override void PlatformInit()
    {
        Answer("InitCode_1");
    }

    public override void PlatformLogin()
    {
        m_strUin = "10001";
        m_strSessionId = "session-10001";
        Answer("LoginCode_1");
    }

    public override void PlatformLogout()
    {
        Debug.Log("platform SDK: logout " + m_strUin);
        m_strSessionId = null;
    }

    public override void PlatformPay(string serial, string productId, string productName, double productPrice, string productDes)
    {
        Debug.Log("platform SDK: pay " + serial + " " + productId + " " + productName + " " + productPrice + " " + productDes);
        if (Paid && Billing != null)
        {
            Billing(productDes);
        }
        Answer(Paid ? "PayCode_1" : "PayCode_0");
    }

    static void Answer(string returnCode)
    {
        GameObject.Find("PlatformFactory").SendMessage("PlatformCallback", returnCode);
    }
}
