/// <summary>
/// A request body with a single int, propNo, declared to ProtocolSequence through add under its
/// field name.
/// </summary>
public class UseInfinitePropReq : MessageBody
{
    private int propNo;
    public UseInfinitePropReq()
    {
    }
    public override void setSequnce(ProtocolSequence ps)
    {
        ps.add("propNo", 0);
    }
    public int getPropNo()
    {
        return this.propNo;
    }

    public void setPropNo(int propNo)
    {
        this.propNo = propNo;
    }
}
