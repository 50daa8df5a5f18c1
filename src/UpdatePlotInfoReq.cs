/// <summary>
/// Records a plot as played (41013, SERVER_UPDATEPLOTINFO_REQ); the reply is the plot record,
/// QueryPlotInfoResp (41014).
/// @version Sender:Client Receiver:Server
/// </summary>
public class UpdatePlotInfoReq : MessageBody
{
	/**  剧情编号  */
	private int plotNo;

	public UpdatePlotInfoReq ()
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
		ps.add ("plotNo", 0);
	}

	public int getPlotNo ()
	{
		return plotNo;
	}

	public void setPlotNo (int plotNo)
	{
		this.plotNo = plotNo;
	}
}
