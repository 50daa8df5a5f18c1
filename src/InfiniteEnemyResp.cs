using System.Collections.Generic;

/// <summary>
/// Reply to the endless-fight wave request: the outcome, then the enemy waves.
/// </summary>
public class InfiniteEnemyResp : MessageBody
{
	/**  结果  */
	private int result;
	private int enemyInfoListCount;
	private List<object> enemyInfoList;

	public InfiniteEnemyResp ()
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
				ps.add ("enemyInfoListCount", 0);
				ps.addObjectArray ("enemyInfoList", "EnemyInfoRe", "enemyInfoListCount");
	}

	
	public int getResult ()
	{
		return result;
	}
	
	public void setResult (int result)
	{
		this.result = result;
	}
	
	public int getEnemyInfoListCount ()
	{
		return enemyInfoListCount;
	}
	
	public void setEnemyInfoListCount (int enemyInfoListCount)
	{
		this.enemyInfoListCount = enemyInfoListCount;
	}
	
	public List<object> getEnemyInfoList ()
	{
		return enemyInfoList;
	}
	
	public void setEnemyInfoList (List<object> list)
	{
		this.enemyInfoList = list;
	}
}
