using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The server list of the Login screen (on UILoginController.mChooseServerObj). Each time the
/// login reloads GameConfig's server list it shows one row per server in index order, an object
/// "Server&lt;id&gt;" with a label of the server's name and state that the player clicks to pick it,
/// and picks one at once (the last pick if it is still open, else the first open server) so that
/// the start button works. A pick stores the server's address in GameConfig, where Client.Connect
/// reads it, and its id in LoginGameState.MServerId; the label "Current" names it. A stopped or
/// maintained server cannot be picked.
/// </summary>
public class ServerSelectControl : MonoBehaviour
{
    private const int STATE_NORMAL = 1;    //正常
    private const int STATE_CROWDED = 2;   //拥挤
    private const float ROW_HEIGHT = 60f;

    public UILoginController mLoginController;

    private Dictionary<int, ServerInfo> mShownList;
    private List<GameObject> mRows = new List<GameObject>();
    private UILabel mCurrent;

    void OnEnable()
    {
        Refresh();
    }

    void Update()
    {
        Refresh();
    }

    /// <summary>
    /// Builds the rows again when GameConfig holds a new list (ClearServerList makes a new one).
    /// </summary>
    private void Refresh()
    {
        Dictionary<int, ServerInfo> list = GameConfig.Instance.GetServerList();
        if (list == mShownList)
        {
            return;
        }
        mShownList = list;
        foreach (GameObject row in mRows)
        {
            NGUITools.Destroy(row);
        }
        mRows.Clear();
        if (mCurrent == null)
        {
            mCurrent = NGUITools.AddChild(gameObject).AddComponent<UILabel>();
            mCurrent.name = "Current";
        }

        List<int> indexes = new List<int>(list.Keys);
        indexes.Sort();
        ServerInfo choice = null;
        foreach (int index in indexes)
        {
            ServerInfo si = list[index];
            GameObject row = NGUITools.AddChild(gameObject);
            row.name = "Server" + si.id;
            row.transform.localPosition = new Vector3(0, -ROW_HEIGHT * (mRows.Count + 1), 0);
            row.AddComponent<UILabel>().text = si.name + "  " + si.stateName;
            row.AddComponent<BoxCollider>();
            UIEventListener.Get(row).onClick = OnClickServer;
            UIEventListener.Get(row).parameter = si;
            mRows.Add(row);
            if (IsOpen(si) && (choice == null || si.id == LoginGameState.Instance.MServerId))
            {
                choice = si;
            }
        }
        if (choice != null)
        {
            Choose(choice);
        }
    }

    private static bool IsOpen(ServerInfo si)
    {
        return si.state == STATE_NORMAL || si.state == STATE_CROWDED;
    }

    private void OnClickServer(GameObject sender)
    {
        ServerInfo si = (ServerInfo)UIEventListener.Get(sender).parameter;
        if (!IsOpen(si))
        {
            PromptManager.Instance.ShowText(si.name + " " + si.stateName);
            return;
        }
        Choose(si);
    }

    private void Choose(ServerInfo si)
    {
        GameConfig.Instance.GAME_SERVER_IP = si.ip;
        GameConfig.Instance.GAME_SERVER_PORT = si.port;
        GameConfig.Instance.GAME_SERVER_NAME = si.name;
        LoginGameState.Instance.MServerId = si.id;
        mCurrent.text = si.name + "  " + si.stateName;
    }
}
