/*
 * Builds a prop sale request as a counted list of SalePropRe entries, with propListCount
 * registered ahead of the list it sizes. The count and the list have separate setters, so a list
 * of 3 entries also needs setPropListCount(3).
 */
using System.Collections.Generic;

/// <summary>
/// 
/// @version 道具出售 请求
/// 类创建于：2013-3-18 11:14:20
/// </summary>
public class SalePropReq : MessageBody
{

	/** 出售道具列表  */
	private int propListCount;
	private List<object> propList;

	public SalePropReq ()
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
				ps.add ("propListCount", 0);
				ps.addObjectArray ("propList", "SalePropRe", "propListCount");
	}
	
	public int getPropListCount ()
	{
		return propListCount;
	}
	
	public void setPropListCount (int propListCount)
	{
		this.propListCount = propListCount;
	}
	
	public List<object> getPropList ()
	{
		return propList;
	}
	
	public void setPropList (List<object> list)
	{
		this.propList = list;
	}



}
