/// <summary>
/// GMReq registers a single string named value, QueryLotteryChanceInfoReq and BuyHeroReq each
/// register a single int heroNo, and QueryLotteryChanceInfoResp registers a result followed by two
/// counted lists. Every class keeps private fields behind get/set pairs and lists them to a
/// ProtocolSequence in setSequnce by exact name, with a zero cast to each field's type.
/// </summary>
public class GMReq : MessageBody {
	private string value;
	
	public GMReq():base() 
	{
	}
	
	public override void setSequnce(ProtocolSequence ps) {
		ps.addString("value","flashCode",0);
	}
	
	public string getValue() {
		return value;
	}
	
	public void setValue(string value) {
		this.value = value;
	}
}

public class QueryLotteryChanceInfoReq : MessageBody {
	private int heroNo;
	
	public QueryLotteryChanceInfoReq():base() 
	{
	}
	
	public override void setSequnce(ProtocolSequence ps) {
		ps.add("heroNo",(int)0);
	}
	
	public int getHeroNo() {
		return heroNo;
	}
	
	public void setHeroNo(int heroNo) {
		this.heroNo = heroNo;
	}
}

public class QueryLotteryChanceInfoResp : MessageBody {
	private int result;
	private int lotteryChanceListSize;
	private System.Collections.Generic.List<object> lotteryChanceList;
	private int buttonListSize;
	private System.Collections.Generic.List<object> buttonList;
	
	public QueryLotteryChanceInfoResp():base() 
	{
	}
	
	public override void setSequnce(ProtocolSequence ps) {
		ps.add("result",(int)0);
		ps.add("lotteryChanceListSize",(int)0);
		// Each list is registered right after its own int count: lotteryChanceListSize before
		// lotteryChanceList and buttonListSize before buttonList. Their element types are named as
		// ActivityCommonItemInfoRe and QueryLotteryButtonInfoRe. The two counts are separate
		// fields, so a response with 4 chances and 2 buttons sets 4 and 2 apart from storing the
		// lists.
		ps.addObjectArray("lotteryChanceList","ActivityCommonItemInfoRe","lotteryChanceListSize");
		ps.add("buttonListSize",(int)0);
		ps.addObjectArray("buttonList","QueryLotteryButtonInfoRe","buttonListSize");
	}
	
	public int getResult() {
		return result;
	}
	
	public void setResult(int result) {
		this.result = result;
	}
	
	public int getLotteryChanceListSize() {
		return lotteryChanceListSize;
	}
	
	public void setLotteryChanceListSize(int lotteryChanceListSize) {
		this.lotteryChanceListSize = lotteryChanceListSize;
	}
	
	public System.Collections.Generic.List<object> getLotteryChanceList() {
		return lotteryChanceList;
	}
	
	public void setLotteryChanceList(System.Collections.Generic.List<object> list) {
		this.lotteryChanceList = list;
	}
	
	public int getButtonListSize() {
		return buttonListSize;
	}
	
	public void setButtonListSize(int buttonListSize) {
		this.buttonListSize = buttonListSize;
	}
	
	public System.Collections.Generic.List<object> getButtonList() {
		return buttonList;
	}
	
	/// <summary>
	/// Like setLotteryChanceList, this stores the list by reference and leaves buttonListSize
	/// unchanged.
	/// </summary>
	public void setButtonList(System.Collections.Generic.List<object> list) {
		this.buttonList = list;
	}
}

public class BuyHeroReq : MessageBody {
	private int heroNo;
	
	public BuyHeroReq():base() 
	{
	}
	
	public override void setSequnce(ProtocolSequence ps) {
		ps.add("heroNo",(int)0);
	}
	
	public int getHeroNo() {
		return heroNo;
	}
	
	public void setHeroNo(int heroNo) {
		this.heroNo = heroNo;
	}
}
