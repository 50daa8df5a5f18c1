/// <summary>
/// SkillReq and SkillResp keep private fields behind get/set pairs, and each lists those fields to
/// a ProtocolSequence in setSequnce: one add call per field, using the field's exact name and a
/// zero cast to the field's type. SkillReq's list is declared with addObjectArray, which names the
/// element type as the string "SkillRe" and names the byte field skillReListCount as its count.
/// That count field is added on the line before the list.
/// </summary>
public class SkillReq : MessageBody {
	private int sequence;
	private string fightId;
	private byte skillReListCount;
	private System.Collections.Generic.List<object> skillReList;
	
	public SkillReq():base() 
	{
	}
	
	public override void setSequnce(ProtocolSequence ps) {
		ps.add("sequence",(int)0);
		ps.addString("fightId","flashCode",0);
		ps.add("skillReListCount",(byte)0);
		ps.addObjectArray("skillReList","SkillRe","skillReListCount");
	}
	
	public int getSequence() {
		return sequence;
	}
	
	public void setSequence(int sequence) {
		this.sequence = sequence;
	}
	
	public string getFightId() {
		return fightId;
	}
	
	public void setFightId(string fightId) {
		this.fightId = fightId;
	}
	
	public byte getSkillReListCount() {
		return skillReListCount;
	}
	
	public void setSkillReListCount(byte skillReListCount) {
		this.skillReListCount = skillReListCount;
	}
	
	public System.Collections.Generic.List<object> getSkillReList() {
		return skillReList;
	}
	
	/// <summary>
	/// Storing the list leaves skillReListCount unchanged, so the count must be set separately with
	/// setSkillReListCount. As a byte, the count can only hold 0 to 255.
	/// </summary>
	public void setSkillReList(System.Collections.Generic.List<object> list) {
		this.skillReList = list;
	}
}

public class SkillResp : MessageBody {
	private int result;
	private int sequence;
	
	public SkillResp():base() 
	{
	}
	
	public override void setSequnce(ProtocolSequence ps) {
		ps.add("result",(int)0);
		ps.add("sequence",(int)0);
	}
	
	public int getResult() {
		return result;
	}
	
	public void setResult(int result) {
		this.result = result;
	}
	
	public int getSequence() {
		return sequence;
	}
	
	public void setSequence(int sequence) {
		this.sequence = sequence;
	}
}
