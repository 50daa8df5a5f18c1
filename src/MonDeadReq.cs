/*
 * A request body carrying a fight id, a list of MonDeadRe entries and a maxCombo value, declared
 * after a leading sequence number. Each MonDeadRe holds its own AttackRe list, so the data nests
 * two levels deep.
 */
using System.Collections.Generic;

public class MonDeadReq : MessageBody
{
    private int sequence;
    private string fightId;
    /// <summary>
    /// This count is a short, like attackReListCount in MonDeadRe; the other list counts in these
    /// bodies are int.
    /// </summary>
    private short monDeadReListCount;
    private List<object> monDeadReList;
    private int maxCombo;
    public MonDeadReq()
    {
    }
    public override void setSequnce(ProtocolSequence ps)
    {
        ps.add("sequence", 0);
        ps.addString("fightId", "flashCode", 0);
        ps.add("monDeadReListCount", 0);
        ps.addObjectArray("monDeadReList", "MonDeadRe", "monDeadReListCount");
        ps.add("maxCombo", 0);
    }
    public int getSequence()
    {
        return this.sequence;
    }

    public void setSequence(int sequence)
    {
        this.sequence = sequence;
    }
    public string getFightId()
    {
        return this.fightId;
    }

    public void setFightId(string fightId)
    {
        this.fightId = fightId;
    }
    public short getMonDeadReListCount()
    {
        return this.monDeadReListCount;
    }

    public void setMonDeadReListCount(short monDeadReListCount)
    {
        this.monDeadReListCount = monDeadReListCount;
    }
    public List<object> getMonDeadReList()
    {
        return this.monDeadReList;
    }

    /// <summary>
    /// This replaces only the list; monDeadReListCount keeps its old value until
    /// setMonDeadReListCount is called.
    /// </summary>
    public void setMonDeadReList(List<object> list)
    {
        this.monDeadReList = list;
    }
    public int getMaxCombo()
    {
        return this.maxCombo;
    }

    public void setMaxCombo(int maxCombo)
    {
        this.maxCombo = maxCombo;
    }
}
