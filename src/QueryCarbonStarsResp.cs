using System.Collections.Generic;

/// <summary>
/// Reply to the stage stars query: the outcome, then the stars of each stage.
/// </summary>
public class QueryCarbonStarsResp : MessageBody
{
	/**  结果  */
	private int result;
	private int starsInfoListSize;
	private List<object> starsInfoList;

	public QueryCarbonStarsResp ()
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
				ps.add ("result", 0);
				ps.add ("starsInfoListSize", 0);
				ps.addObjectArray ("starsInfoList", "CarbonStarsItemRe", "starsInfoListSize");
	}

	
	public int getResult ()
	{
		return result;
	}
	
	public void setResult (int result)
	{
		this.result = result;
	}
	
	public int getStarsInfoListSize ()
	{
		return starsInfoListSize;
	}
	
	public void setStarsInfoListSize (int starsInfoListSize)
	{
		this.starsInfoListSize = starsInfoListSize;
	}
	
	public List<object> getStarsInfoList ()
	{
		return starsInfoList;
	}
	
	public void setStarsInfoList (List<object> list)
	{
		this.starsInfoList = list;
	}
}
