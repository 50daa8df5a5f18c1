/// <summary>
/// FirstChargeQueryRe carries three ints and is the element type that FirstChargeQueryResp names,
/// as a string, in its addObjectArray call. FirstChargeRewardResp registers a single int result.
/// Each class has private fields, get/set pairs that only read and write them, and a setSequnce
/// override that registers every field by its exact name with an (int)0.
/// </summary>
public class FirstChargeQueryRe : MessageBody {
	private int chuType;
	private int no;
	private int num;
	
	public FirstChargeQueryRe():base() 
	{
	}
	
	public override void setSequnce(ProtocolSequence ps) {
		ps.add("chuType",(int)0);
		ps.add("no",(int)0);
		ps.add("num",(int)0);
	}
	
	public int getChuType() {
		return chuType;
	}
	
	public void setChuType(int chuType) {
		this.chuType = chuType;
	}
	
	public int getNo() {
		return no;
	}
	
	public void setNo(int no) {
		this.no = no;
	}
	
	public int getNum() {
		return num;
	}
	
	public void setNum(int num) {
		this.num = num;
	}
}

public class FirstChargeQueryResp : MessageBody {
	private int result;
	private int rewardListCount;
	private System.Collections.Generic.List<object> rewardList;
	
	public FirstChargeQueryResp():base() 
	{
	}
	
	public override void setSequnce(ProtocolSequence ps) {
		ps.add("result",(int)0);
		ps.add("rewardListCount",(int)0);
		// The element name "FirstChargeQueryRe" matches the class declared above. rewardListCount,
		// the count this call refers to, is registered on the line before and is an int here,
		// unlike SkillReq's byte count. setRewardList does not update it, so a list of 5 entries
		// still needs setRewardListCount(5).
		ps.addObjectArray("rewardList","FirstChargeQueryRe","rewardListCount");
	}
	
	public int getResult() {
		return result;
	}
	
	public void setResult(int result) {
		this.result = result;
	}
	
	public int getRewardListCount() {
		return rewardListCount;
	}
	
	public void setRewardListCount(int rewardListCount) {
		this.rewardListCount = rewardListCount;
	}
	
	public System.Collections.Generic.List<object> getRewardList() {
		return rewardList;
	}
	
	public void setRewardList(System.Collections.Generic.List<object> list) {
		this.rewardList = list;
	}
}

public class FirstChargeRewardResp : MessageBody {
	private int result;
	
	public FirstChargeRewardResp():base() 
	{
	}
	
	public override void setSequnce(ProtocolSequence ps) {
		ps.add("result",(int)0);
	}
	
	public int getResult() {
		return result;
	}
	
	public void setResult(int result) {
		this.result = result;
	}
}
