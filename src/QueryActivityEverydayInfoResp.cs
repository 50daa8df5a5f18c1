using System.Collections.Generic;
using System;

/// <summary>
/// 
/// @version 查询每日活动响应
/// 类创建于：2013-1-4 10:16:49
/// </summary>
public class QueryActivityEverydayInfoResp : MessageBody
{
	/** 结果 */
	private int result;
	
	/** 每日活动信息列表 */
	private int awardInfoCount;
	private List<object> awardInfo;
	
	/// <summary>
	/// Everyday activity list reply. awardInfo here holds ActivityEverydayInfoRe entries.
	/// </summary>
	public QueryActivityEverydayInfoResp ()
	{
	}

	/**
	* 得到报文的协议序列，顺序不可改变
	*  支持的结构有：string,int,long,byte,short 和object,array(暂时只支持一维数组,先声明一个数量变量,再声明数组)
	*  定义实例：  int  a; string b; Object 前面一定要跟 objectName 
	*  objectName c; array :d声明： int dCount ,objectArray d   （只有array才有单独的数量声明，如果要使用协议自变量，需要定义在当前协议的前面，并且类型为 int 如：var）
	*  
	* 报文协议
	* 协议序列内字段名必须和属性保持一致
	* add方法的第二个参数，在client端是不生效的，服务端会读
	*  @return  协议序列 
	*/
	public override void setSequnce (ProtocolSequence ps)
	{
				ps.add ("result", 0);
				ps.add ("awardInfoCount", 0);
				// The login and time-limit replies reuse the names awardInfoCount and awardInfo
				// with other element classes, so check the class string, not the field name.
				ps.addObjectArray ("awardInfo", "ActivityEverydayInfoRe", "awardInfoCount");
	}

	public int getResult ()
	{
		return result;
	}
	
	public void setResult (int result)
	{
		this.result = result;
	}
	
	public int getAwardInfoCount ()
	{
		return awardInfoCount;
	}
	
	public void setAwardInfoCount (int awardInfoCount)
	{
		this.awardInfoCount = awardInfoCount;
	}
	
	/// <summary>
	/// Null until a list is assigned.
	/// </summary>
	public List<object> getAwardInfo ()
	{
		return awardInfo;
	}
	
	public void setAwardInfo (List<object> list)
	{
		this.awardInfo = list;
	}


	
}
