/// <summary>
/// 
/// @version 活动提示信息响应
/// 类创建于：2013-1-4 9:22:14
/// </summary>
public class ActivityPromptInfoResp : MessageBody
{
	/** 结果 */
	private int result;
	
	/** 提示类型 (0 显示 1 不显示) */
	private int promptType;
	
	/** 任务标号 */
	private int missionNo;
	
	/// <summary>
	/// Three int fields, all 0 until set, with no list or string involved.
	/// </summary>
	public ActivityPromptInfoResp ()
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
				ps.add ("promptType", 0);
				ps.add ("missionNo", 0);
	}

	public int getResult ()
	{
		return result;
	}
	
	public void setResult (int result)
	{
		this.result = result;
	}
	
	public int getPromptType ()
	{
		return promptType;
	}
	
	/// <summary>
	/// The setter accepts any int, though the field comment gives only the two values 0 and 1.
	/// </summary>
	public void setPromptType (int promptType)
	{
		this.promptType = promptType;
	}
	
	public int getMissionNo ()
	{
		return missionNo;
	}
	
	public void setMissionNo (int missionNo)
	{
		this.missionNo = missionNo;
	}


	
}
