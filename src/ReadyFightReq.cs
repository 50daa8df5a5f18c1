/*
 * A message body carrying a span fight id and a user id, with plain getters and setters.
 * setSequnce registers two string entries, spanFightId then uid, whose names match the private
 * fields.
 */
using UnityEngine;

public class ReadyFightReq : MessageBody
{
    private string spanFightId;
    private string uid;

    public override void setSequnce(ProtocolSequence ps)
    {
        // The entries are registered in this order, spanFightId and then uid, each with the same
        // type tag and 0.
        ps.addString("spanFightId", "flashCode", 0);
        ps.addString("uid", "flashCode", 0);
    }

    public string getSpanFightId()
    {
        return spanFightId;
    }

    public void setSpanFightId(string spanFightId)
    {
        this.spanFightId = spanFightId;
    }

    public string getUid()
    {
        return uid;
    }

    public void setUid(string uid)
    {
        this.uid = uid;
    }
}
