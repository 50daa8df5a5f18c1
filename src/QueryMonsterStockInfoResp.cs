using System.Collections.Generic;

/// <summary>
/// The monster stock: its limits and price of the next slot, then the monsters held.
/// @version Sender:Server Receiver:Client
/// </summary>
public class QueryMonsterStockInfoResp : MessageBody
{
	/**  结果  */
	private int result;
	/**  最大容量  */
	private int maxSize;
	/**  下次增加数量  */
	private int nextIncrement;
	/**  下次增加价格  */
	private int nextPrice;
	/**  消耗类型  */
	private int costType;
	/**  怪物数量  */
	private int monsterListSize;
	/**  怪物列表  */
	private List<object> monsterList;

	/// <summary>
	/// Reply to the monster query (0xA112) that MonsterInfoState forwards to DataServiceUpdate and
	/// MovieSceneDataService, which pass the four numbers and the list to ClientData.RefreshMonsterInfo.
	/// </summary>
	public QueryMonsterStockInfoResp ()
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
				ps.add ("maxSize", 0);
				ps.add ("nextIncrement", 0);
				ps.add ("nextPrice", 0);
				ps.add ("costType", 0);
				ps.add ("monsterListSize", 0);
				ps.addObjectArray ("monsterList", "MonsterStockInfoRe", "monsterListSize");
	}


	
	public int getResult ()
	{
		return result;
	}
	
	public void setResult (int result)
	{
		this.result = result;
	}
	
	public int getMaxSize ()
	{
		return maxSize;
	}
	
	public void setMaxSize (int maxSize)
	{
		this.maxSize = maxSize;
	}
	
	public int getNextIncrement ()
	{
		return nextIncrement;
	}
	
	public void setNextIncrement (int nextIncrement)
	{
		this.nextIncrement = nextIncrement;
	}
	
	public int getNextPrice ()
	{
		return nextPrice;
	}
	
	public void setNextPrice (int nextPrice)
	{
		this.nextPrice = nextPrice;
	}
	
	public int getCostType ()
	{
		return costType;
	}
	
	public void setCostType (int costType)
	{
		this.costType = costType;
	}
	
	public int getMonsterListSize ()
	{
		return monsterListSize;
	}
	
	public void setMonsterListSize (int monsterListSize)
	{
		this.monsterListSize = monsterListSize;
	}
	
	/// <summary>
	/// Null until a list is assigned; elements are MonsterStockInfoRe.
	/// </summary>
	public List<object> getMonsterList ()
	{
		return monsterList;
	}
	
	public void setMonsterList (List<object> list)
	{
		this.monsterList = list;
	}



	
}
