/// <summary>
/// Asks for the details of one sub-stage of a stage.
/// </summary>
public class QueryCarbonDetailReq : MessageBody
{
	/**  副本编号  */
	private int duplicateNo;
	/**  关卡编号  */
	private int stepNo;

	public QueryCarbonDetailReq ()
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
				ps.add ("duplicateNo", 0);
				ps.add ("stepNo", 0);
	}

	
	public int getDuplicateNo ()
	{
		return duplicateNo;
	}
	
	public void setDuplicateNo (int duplicateNo)
	{
		this.duplicateNo = duplicateNo;
	}
	
	public int getStepNo ()
	{
		return stepNo;
	}
	
	public void setStepNo (int stepNo)
	{
		this.stepNo = stepNo;
	}
}
