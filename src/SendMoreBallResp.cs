/*
 * A response body with a result code and a list of FightBallRe entries. The list's int count is
 * registered just before the list and named as its count in addObjectArray.
 */
using System.Collections.Generic;

public class SendMoreBallResp : MessageBody
{
	private int result;
	/// <summary>
	/// The count's name, patchFightBallListReCount, differs from the list's name,
	/// patchFightBallReList, and the strings in setSequnce must keep both exact.
	/// </summary>
	private int patchFightBallListReCount;
	private List<object> patchFightBallReList;
	public SendMoreBallResp()
	{
	}

	public override void setSequnce(ProtocolSequence ps)
	{
		ps.add("result", 0);
		ps.add("patchFightBallListReCount", 0);
		ps.addObjectArray("patchFightBallReList", "FightBallRe", "patchFightBallListReCount");
	}
	public int getResult()
	{
		return this.result;
	}

	public void setResult(int result)
	{
		this.result = result;
	}
	public int getPatchFightBallListReCount()
	{
		return this.patchFightBallListReCount;
	}

	public void setPatchFightBallListReCount(int patchFightBallListReCount)
	{
		this.patchFightBallListReCount = patchFightBallListReCount;
	}
	public List<object> getPatchFightBallReList()
	{
		return this.patchFightBallReList;
	}

	public void setPatchFightBallReList(List<object> list)
	{
		this.patchFightBallReList = list;
	}
}
