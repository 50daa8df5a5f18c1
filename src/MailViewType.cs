/// <summary>
/// The values follow declaration order, from MailTitle = 0 to MailSend = 3.
/// </summary>
public enum MailViewType
{
    MailTitle,          //邮箱标题窗口
    MailInBox,           //收件箱窗口
    MailContent,      //邮件内容窗口
    MailSend,      //邮件发送窗口
}
