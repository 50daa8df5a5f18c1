using System;
using UnityEngine;

/// <summary>
/// Tells the player things: a short message (toast) that goes away after a few seconds, the text
/// of a server error code, and a "connecting" mark while the client waits for the server. Made on
/// first use, on a persistent object "PromptManager" with a label child "Text" for the message and
/// a label child "ConnectToServer" for the mark.
/// </summary>
public class PromptManager : MonoBehaviour
{
    private const float ShowTime = 3f;

    private static PromptManager s_Instance = null;

    private UILabel mText;
    private GameObject mConnectToServer;
    private Action mOnHidden;

    public static PromptManager Instance
    {
        get
        {
            if (s_Instance == null)
            {
                GameObject go = new GameObject("PromptManager");
                DontDestroyOnLoad(go);
                s_Instance = go.AddComponent<PromptManager>();
                s_Instance.mText = AddLabel(go, "Text", string.Empty);
                s_Instance.mConnectToServer = AddLabel(go, "ConnectToServer", "正在连接服务器...").gameObject;
            }
            return s_Instance;
        }
    }

    private static UILabel AddLabel(GameObject parent, string name, string text)
    {
        GameObject go = new GameObject(name);
        go.transform.parent = parent.transform;
        UILabel label = go.AddComponent<UILabel>();
        label.text = text;
        go.SetActive(false);
        return label;
    }

    /// <summary>
    /// Shows the message in place of the one before. It hides after a few seconds unless stay is
    /// true; then it stays until the next message. onHidden runs when it hides (not when a newer
    /// message takes its place).
    /// </summary>
    public void ShowText(string text, bool stay = false, Action onHidden = null)
    {
        CancelInvoke("HideText");
        mText.text = text;
        mText.gameObject.SetActive(true);
        mOnHidden = onHidden;
        if (!stay)
        {
            Invoke("HideText", ShowTime);
        }
    }

    private void HideText()
    {
        mText.gameObject.SetActive(false);
        Action onHidden = mOnHidden;
        mOnHidden = null;
        if (onHidden != null)
        {
            onHidden();
        }
    }

    /// <summary>
    /// Shows the text that the ErrorCode table names for the code; an unknown code shows its digits.
    /// </summary>
    public void Error(int code)
    {
        ShowText(XMLManager.Instance.ErrorCodeXmlClass.GetErrorCode(code));
    }

    public void ShowConnectToServer()
    {
        mConnectToServer.SetActive(true);
    }

    public void HideConnectToServer()
    {
        mConnectToServer.SetActive(false);
    }
}
