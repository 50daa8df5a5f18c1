/*
 * Fetches the server notice and shows it on the mNotice object through one scene-wide instance.
 * Awake hooks ServerChatResp into ChatState, and the request goes out once both Start (through
 * ProxyReady) and an outside RoleDataReady call have happened, in either order. A successful reply
 * with message type 4 marks the notice as received, splits its text into a title and a body, and
 * passes them to the Notice component.
 */
using UnityEngine;
using System;

public class ChatProxy : MonoBehaviour 
{
	public GameObject mNotice;
	
	private static ChatProxy _instance = null;
	private string mNoticeContent = null;
	private bool mNoticeSend = false;
	private bool mRoleDataReady = false;
	private bool mProxyReady = false;
	
	
	public static ChatProxy Instance
	{
		get
		{
			return _instance;
		}
	}
	
	public string NoticeContent
	{
		get
		{
			return mNoticeContent;
		}
		set
		{
			mNoticeContent = value;
		}
	}
	void Awake() 
	{
		_instance = this;	
		ChatState.Instance.AddMsgReciveHandler(ServerChatResp);
	}
	
	void Start()
	{
		ProxyReady();
	}
	
	void OnDestroy()
	{	
		mNotice = null;
		// Unhooked here to match the registration in Awake, so ChatState stops calling back into a
		// destroyed object.
		ChatState.Instance.RemoveMsgReciveHandler(ServerChatResp);
	}
	/// <summary>
	/// 发送请求公告
	/// </summary>
	public void ReQuestNotice()
	{
		// After a notice has arrived, later calls send nothing, so repeated readiness signals
		// request it at most once per instance.
		if(mNoticeSend)
			return;
		ChatState.Instance.ReQuestNotice();
	}
	
	void ProxyReady()
	{
		mProxyReady = true;
		if (!mRoleDataReady || !mProxyReady)
			return;
		
		ReQuestNotice();
	}

	public void RoleDataReady()
	{
		mRoleDataReady = true;
		if (!mRoleDataReady || !mProxyReady)
			return;
		
		ReQuestNotice();
	}

	void ServerChatResp(int messageId, object args)
	{
		if(messageId == 4)
		{
			// Only message id 4 is cast to ChatResp; other ids are ignored.
			ChatResp resp = (ChatResp)args;
			int result = resp.getResult();
			Debug.Log("ChatResp result is:" + result);
			if (result != 1)
			{
				PromptManager.Instance.Error(result);
				return;
			}
			int msgType =resp.getMsgType();
			Debug.Log("msgType =" + msgType);
			string msgContent = resp.getMsgContent();
			Debug.Log("msgContent =" + msgContent);
			switch(msgType)
			{
				//公告
			case 4:
				Debug.Log(msgContent);
				mNoticeSend = true;
				mNoticeContent = msgContent;
				if (mNoticeContent != null)
				{
					mNotice.SetActive(true);
					// The text is read as title^body. For example, "News^Servers up" gives the
					// title "News" and the body "Servers up". Anything after a second '^' is not
					// shown.
					string[] noticeArray = Instance.NoticeContent.Split('^');
					string noticeTitle = noticeArray[0];
					string noticeContent = noticeArray[1];
					mNotice.GetComponent<Notice>().SetNotice(noticeTitle, noticeContent);
					mNoticeContent = null;
				}
				break;
			}
		}
	}
}
