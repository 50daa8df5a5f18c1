/// <summary>
/// Stars of one stage, one digit per sub-stage, inside QueryCarbonStarsResp.
/// </summary>
public class CarbonStarsItemRe : MessageBody
{
	/**  已获得的星数，每关一位  */
	private string currentStarsInfo;
	/**  最高星数，每关一位；空则取当前  */
	private string maxStarsInfo;

	public CarbonStarsItemRe ()
	{
	}

	/**
	* 得到报文的协议序列，顺序不可改变
	* 协议序列内字段名必须和属性保持一致
	* add方法的第二个参数，在client端是不生效的，服务端会读
	*  @return  协议序列 
	* 报文协议
	*/
	public override void setSequnce (ProtocolSequence ps)
	{
				ps.addString ("currentStarsInfo", "flashCode", 0);
				ps.addString ("maxStarsInfo", "flashCode", 0);
	}

	
	public string getCurrentStarsInfo ()
	{
		return currentStarsInfo;
	}
	
	public void setCurrentStarsInfo (string currentStarsInfo)
	{
		this.currentStarsInfo = currentStarsInfo;
	}
	
	public string getMaxStarsInfo ()
	{
		return maxStarsInfo;
	}
	
	public void setMaxStarsInfo (string maxStarsInfo)
	{
		this.maxStarsInfo = maxStarsInfo;
	}
}
