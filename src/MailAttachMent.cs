/// <summary>
/// Holds one parsed mail attachment: a type code, an item number and a count.
/// </summary>
public class MailAttachMent
{
    public int mType;
    public int mNo;
    public int mNum;
}
