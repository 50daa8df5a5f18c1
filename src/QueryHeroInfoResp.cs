using System.Collections.Generic;
/// <summary>
/// Reply 41218 to QueryHeroInfoReq: every hero series of the role with its state
/// (QueryHeroInfoRe), which ClientData.RefreshHeroInfo takes.
/// @version Sender:Server Receiver:Client
/// </summary>
public class QueryHeroInfoResp : MessageBody
{
	/**  结果  */
	private int result;
	/**  英雄数量  */
	private int heroInfoListSize;
	/**  英雄列表  */
	private List<object> heroInfoList;

	public QueryHeroInfoResp ()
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
		ps.add ("heroInfoListSize", 0);
		ps.addObjectArray ("heroInfoList", "QueryHeroInfoRe", "heroInfoListSize");
	}

	public int getResult ()
	{
		return result;
	}

	public void setResult (int result)
	{
		this.result = result;
	}

	public int getHeroInfoListSize ()
	{
		return heroInfoListSize;
	}

	public void setHeroInfoListSize (int heroInfoListSize)
	{
		this.heroInfoListSize = heroInfoListSize;
	}

	public List<object> getHeroInfoList ()
	{
		return heroInfoList;
	}

	public void setHeroInfoList (List<object> heroInfoList)
	{
		this.heroInfoList = heroInfoList;
	}
}
