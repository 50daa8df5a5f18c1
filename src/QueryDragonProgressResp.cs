/// <summary>
/// Reply 42498 to the trial tower query (42497, no body): the tower level, the floors passed,
/// the enemy flow of the next floor and the resets left, kept in RoleDataService.
/// @version Sender:Server Receiver:Client
/// </summary>
public class QueryDragonProgressResp : MessageBody
{
	/**  结果  */
	private int result;
	/**  试炼等级  */
	private int dragonLevel;
	/**  已通过层数  */
	private int dragonIndex;
	/**  下一层流程  */
	private int flowIndex;
	/**  剩余重置次数  */
	private int leftTimes;

	public QueryDragonProgressResp ()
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
		ps.add ("dragonLevel", 0);
		ps.add ("dragonIndex", 0);
		ps.add ("flowIndex", 0);
		ps.add ("leftTimes", 0);
	}

	public int getResult ()
	{
		return result;
	}

	public void setResult (int result)
	{
		this.result = result;
	}

	public int getDragonLevel ()
	{
		return dragonLevel;
	}

	public void setDragonLevel (int dragonLevel)
	{
		this.dragonLevel = dragonLevel;
	}

	public int getDragonIndex ()
	{
		return dragonIndex;
	}

	public void setDragonIndex (int dragonIndex)
	{
		this.dragonIndex = dragonIndex;
	}

	public int getFlowIndex ()
	{
		return flowIndex;
	}

	public void setFlowIndex (int flowIndex)
	{
		this.flowIndex = flowIndex;
	}

	public int getLeftTimes ()
	{
		return leftTimes;
	}

	public void setLeftTimes (int leftTimes)
	{
		this.leftTimes = leftTimes;
	}
}
