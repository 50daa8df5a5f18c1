/// <summary>
/// The role's plot record (41012 SERVER_QUERYPLOTINFO_RESP, and 41014 after an update): the
/// played plot numbers, comma-separated, as QueryGuideInfoResp holds the done steps.
/// @version Sender:Server Receiver:Client
/// </summary>
public class QueryPlotInfoResp : MessageBody
{
	/**  结果  */
	private int result;

	/** 播放过的剧情 */
	private string plots;

	public QueryPlotInfoResp ()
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
		ps.addString ("plots", "flashCode", 0);
	}

	public int getResult ()
	{
		return result;
	}

	public void setResult (int result)
	{
		this.result = result;
	}

	public string getPlots ()
	{
		return plots;
	}

	public void setPlots (string plots)
	{
		this.plots = plots;
	}
}
