/*
 * Answers a prop use with a result code and a counted propBoxList whose elements setSequnce
 * declares as ActivityCommonItemInfoRe, the same element class the activity info lists use.
 * propBoxListSize is its own field, kept apart from the list.
 */
using System.Collections.Generic;

/// <summary>
/// 
/// @version 使用弹出道具 响应
/// 类创建于：2013-8-1 11:17:27
/// </summary>
public class UsePropResp : MessageBody
{
	/** 结果(OperateResultConstant.NOT_USE 未使用 OperateResultConstant.SUCCESSFUL 成功OperateResultConstant.FAIL失败  */
	private int result;
	/** 弹出内容  */
	private int propBoxListSize;
	private List<object> propBoxList;

	public UsePropResp ()
	{
	}

	/**
	* 得到报文的协议序列，顺序不可改变
	* 协议序列内字段名必须和属性保持一致
	* add方法的第二个参数，在client端是不生效的，服务端会读
	*  @return  协议序列 
	*  报文协议
	*/
	public override void setSequnce (ProtocolSequence ps)
	{
				ps.add ("result", 0);
				ps.add ("propBoxListSize", 0);
				ps.addObjectArray ("propBoxList", "ActivityCommonItemInfoRe", "propBoxListSize");
	}
	
	public int getResult ()
	{
		return result;
	}
	
	public void setResult (int result)
	{
		this.result = result;
	}
	
	public int getPropBoxListSize ()
	{
		return propBoxListSize;
	}
	
	public void setPropBoxListSize (int propBoxListSize)
	{
		this.propBoxListSize = propBoxListSize;
	}
	
	public List<object> getPropBoxList ()
	{
		return propBoxList;
	}
	
	/// <summary>
	/// Stores the list reference only; propBoxListSize stays as it was.
	/// </summary>
	public void setPropBoxList (List<object> list)
	{
		this.propBoxList = list;
	}



}
