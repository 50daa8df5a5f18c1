/// <summary>
/// One enemy wave of an endless fight: wave number, loop and flow number.
/// </summary>
public class EnemyInfoRe : MessageBody
{
	/**  波数  */
	private int time;
	/**  循环次数  */
	private int loopNum;
	/**  流程编号  */
	private int flowListNo;

	public EnemyInfoRe ()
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
				ps.add ("time", 0);
				ps.add ("loopNum", 0);
				ps.add ("flowListNo", 0);
	}

	
	public int getTime ()
	{
		return time;
	}
	
	public void setTime (int time)
	{
		this.time = time;
	}
	
	public int getLoopNum ()
	{
		return loopNum;
	}
	
	public void setLoopNum (int loopNum)
	{
		this.loopNum = loopNum;
	}
	
	public int getFlowListNo ()
	{
		return flowListNo;
	}
	
	public void setFlowListNo (int flowListNo)
	{
		this.flowListNo = flowListNo;
	}
}
