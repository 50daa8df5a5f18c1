using System.Collections.Generic;

/// <summary>
/// The hero fragments held by the player: the reply to the fragment query (42289), 42290; DataServiceUpdate puts the list into ClientData.FragmentInfoList.
/// @version Sender:Server Receiver:Client
/// </summary>
public class QueryFragmentInfoResp : MessageBody
{
	/**  结果  */
	private int result;
	/**  碎片数量  */
	private int fragmentInfoListSize;
	/**  碎片列表  */
	private List<object> fragmentInfoList;

	public QueryFragmentInfoResp ()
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
				ps.add ("fragmentInfoListSize", 0);
				ps.addObjectArray ("fragmentInfoList", "QueryFragmentInfoRe", "fragmentInfoListSize");
	}

	public int getResult ()
	{
		return result;
	}
	
	public void setResult (int result)
	{
		this.result = result;
	}
	
	public int getFragmentInfoListSize ()
	{
		return fragmentInfoListSize;
	}
	
	public void setFragmentInfoListSize (int fragmentInfoListSize)
	{
		this.fragmentInfoListSize = fragmentInfoListSize;
	}
	
	/// <summary>
	/// Null until a list is assigned; elements are QueryFragmentInfoRe.
	/// </summary>
	public List<object> getFragmentInfoList ()
	{
		return fragmentInfoList;
	}
	
	public void setFragmentInfoList (List<object> list)
	{
		this.fragmentInfoList = list;
	}
}
