/// <summary>
/// One hero fragment the player holds.
/// </summary>
public class QueryFragmentInfoRe : MessageBody
{
	/**  碎片编号  */
	private int fragmentNo;
	/**  碎片数量  */
	private int fragmentNum;
	/**  碎片名  */
	private string fragmentName;
	/**  冷却时间  */
	private int coldDownTime;
	/**  套装编号  */
	private int suitNo;

	public QueryFragmentInfoRe ()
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
				ps.add ("fragmentNo", 0);
				ps.add ("fragmentNum", 0);
				// fragmentName is the only string and goes through addString rather than add; it
				// sits between fragmentNum and coldDownTime, so moving it would shift every field
				// after it.
				ps.addString ("fragmentName", "flashCode", 0);
				ps.add ("coldDownTime", 0);
				ps.add ("suitNo", 0);
	}

	
	public int getFragmentNo ()
	{
		return fragmentNo;
	}
	
	public void setFragmentNo (int fragmentNo)
	{
		this.fragmentNo = fragmentNo;
	}
	
	public int getFragmentNum ()
	{
		return fragmentNum;
	}
	
	public void setFragmentNum (int fragmentNum)
	{
		this.fragmentNum = fragmentNum;
	}
	
	/// <summary>
	/// Returns null until setFragmentName runs, because the field has no initial value, while the
	/// int getters return 0 in that case.
	/// </summary>
	public string getFragmentName ()
	{
		return fragmentName;
	}
	
	public void setFragmentName (string fragmentName)
	{
		this.fragmentName = fragmentName;
	}
	
	public int getColdDownTime ()
	{
		return coldDownTime;
	}
	
	public void setColdDownTime (int coldDownTime)
	{
		this.coldDownTime = coldDownTime;
	}
	
	/// <summary>
	/// suitNo is the last field in the sequence, so a field added after it leaves the earlier ones
	/// in place.
	/// </summary>
	public int getSuitNo ()
	{
		return suitNo;
	}
	
	public void setSuitNo (int suitNo)
	{
		this.suitNo = suitNo;
	}
}
