/// <summary>
/// ParseGolds2CoinsReq carries golds and coins, ParseGolds2CoinsResp carries a result, and
/// QueryParseGolds2CoinsResp carries a result followed by currentTimes, maxTimes, costGoldNum and
/// produceCoinNum. All of their fields are ints. In each class, setSequnce registers every field by
/// its exact name with (int)0, in the order the fields are declared. The get/set pairs read and
/// write the private fields with no checks.
/// </summary>
public class ParseGolds2CoinsReq : MessageBody {
	private int golds;
	private int coins;
	
	public ParseGolds2CoinsReq():base() 
	{
	}
	
	public override void setSequnce(ProtocolSequence ps) {
		ps.add("golds",(int)0);
		ps.add("coins",(int)0);
	}
	
	public int getGolds() {
		return golds;
	}
	
	public void setGolds(int golds) {
		this.golds = golds;
	}
	
	public int getCoins() {
		return coins;
	}
	
	public void setCoins(int coins) {
		this.coins = coins;
	}
}

public class ParseGolds2CoinsResp : MessageBody {
	private int result;
	
	public ParseGolds2CoinsResp():base() 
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

public class QueryParseGolds2CoinsResp : MessageBody {
	private int result;
	private int currentTimes;
	private int maxTimes;
	private int costGoldNum;
	private int produceCoinNum;
	
	public QueryParseGolds2CoinsResp():base() 
	{
	}
	
	/// <summary>
	/// All five values are plain ints registered in declaration order. The setters accept any int,
	/// including negatives, so nothing here keeps currentTimes within maxTimes or ties costGoldNum
	/// to produceCoinNum.
	/// </summary>
	public override void setSequnce(ProtocolSequence ps) {
		ps.add("result",(int)0);
		ps.add("currentTimes",(int)0);
		ps.add("maxTimes",(int)0);
		ps.add("costGoldNum",(int)0);
		ps.add("produceCoinNum",(int)0);
	}
	
	public int getResult() {
		return result;
	}
	
	public void setResult(int result) {
		this.result = result;
	}
	
	public int getCurrentTimes() {
		return currentTimes;
	}
	
	public void setCurrentTimes(int currentTimes) {
		this.currentTimes = currentTimes;
	}
	
	public int getMaxTimes() {
		return maxTimes;
	}
	
	public void setMaxTimes(int maxTimes) {
		this.maxTimes = maxTimes;
	}
	
	public int getCostGoldNum() {
		return costGoldNum;
	}
	
	public void setCostGoldNum(int costGoldNum) {
		this.costGoldNum = costGoldNum;
	}
	
	public int getProduceCoinNum() {
		return produceCoinNum;
	}
	
	public void setProduceCoinNum(int produceCoinNum) {
		this.produceCoinNum = produceCoinNum;
	}
}
