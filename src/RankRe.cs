/// <summary>
/// One entry of RankListResp.topRankList.
/// @version Sender:Server Receiver:Client
/// </summary>
public class RankRe : MessageBody
{

	/// <summary>
	/// No caller in src reads a member of it (SingleRankItem, which would, is missing), so it has
	/// no fields yet; they must come from the server before a non-empty list can be read.
	/// </summary>
	public RankRe ()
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
	}





	
}
