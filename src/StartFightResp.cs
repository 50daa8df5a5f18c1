/*
 * A response body that opens a fight. It holds a result code, the fight type, a string fightId and
 * a list of EnemyInfoRe entries with its int count. Server, side role and robot details follow,
 * ending with rolePic. setSequnce declares all twelve fields in declaration order, registering the
 * enemy list's count just before the list and naming it in addObjectArray.
 */
using System.Collections.Generic;

public class StartFightResp : MessageBody
{
	private int result;
	private int fightType;
	/// <summary>
	/// The request bodies MonDeadReq, OperateFightReq, RoleDamageReq and ActivityNumReq each
	/// declare a string field under this same name.
	/// </summary>
	private string fightId;
	private int enemyInfoListCount;
	private List<object> enemyInfoList;
	private int serverId;
	private string sideRoleName;
	/// <summary>
	/// stage, flowNo, isRobot and robotNo are bytes holding 0 to 255 each; isRobot is a byte rather
	/// than a bool.
	/// </summary>
	private byte stage;
	private byte flowNo;
	private byte isRobot;
	private byte robotNo;
	private string rolePic;
	public StartFightResp()
	{
	}

	public override void setSequnce(ProtocolSequence ps)
	{
		ps.add("result", 0);
		ps.add("fightType", 0);
		ps.addString("fightId", "flashCode", 0);
		ps.add("enemyInfoListCount", 0);
		ps.addObjectArray("enemyInfoList", "EnemyInfoRe", "enemyInfoListCount");
		ps.add("serverId", 0);
		ps.addString("sideRoleName", "flashCode", 0);
		ps.add("stage", 0);
		ps.add("flowNo", 0);
		ps.add("isRobot", 0);
		ps.add("robotNo", 0);
		// rolePic is the third string field and is registered last.
		ps.addString("rolePic", "flashCode", 0);
	}
	public int getResult()
	{
		return this.result;
	}

	public void setResult(int result)
	{
		this.result = result;
	}
	public int getFightType()
	{
		return this.fightType;
	}

	public void setFightType(int fightType)
	{
		this.fightType = fightType;
	}
	public string getFightId()
	{
		return this.fightId;
	}

	public void setFightId(string fightId)
	{
		this.fightId = fightId;
	}
	public int getEnemyInfoListCount()
	{
		return this.enemyInfoListCount;
	}

	public void setEnemyInfoListCount(int enemyInfoListCount)
	{
		this.enemyInfoListCount = enemyInfoListCount;
	}
	public List<object> getEnemyInfoList()
	{
		return this.enemyInfoList;
	}

	public void setEnemyInfoList(List<object> list)
	{
		// Assigns the caller's list as it is; enemyInfoListCount is changed only through
		// setEnemyInfoListCount.
		this.enemyInfoList = list;
	}
	public int getServerId()
	{
		return this.serverId;
	}

	public void setServerId(int serverId)
	{
		this.serverId = serverId;
	}
	public string getSideRoleName()
	{
		return this.sideRoleName;
	}

	public void setSideRoleName(string sideRoleName)
	{
		this.sideRoleName = sideRoleName;
	}
	public byte getStage()
	{
		return this.stage;
	}

	public void setStage(byte stage)
	{
		this.stage = stage;
	}
	public byte getFlowNo()
	{
		return this.flowNo;
	}

	public void setFlowNo(byte flowNo)
	{
		this.flowNo = flowNo;
	}
	public byte getIsRobot()
	{
		return this.isRobot;
	}

	public void setIsRobot(byte isRobot)
	{
		this.isRobot = isRobot;
	}
	public byte getRobotNo()
	{
		return this.robotNo;
	}

	public void setRobotNo(byte robotNo)
	{
		this.robotNo = robotNo;
	}
	public string getRolePic()
	{
		return this.rolePic;
	}

	public void setRolePic(string rolePic)
	{
		this.rolePic = rolePic;
	}
}
