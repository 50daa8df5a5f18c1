using System.Collections.Generic;

/// <summary>
/// The arena ranks (45142): own stage, rank and score, then the role entries.
/// @version Sender:Server Receiver:Client
/// </summary>
public class SpanGymRankResp : MessageBody
{
	/**  结果  */
	private int result;
	/**  段位  */
	private byte stage;
	/**  段位排名  */
	private int stageRank;
	/**  积分  */
	private int gymScore;
	/**  角色数量  */
	private int rankRoleListSize;
	/**  角色列表  */
	private List<object> rankRoleList;

	/// <summary>
	/// Reply 45142. The stage is a byte: AreanViewController reads it through Convert.ToInt32.
	/// </summary>
	public SpanGymRankResp ()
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
				ps.add ("stage", 0);
				ps.add ("stageRank", 0);
				ps.add ("gymScore", 0);
				ps.add ("rankRoleListSize", 0);
				ps.addObjectArray ("rankRoleList", "SpanGymRankRoleRe", "rankRoleListSize");
	}


	
	public int getResult ()
	{
		return result;
	}
	
	public void setResult (int result)
	{
		this.result = result;
	}
	
	public byte getStage ()
	{
		return stage;
	}
	
	public void setStage (byte stage)
	{
		this.stage = stage;
	}
	
	public int getStageRank ()
	{
		return stageRank;
	}
	
	public void setStageRank (int stageRank)
	{
		this.stageRank = stageRank;
	}
	
	public int getGymScore ()
	{
		return gymScore;
	}
	
	public void setGymScore (int gymScore)
	{
		this.gymScore = gymScore;
	}
	
	public int getRankRoleListSize ()
	{
		return rankRoleListSize;
	}
	
	public void setRankRoleListSize (int rankRoleListSize)
	{
		this.rankRoleListSize = rankRoleListSize;
	}
	
	/// <summary>
	/// Null until a list is assigned; elements are SpanGymRankRoleRe.
	/// </summary>
	public List<object> getRankRoleList ()
	{
		return rankRoleList;
	}
	
	public void setRankRoleList (List<object> list)
	{
		this.rankRoleList = list;
	}



	
}
