/// <summary>
/// One row of the endless-battle top list (RankListResp.topRankList): the place, the role and
/// its best endless-battle score; SingleRankItem shows it.
/// @version Sender:Server Receiver:Client
/// </summary>
public class RankRe : MessageBody
{
	/**  排名  */
	private int rank;
	/**  角色名  */
	private string roleName;
	/**  无尽积分  */
	private int score;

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
				ps.add ("rank", 0);
				ps.addString ("roleName", "flashCode", 0);
				ps.add ("score", 0);
	}

	
	public int getRank ()
	{
		return rank;
	}
	
	public void setRank (int rank)
	{
		this.rank = rank;
	}

	
	public string getRoleName ()
	{
		return roleName;
	}
	
	public void setRoleName (string roleName)
	{
		this.roleName = roleName;
	}

	
	public int getScore ()
	{
		return score;
	}
	
	public void setScore (int score)
	{
		this.score = score;
	}
}
