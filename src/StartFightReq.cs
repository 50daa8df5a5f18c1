/// <summary>
/// A request body with four ints and a string, fightHeroIds, declared to ProtocolSequence in field
/// order. It has no sequence field.
/// </summary>
public class StartFightReq : MessageBody
{
    private int fightType;
    private int sideRoleId;
    /// <summary>
    /// duplicateNo and stepNo also appear, with the same int types, in SweepReq.
    /// </summary>
    private int duplicateNo;
    private int stepNo;
    /// <summary>
    /// fightHeroIds is one string declared through addString; no code here splits or counts the ids
    /// it holds.
    /// </summary>
    private string fightHeroIds;
    public StartFightReq()
    {
    }
    public override void setSequnce(ProtocolSequence ps)
    {
        ps.add("fightType", 0);
        ps.add("sideRoleId", 0);
        ps.add("duplicateNo", 0);
        ps.add("stepNo", 0);
        ps.addString("fightHeroIds", "flashCode", 0);
    }
    public int getFightType()
    {
        return this.fightType;
    }

    public void setFightType(int fightType)
    {
        this.fightType = fightType;
    }
    public int getSideRoleId()
    {
        return this.sideRoleId;
    }

    public void setSideRoleId(int sideRoleId)
    {
        this.sideRoleId = sideRoleId;
    }
    public int getDuplicateNo()
    {
        return this.duplicateNo;
    }

    public void setDuplicateNo(int duplicateNo)
    {
        this.duplicateNo = duplicateNo;
    }
    public int getStepNo()
    {
        return this.stepNo;
    }

    public void setStepNo(int stepNo)
    {
        this.stepNo = stepNo;
    }
    public string getFightHeroIds()
    {
        return this.fightHeroIds;
    }

    public void setFightHeroIds(string fightHeroIds)
    {
        this.fightHeroIds = fightHeroIds;
    }
}
