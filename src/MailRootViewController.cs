/*
 * Switches the mail screens between the title, inbox, content and send views, and routes replies
 * and new mails to the send form. Awake runs the content view's Init, and OnDestroy clears
 * MailDataService's delegates.
 */
using UnityEngine;

public class MailRootViewController : RootViewController
{
    public UIController mMailTitleView;
    public UIController mMailInboxView;
    public UIController mMailContentView;
    public UIController mMailSendView;
    public SendMailUIController mMailSender;
    // Use this for initialization

    void Awake()
    {
        // Runs before the content view's own Start, so its list and handlers exist before any mail
        // content arrives.
        mMailContentView.Init();
    }

    public void RequireDoReply(ReadMailResp mailResp)
    {
        mMailSender.FillWithReplyData(mailResp);
        SwitchMailView(MailViewType.MailSend);
    }

    public void RequireSendMailToPlayer(string receiverName)
    {
        // A blank response that carries only the receiver name lets the send form reuse the
        // reply-fill path.
        ReadMailResp post = new ReadMailResp();
        post.setSendRoleName(receiverName);
        mMailSender.FillWithReplyData(post);
        SwitchMailView(MailViewType.MailSend);
    }


    public void SwitchMailView(MailViewType mailViewType)
    {
        switch (mailViewType)
        {
            case MailViewType.MailTitle:
                RequireSwitchView(mMailTitleView);
                break;
            case MailViewType.MailContent:
                RequireSwitchView(mMailContentView);
                break;
            case MailViewType.MailInBox:
                RequireSwitchView(mMailInboxView);
                break;
            case MailViewType.MailSend:
                RequireSwitchView(mMailSendView);
                break;
        }
    }

    private void OnDestroy()
    {
        MailDataService.Instance.ClearAllDelegate();
    }
}
