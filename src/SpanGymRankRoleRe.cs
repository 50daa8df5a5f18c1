using System.Collections.Generic;

/// <summary>
/// One role of the arena rank list and its heroes.
/// @version Sender:Server Receiver:Client
/// </summary>
public class SpanGymRankRoleRe : MessageBody
{
	/**  角色uid  */
	private string uid;
	/**  角色名  */
	private string roleName;
	/**  头像英雄编号  */
	private string rolePic;
	/**  积分  */
	private int gymScore;
	/**  胜利次数  */
	private int winNum;
	/**  总挑战次数  */
	private int allChallengeNum;
	/**  英雄数量  */
	private int gymHeroInfoListSize;
	/**  英雄列表  */
	private List<object> gymHeroInfoList;

	/// <summary>
	/// Element of SpanGymRankResp.rankRoleList. rolePic holds a hero number as text.
	/// </summary>
	public SpanGymRankRoleRe ()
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
				ps.addString ("uid", "flashCode", 0);
				ps.addString ("roleName", "flashCode", 0);
				ps.addString ("rolePic", "flashCode", 0);
				ps.add ("gymScore", 0);
				ps.add ("winNum", 0);
				ps.add ("allChallengeNum", 0);
				ps.add ("gymHeroInfoListSize", 0);
				ps.addObjectArray ("gymHeroInfoList", "GymHeroInfoRe", "gymHeroInfoListSize");
	}


	
	public string getUid ()
	{
		return uid;
	}
	
	public void setUid (string uid)
	{
		this.uid = uid;
	}
	
	public string getRoleName ()
	{
		return roleName;
	}
	
	public void setRoleName (string roleName)
	{
		this.roleName = roleName;
	}
	
	public string getRolePic ()
	{
		return rolePic;
	}
	
	public void setRolePic (string rolePic)
	{
		this.rolePic = rolePic;
	}
	
	public int getGymScore ()
	{
		return gymScore;
	}
	
	public void setGymScore (int gymScore)
	{
		this.gymScore = gymScore;
	}
	
	public int getWinNum ()
	{
		return winNum;
	}
	
	public void setWinNum (int winNum)
	{
		this.winNum = winNum;
	}
	
	public int getAllChallengeNum ()
	{
		return allChallengeNum;
	}
	
	public void setAllChallengeNum (int allChallengeNum)
	{
		this.allChallengeNum = allChallengeNum;
	}
	
	public int getGymHeroInfoListSize ()
	{
		return gymHeroInfoListSize;
	}
	
	public void setGymHeroInfoListSize (int gymHeroInfoListSize)
	{
		this.gymHeroInfoListSize = gymHeroInfoListSize;
	}
	
	/// <summary>
	/// Null until a list is assigned; elements are GymHeroInfoRe.
	/// </summary>
	public List<object> getGymHeroInfoList ()
	{
		return gymHeroInfoList;
	}
	
	public void setGymHeroInfoList (List<object> list)
	{
		this.gymHeroInfoList = list;
	}



	
}
