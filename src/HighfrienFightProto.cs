/// <summary>
/// These MessageBody classes each keep private fields behind get/set pairs and override setSequnce
/// to register every field by its exact name. Ints and bytes go through add with a cast zero, longs
/// through add with (long)0, and strings through addString with the same two extra arguments every
/// time. Classes ending in Re are named, as strings, for the elements of other classes' lists:
/// ActivityInviteInfoRe in QueryInviteInfoResp, FamilyRolesInfoRe in FamilyRolesInfoResp,
/// FightHelpInfoRe in FightHelpInfoResp, RoleForFriendInfoRe in QueryFriendInfoResp and
/// RoleForFriendReqInfoRe in FriendRequestQueryResp. Every one of those lists has an int count
/// field registered on the line just before it.
/// </summary>
public class ActivityInviteInfoRe : MessageBody {
	private int inviteNum;
	private int activityInviteNum;
	private int activityLevel;
	private byte isAward;
	private byte canAward;
	private int heroNo;
	private int heroSkillNo;
	
	public ActivityInviteInfoRe():base() 
	{
	}
	
	/// <summary>
	/// isAward and canAward are registered as single bytes, while the fields around them are ints.
	/// The cast on each zero selects the add overload, so changing a field's type means changing
	/// its cast here as well.
	/// </summary>
	public override void setSequnce(ProtocolSequence ps) {
		ps.add("inviteNum",(int)0);
		ps.add("activityInviteNum",(int)0);
		ps.add("activityLevel",(int)0);
		ps.add("isAward",(byte)0);
		ps.add("canAward",(byte)0);
		ps.add("heroNo",(int)0);
		ps.add("heroSkillNo",(int)0);
	}
	
	public int getInviteNum() {
		return inviteNum;
	}
	
	public void setInviteNum(int inviteNum) {
		this.inviteNum = inviteNum;
	}
	
	public int getActivityInviteNum() {
		return activityInviteNum;
	}
	
	public void setActivityInviteNum(int activityInviteNum) {
		this.activityInviteNum = activityInviteNum;
	}
	
	public int getActivityLevel() {
		return activityLevel;
	}
	
	public void setActivityLevel(int activityLevel) {
		this.activityLevel = activityLevel;
	}
	
	public byte getIsAward() {
		return isAward;
	}
	
	public void setIsAward(byte isAward) {
		this.isAward = isAward;
	}
	
	public byte getCanAward() {
		return canAward;
	}
	
	public void setCanAward(byte canAward) {
		this.canAward = canAward;
	}
	
	public int getHeroNo() {
		return heroNo;
	}
	
	public void setHeroNo(int heroNo) {
		this.heroNo = heroNo;
	}
	
	public int getHeroSkillNo() {
		return heroSkillNo;
	}
	
	public void setHeroSkillNo(int heroSkillNo) {
		this.heroSkillNo = heroSkillNo;
	}
}

public class AddInviteInfoReq : MessageBody {
	private string familyCode;
	
	public AddInviteInfoReq():base() 
	{
	}
	
	public override void setSequnce(ProtocolSequence ps) {
		// familyCode is the only field. It stays null until setFamilyCode is called, because the
		// constructor sets nothing and string fields default to null.
		ps.addString("familyCode","flashCode",0);
	}
	
	public string getFamilyCode() {
		return familyCode;
	}
	
	public void setFamilyCode(string familyCode) {
		this.familyCode = familyCode;
	}
}

public class AddInviteInfoResp : MessageBody {
	private int result;
	
	public AddInviteInfoResp():base() 
	{
	}
	
	public override void setSequnce(ProtocolSequence ps) {
		// Like the other result-only classes in this file, the whole body is one int registered
		// under the name result.
		ps.add("result",(int)0);
	}
	
	public int getResult() {
		return result;
	}
	
	public void setResult(int result) {
		this.result = result;
	}
}

public class DelFriendInfoReq : MessageBody {
	private string roleIds;
	
	public DelFriendInfoReq():base() 
	{
	}
	
	public override void setSequnce(ProtocolSequence ps) {
		// roleIds is held as one string, not a list. Any joining of several ids is up to whatever
		// calls setRoleIds, and this class neither splits nor checks the value.
		ps.addString("roleIds","flashCode",0);
	}
	
	public string getRoleIds() {
		return roleIds;
	}
	
	public void setRoleIds(string roleIds) {
		this.roleIds = roleIds;
	}
}

public class DelFriendInfoResp : MessageBody {
	private int result;
	
	public DelFriendInfoResp():base() 
	{
	}
	
	public override void setSequnce(ProtocolSequence ps) {
		ps.add("result",(int)0);
	}
	
	public int getResult() {
		return result;
	}
	
	public void setResult(int result) {
		this.result = result;
	}
}

public class FamilyRolesInfoRe : MessageBody {
	private int roleId;
	private string roleName;
	private int roleLevel;
	
	public FamilyRolesInfoRe():base() 
	{
	}
	
	/// <summary>
	/// The registration order follows the declaration order, with roleName as a string between the
	/// two ints. As in every class here, nothing checks that the two orders agree.
	/// </summary>
	public override void setSequnce(ProtocolSequence ps) {
		ps.add("roleId",(int)0);
		ps.addString("roleName","flashCode",0);
		ps.add("roleLevel",(int)0);
	}
	
	public int getRoleId() {
		return roleId;
	}
	
	public void setRoleId(int roleId) {
		this.roleId = roleId;
	}
	
	public string getRoleName() {
		return roleName;
	}
	
	public void setRoleName(string roleName) {
		this.roleName = roleName;
	}
	
	public int getRoleLevel() {
		return roleLevel;
	}
	
	public void setRoleLevel(int roleLevel) {
		this.roleLevel = roleLevel;
	}
}

public class FamilyRolesInfoResp : MessageBody {
	private int result;
	private int familyRolesInfoCount;
	private System.Collections.Generic.List<object> familyRolesInfo;
	
	public FamilyRolesInfoResp():base() 
	{
	}
	
	public override void setSequnce(ProtocolSequence ps) {
		ps.add("result",(int)0);
		ps.add("familyRolesInfoCount",(int)0);
		// familyRolesInfo names FamilyRolesInfoRe as its element type and familyRolesInfoCount,
		// registered on the previous line, as its count. setFamilyRolesInfo does not touch the
		// count. For a three-entry list, the count keeps its old value until
		// setFamilyRolesInfoCount(3) is called.
		ps.addObjectArray("familyRolesInfo","FamilyRolesInfoRe","familyRolesInfoCount");
	}
	
	public int getResult() {
		return result;
	}
	
	public void setResult(int result) {
		this.result = result;
	}
	
	public int getFamilyRolesInfoCount() {
		return familyRolesInfoCount;
	}
	
	public void setFamilyRolesInfoCount(int familyRolesInfoCount) {
		this.familyRolesInfoCount = familyRolesInfoCount;
	}
	
	public System.Collections.Generic.List<object> getFamilyRolesInfo() {
		return familyRolesInfo;
	}
	
	/// <summary>
	/// The list is stored by reference, not copied. Later changes made through the caller's
	/// variable show up in getFamilyRolesInfo.
	/// </summary>
	public void setFamilyRolesInfo(System.Collections.Generic.List<object> list) {
		this.familyRolesInfo = list;
	}
}

/// <summary>
/// FightEndInfoResp is flat, with no list: a result followed by the details of a single role and
/// the fp values.
/// </summary>
public class FightEndInfoResp : MessageBody {
	private int result;
	private int roleId;
	private string roleName;
	private int heroNO;
	private int roleLevel;
	private int rank;
	private byte friend;
	private byte fp;
	private int myFp;
	
	public FightEndInfoResp():base() 
	{
	}
	
	public override void setSequnce(ProtocolSequence ps) {
		ps.add("result",(int)0);
		ps.add("roleId",(int)0);
		ps.addString("roleName","flashCode",0);
		ps.add("heroNO",(int)0);
		ps.add("roleLevel",(int)0);
		ps.add("rank",(int)0);
		ps.add("friend",(byte)0);
		// fp is a byte while myFp is an int. The two are registered with different casts and hold
		// different ranges: 0 to 255 for fp against the full int range for myFp.
		ps.add("fp",(byte)0);
		ps.add("myFp",(int)0);
	}
	
	public int getResult() {
		return result;
	}
	
	public void setResult(int result) {
		this.result = result;
	}
	
	public int getRoleId() {
		return roleId;
	}
	
	public void setRoleId(int roleId) {
		this.roleId = roleId;
	}
	
	public string getRoleName() {
		return roleName;
	}
	
	public void setRoleName(string roleName) {
		this.roleName = roleName;
	}
	
	public int getHeroNO() {
		return heroNO;
	}
	
	public void setHeroNO(int heroNO) {
		this.heroNO = heroNO;
	}
	
	public int getRoleLevel() {
		return roleLevel;
	}
	
	public void setRoleLevel(int roleLevel) {
		this.roleLevel = roleLevel;
	}
	
	public int getRank() {
		return rank;
	}
	
	public void setRank(int rank) {
		this.rank = rank;
	}
	
	public byte getFriend() {
		return friend;
	}
	
	public void setFriend(byte friend) {
		this.friend = friend;
	}
	
	public byte getFp() {
		return fp;
	}
	
	public void setFp(byte fp) {
		this.fp = fp;
	}
	
	public int getMyFp() {
		return myFp;
	}
	
	public void setMyFp(int myFp) {
		this.myFp = myFp;
	}
}

/// <summary>
/// FightHelpInfoRe has no result field of its own. It is the element type named by
/// FightHelpInfoResp's roleInfo list.
/// </summary>
public class FightHelpInfoRe : MessageBody {
	private int roleId;
	private string roleName;
	private int heroNo;
	private int heroLevel;
	private int heroSkillNo;
	private byte friend;
	private byte fp;
	private int hp;
	
	public FightHelpInfoRe():base() 
	{
	}
	
	/// <summary>
	/// Eight fields are registered, with roleName as the only string and friend and fp as the only
	/// bytes.
	/// </summary>
	public override void setSequnce(ProtocolSequence ps) {
		ps.add("roleId",(int)0);
		ps.addString("roleName","flashCode",0);
		ps.add("heroNo",(int)0);
		ps.add("heroLevel",(int)0);
		ps.add("heroSkillNo",(int)0);
		ps.add("friend",(byte)0);
		ps.add("fp",(byte)0);
		ps.add("hp",(int)0);
	}
	
	public int getRoleId() {
		return roleId;
	}
	
	public void setRoleId(int roleId) {
		this.roleId = roleId;
	}
	
	public string getRoleName() {
		return roleName;
	}
	
	public void setRoleName(string roleName) {
		this.roleName = roleName;
	}
	
	public int getHeroNo() {
		return heroNo;
	}
	
	public void setHeroNo(int heroNo) {
		this.heroNo = heroNo;
	}
	
	public int getHeroLevel() {
		return heroLevel;
	}
	
	public void setHeroLevel(int heroLevel) {
		this.heroLevel = heroLevel;
	}
	
	public int getHeroSkillNo() {
		return heroSkillNo;
	}
	
	public void setHeroSkillNo(int heroSkillNo) {
		this.heroSkillNo = heroSkillNo;
	}
	
	public byte getFriend() {
		return friend;
	}
	
	public void setFriend(byte friend) {
		this.friend = friend;
	}
	
	public byte getFp() {
		return fp;
	}
	
	public void setFp(byte fp) {
		this.fp = fp;
	}
	
	public int getHp() {
		return hp;
	}
	
	public void setHp(int hp) {
		this.hp = hp;
	}
}

public class FightHelpInfoResp : MessageBody {
	private int result;
	private int roleInfoCount;
	private System.Collections.Generic.List<object> roleInfo;
	
	public FightHelpInfoResp():base() 
	{
	}
	
	public override void setSequnce(ProtocolSequence ps) {
		ps.add("result",(int)0);
		ps.add("roleInfoCount",(int)0);
		// roleInfoCount is an int, so unlike SkillReq's byte count it is not capped at 255. The
		// entries of the list are typed as object, and the class does not check what they are.
		ps.addObjectArray("roleInfo","FightHelpInfoRe","roleInfoCount");
	}
	
	public int getResult() {
		return result;
	}
	
	public void setResult(int result) {
		this.result = result;
	}
	
	public int getRoleInfoCount() {
		return roleInfoCount;
	}
	
	public void setRoleInfoCount(int roleInfoCount) {
		this.roleInfoCount = roleInfoCount;
	}
	
	/// <summary>
	/// Returns the same list object that setRoleInfo stored, or null if none was stored, since the
	/// field starts as null.
	/// </summary>
	public System.Collections.Generic.List<object> getRoleInfo() {
		return roleInfo;
	}
	
	public void setRoleInfo(System.Collections.Generic.List<object> list) {
		this.roleInfo = list;
	}
}

public class FriendActivityAwardReq : MessageBody {
	private int value;
	
	public FriendActivityAwardReq():base() 
	{
	}
	
	public override void setSequnce(ProtocolSequence ps) {
		// A single int named value. FriendActivityAwardResp below registers a field of the same
		// name after its result.
		ps.add("value",(int)0);
	}
	
	public int getValue() {
		return value;
	}
	
	public void setValue(int value) {
		this.value = value;
	}
}

public class FriendActivityAwardResp : MessageBody {
	private int result;
	private int value;
	
	public FriendActivityAwardResp():base() 
	{
	}
	
	public override void setSequnce(ProtocolSequence ps) {
		ps.add("result",(int)0);
		ps.add("value",(int)0);
	}
	
	public int getResult() {
		return result;
	}
	
	public void setResult(int result) {
		this.result = result;
	}
	
	public int getValue() {
		return value;
	}
	
	public void setValue(int value) {
		this.value = value;
	}
}

public class FriendPowerReq : MessageBody {
	private int friendRoleId;
	private byte manageType;
	
	public FriendPowerReq():base() 
	{
	}
	
	public override void setSequnce(ProtocolSequence ps) {
		ps.add("friendRoleId",(int)0);
		// manageType is a byte, so only 0 to 255 can be stored. FriendPowerResp registers a field
		// with the same name and type after its result, then force as an int.
		ps.add("manageType",(byte)0);
	}
	
	public int getFriendRoleId() {
		return friendRoleId;
	}
	
	public void setFriendRoleId(int friendRoleId) {
		this.friendRoleId = friendRoleId;
	}
	
	public byte getManageType() {
		return manageType;
	}
	
	public void setManageType(byte manageType) {
		this.manageType = manageType;
	}
}

public class FriendPowerResp : MessageBody {
	private int result;
	private byte manageType;
	private int force;
	
	public FriendPowerResp():base() 
	{
	}
	
	public override void setSequnce(ProtocolSequence ps) {
		ps.add("result",(int)0);
		ps.add("manageType",(byte)0);
		ps.add("force",(int)0);
	}
	
	public int getResult() {
		return result;
	}
	
	public void setResult(int result) {
		this.result = result;
	}
	
	public byte getManageType() {
		return manageType;
	}
	
	public void setManageType(byte manageType) {
		this.manageType = manageType;
	}
	
	public int getForce() {
		return force;
	}
	
	public void setForce(int force) {
		this.force = force;
	}
}

public class FriendRequestAddReq : MessageBody {
	private int roleId;
	
	public FriendRequestAddReq():base() 
	{
	}
	
	public override void setSequnce(ProtocolSequence ps) {
		ps.add("roleId",(int)0);
	}
	
	public int getRoleId() {
		return roleId;
	}
	
	public void setRoleId(int roleId) {
		this.roleId = roleId;
	}
}

public class FriendRequestAddResp : MessageBody {
	private int result;
	
	public FriendRequestAddResp():base() 
	{
	}
	
	public override void setSequnce(ProtocolSequence ps) {
		ps.add("result",(int)0);
	}
	
	public int getResult() {
		return result;
	}
	
	public void setResult(int result) {
		this.result = result;
	}
}

public class FriendRequestQueryResp : MessageBody {
	private int result;
	private int roleInfoCount;
	private System.Collections.Generic.List<object> roleInfo;
	
	public FriendRequestQueryResp():base() 
	{
	}
	
	public override void setSequnce(ProtocolSequence ps) {
		ps.add("result",(int)0);
		ps.add("roleInfoCount",(int)0);
		// The entries are named as RoleForFriendReqInfoRe, the eight-field class declared later in
		// this file. Its count, roleInfoCount, is registered first.
		ps.addObjectArray("roleInfo","RoleForFriendReqInfoRe","roleInfoCount");
	}
	
	public int getResult() {
		return result;
	}
	
	public void setResult(int result) {
		this.result = result;
	}
	
	public int getRoleInfoCount() {
		return roleInfoCount;
	}
	
	public void setRoleInfoCount(int roleInfoCount) {
		this.roleInfoCount = roleInfoCount;
	}
	
	/// <summary>
	/// As in FightHelpInfoResp, the list is returned exactly as stored and is null before
	/// setRoleInfo is called.
	/// </summary>
	public System.Collections.Generic.List<object> getRoleInfo() {
		return roleInfo;
	}
	
	public void setRoleInfo(System.Collections.Generic.List<object> list) {
		this.roleInfo = list;
	}
}

public class FriendRequestSolveReq : MessageBody {
	private string roleIds;
	private byte solveType;
	
	public FriendRequestSolveReq():base() 
	{
	}
	
	public override void setSequnce(ProtocolSequence ps) {
		// roleIds again arrives as one unsplit string, followed by a solveType byte.
		// FriendRequestSolveResp also registers a solveType byte, after its result.
		ps.addString("roleIds","flashCode",0);
		ps.add("solveType",(byte)0);
	}
	
	public string getRoleIds() {
		return roleIds;
	}
	
	public void setRoleIds(string roleIds) {
		this.roleIds = roleIds;
	}
	
	public byte getSolveType() {
		return solveType;
	}
	
	public void setSolveType(byte solveType) {
		this.solveType = solveType;
	}
}

public class FriendRequestSolveResp : MessageBody {
	private int result;
	private byte solveType;
	
	public FriendRequestSolveResp():base() 
	{
	}
	
	public override void setSequnce(ProtocolSequence ps) {
		ps.add("result",(int)0);
		ps.add("solveType",(byte)0);
	}
	
	public int getResult() {
		return result;
	}
	
	public void setResult(int result) {
		this.result = result;
	}
	
	public byte getSolveType() {
		return solveType;
	}
	
	public void setSolveType(byte solveType) {
		this.solveType = solveType;
	}
}

public class FriendSupportReq : MessageBody {
	private string fightId;
	private int fightHelpRoleId;
	
	public FriendSupportReq():base() 
	{
	}
	
	public override void setSequnce(ProtocolSequence ps) {
		// fightId is a string here, as it is in SkillReq and FriendSupportResp, while
		// fightHelpRoleId is an int.
		ps.addString("fightId","flashCode",0);
		ps.add("fightHelpRoleId",(int)0);
	}
	
	public string getFightId() {
		return fightId;
	}
	
	public void setFightId(string fightId) {
		this.fightId = fightId;
	}
	
	public int getFightHelpRoleId() {
		return fightHelpRoleId;
	}
	
	public void setFightHelpRoleId(int fightHelpRoleId) {
		this.fightHelpRoleId = fightHelpRoleId;
	}
}

public class FriendSupportResp : MessageBody {
	private int result;
	private string fightId;
	private long helpHeroId;
	private int helpHeroNo;
	private int helpHeroLevel;
	private int helpHeroSkillNo;
	private int totalHp;
	
	public FriendSupportResp():base() 
	{
	}
	
	public override void setSequnce(ProtocolSequence ps) {
		ps.add("result",(int)0);
		ps.addString("fightId","flashCode",0);
		// helpHeroId is the only long in this class, registered with (long)0 so that the long
		// overload is picked to match the field's type.
		ps.add("helpHeroId",(long)0);
		ps.add("helpHeroNo",(int)0);
		ps.add("helpHeroLevel",(int)0);
		ps.add("helpHeroSkillNo",(int)0);
		ps.add("totalHp",(int)0);
	}
	
	public int getResult() {
		return result;
	}
	
	public void setResult(int result) {
		this.result = result;
	}
	
	public string getFightId() {
		return fightId;
	}
	
	public void setFightId(string fightId) {
		this.fightId = fightId;
	}
	
	public long getHelpHeroId() {
		return helpHeroId;
	}
	
	public void setHelpHeroId(long helpHeroId) {
		this.helpHeroId = helpHeroId;
	}
	
	public int getHelpHeroNo() {
		return helpHeroNo;
	}
	
	public void setHelpHeroNo(int helpHeroNo) {
		this.helpHeroNo = helpHeroNo;
	}
	
	public int getHelpHeroLevel() {
		return helpHeroLevel;
	}
	
	public void setHelpHeroLevel(int helpHeroLevel) {
		this.helpHeroLevel = helpHeroLevel;
	}
	
	public int getHelpHeroSkillNo() {
		return helpHeroSkillNo;
	}
	
	public void setHelpHeroSkillNo(int helpHeroSkillNo) {
		this.helpHeroSkillNo = helpHeroSkillNo;
	}
	
	public int getTotalHp() {
		return totalHp;
	}
	
	public void setTotalHp(int totalHp) {
		this.totalHp = totalHp;
	}
}

public class QueryFriendInfoReq : MessageBody {
	private int startIndex;
	private int size;
	
	public QueryFriendInfoReq():base() 
	{
	}
	
	public override void setSequnce(ProtocolSequence ps) {
		// startIndex and size are plain ints with no checks, so negative or zero values pass
		// through the setters unchanged.
		ps.add("startIndex",(int)0);
		ps.add("size",(int)0);
	}
	
	public int getStartIndex() {
		return startIndex;
	}
	
	public void setStartIndex(int startIndex) {
		this.startIndex = startIndex;
	}
	
	public int getSize() {
		return size;
	}
	
	public void setSize(int size) {
		this.size = size;
	}
}

public class QueryFriendInfoResp : MessageBody {
	private int result;
	private int roleInfoCount;
	private System.Collections.Generic.List<object> roleInfo;
	private int friendCount;
	private int friendMax;
	private string sign;
	
	public QueryFriendInfoResp():base() 
	{
	}
	
	public override void setSequnce(ProtocolSequence ps) {
		ps.add("result",(int)0);
		ps.add("roleInfoCount",(int)0);
		// The list sits in the middle of this class: result and roleInfoCount come before it, and
		// friendCount, friendMax and sign come after. roleInfoCount is the count the array names.
		// friendCount is a separate field registered after the list, and nothing here ties the two
		// together.
		ps.addObjectArray("roleInfo","RoleForFriendInfoRe","roleInfoCount");
		ps.add("friendCount",(int)0);
		ps.add("friendMax",(int)0);
		ps.addString("sign","flashCode",0);
	}
	
	public int getResult() {
		return result;
	}
	
	public void setResult(int result) {
		this.result = result;
	}
	
	public int getRoleInfoCount() {
		return roleInfoCount;
	}
	
	public void setRoleInfoCount(int roleInfoCount) {
		this.roleInfoCount = roleInfoCount;
	}
	
	/// <summary>
	/// Returns the stored list itself, or null before setRoleInfo is called.
	/// </summary>
	public System.Collections.Generic.List<object> getRoleInfo() {
		return roleInfo;
	}
	
	public void setRoleInfo(System.Collections.Generic.List<object> list) {
		this.roleInfo = list;
	}
	
	public int getFriendCount() {
		return friendCount;
	}
	
	public void setFriendCount(int friendCount) {
		this.friendCount = friendCount;
	}
	
	public int getFriendMax() {
		return friendMax;
	}
	
	public void setFriendMax(int friendMax) {
		this.friendMax = friendMax;
	}
	
	public string getSign() {
		return sign;
	}
	
	public void setSign(string sign) {
		this.sign = sign;
	}
}

public class QueryInviteInfoResp : MessageBody {
	private int result;
	private string familyCode;
	/// <summary>
	/// canBeInvite is a byte holding 0 to 255. The class gives no meaning to particular values.
	/// </summary>
	private byte canBeInvite;
	private int awardInfoCount;
	private System.Collections.Generic.List<object> awardInfo;
	
	public QueryInviteInfoResp():base() 
	{
	}
	
	public override void setSequnce(ProtocolSequence ps) {
		ps.add("result",(int)0);
		ps.addString("familyCode","flashCode",0);
		ps.add("canBeInvite",(byte)0);
		ps.add("awardInfoCount",(int)0);
		// familyCode and canBeInvite come before awardInfoCount and the awardInfo list. The list's
		// entries are named as ActivityInviteInfoRe, the seven-field class at the top of this
		// file.
		ps.addObjectArray("awardInfo","ActivityInviteInfoRe","awardInfoCount");
	}
	
	public int getResult() {
		return result;
	}
	
	public void setResult(int result) {
		this.result = result;
	}
	
	public string getFamilyCode() {
		return familyCode;
	}
	
	public void setFamilyCode(string familyCode) {
		this.familyCode = familyCode;
	}
	
	public byte getCanBeInvite() {
		return canBeInvite;
	}
	
	public void setCanBeInvite(byte canBeInvite) {
		this.canBeInvite = canBeInvite;
	}
	
	public int getAwardInfoCount() {
		return awardInfoCount;
	}
	
	public void setAwardInfoCount(int awardInfoCount) {
		this.awardInfoCount = awardInfoCount;
	}
	
	/// <summary>
	/// Returns the list as stored. It is null until setAwardInfo is called, and setting it does not
	/// change awardInfoCount.
	/// </summary>
	public System.Collections.Generic.List<object> getAwardInfo() {
		return awardInfo;
	}
	
	public void setAwardInfo(System.Collections.Generic.List<object> list) {
		this.awardInfo = list;
	}
}

public class RoleForFriendInfoRe : MessageBody {
	private int roleId;
	private string roleName;
	private int heroNo;
	private int loginStatus;
	private int roleLevel;
	private long logoutTime;
	private string sign;
	private byte sendPower;
	private byte receivePower;
	
	public RoleForFriendInfoRe():base() 
	{
	}
	
	public override void setSequnce(ProtocolSequence ps) {
		ps.add("roleId",(int)0);
		ps.addString("roleName","flashCode",0);
		ps.add("heroNo",(int)0);
		ps.add("loginStatus",(int)0);
		ps.add("roleLevel",(int)0);
		// logoutTime is registered with (long)0 and is the only long in this class. Besides the
		// ints, the fields are two strings, roleName and sign, and two trailing bytes, sendPower
		// and receivePower.
		ps.add("logoutTime",(long)0);
		ps.addString("sign","flashCode",0);
		ps.add("sendPower",(byte)0);
		ps.add("receivePower",(byte)0);
	}
	
	public int getRoleId() {
		return roleId;
	}
	
	public void setRoleId(int roleId) {
		this.roleId = roleId;
	}
	
	public string getRoleName() {
		return roleName;
	}
	
	public void setRoleName(string roleName) {
		this.roleName = roleName;
	}
	
	public int getHeroNo() {
		return heroNo;
	}
	
	public void setHeroNo(int heroNo) {
		this.heroNo = heroNo;
	}
	
	public int getLoginStatus() {
		return loginStatus;
	}
	
	public void setLoginStatus(int loginStatus) {
		this.loginStatus = loginStatus;
	}
	
	public int getRoleLevel() {
		return roleLevel;
	}
	
	public void setRoleLevel(int roleLevel) {
		this.roleLevel = roleLevel;
	}
	
	public long getLogoutTime() {
		return logoutTime;
	}
	
	public void setLogoutTime(long logoutTime) {
		this.logoutTime = logoutTime;
	}
	
	public string getSign() {
		return sign;
	}
	
	public void setSign(string sign) {
		this.sign = sign;
	}
	
	public byte getSendPower() {
		return sendPower;
	}
	
	public void setSendPower(byte sendPower) {
		this.sendPower = sendPower;
	}
	
	public byte getReceivePower() {
		return receivePower;
	}
	
	public void setReceivePower(byte receivePower) {
		this.receivePower = receivePower;
	}
}

public class RoleForFriendReqInfoRe : MessageBody {
	private int roleId;
	private byte sex;
	private string roleName;
	private int heroNo;
	private int loginStatus;
	private int roleLevel;
	private int rank;
	private string sign;
	
	public RoleForFriendReqInfoRe():base() 
	{
	}
	
	/// <summary>
	/// Compared with RoleForFriendInfoRe, this class adds sex as a byte right after roleId and
	/// carries rank in place of logoutTime and the two power bytes.
	/// </summary>
	public override void setSequnce(ProtocolSequence ps) {
		ps.add("roleId",(int)0);
		ps.add("sex",(byte)0);
		ps.addString("roleName","flashCode",0);
		ps.add("heroNo",(int)0);
		ps.add("loginStatus",(int)0);
		ps.add("roleLevel",(int)0);
		ps.add("rank",(int)0);
		ps.addString("sign","flashCode",0);
	}
	
	public int getRoleId() {
		return roleId;
	}
	
	public void setRoleId(int roleId) {
		this.roleId = roleId;
	}
	
	public byte getSex() {
		return sex;
	}
	
	public void setSex(byte sex) {
		this.sex = sex;
	}
	
	public string getRoleName() {
		return roleName;
	}
	
	public void setRoleName(string roleName) {
		this.roleName = roleName;
	}
	
	public int getHeroNo() {
		return heroNo;
	}
	
	public void setHeroNo(int heroNo) {
		this.heroNo = heroNo;
	}
	
	public int getLoginStatus() {
		return loginStatus;
	}
	
	public void setLoginStatus(int loginStatus) {
		this.loginStatus = loginStatus;
	}
	
	public int getRoleLevel() {
		return roleLevel;
	}
	
	public void setRoleLevel(int roleLevel) {
		this.roleLevel = roleLevel;
	}
	
	public int getRank() {
		return rank;
	}
	
	public void setRank(int rank) {
		this.rank = rank;
	}
	
	public string getSign() {
		return sign;
	}
	
	public void setSign(string sign) {
		this.sign = sign;
	}
}

public class SignUpdateReq : MessageBody {
	private string newSign;
	
	public SignUpdateReq():base() 
	{
	}
	
	public override void setSequnce(ProtocolSequence ps) {
		// newSign is registered under its own name. SignUpdateResp instead registers a field named
		// sign after its result, and the two classes share no code.
		ps.addString("newSign","flashCode",0);
	}
	
	public string getNewSign() {
		return newSign;
	}
	
	public void setNewSign(string newSign) {
		this.newSign = newSign;
	}
}

public class SignUpdateResp : MessageBody {
	private int result;
	private string sign;
	
	public SignUpdateResp():base() 
	{
	}
	
	public override void setSequnce(ProtocolSequence ps) {
		ps.add("result",(int)0);
		ps.addString("sign","flashCode",0);
	}
	
	public int getResult() {
		return result;
	}
	
	public void setResult(int result) {
		this.result = result;
	}
	
	public string getSign() {
		return sign;
	}
	
	public void setSign(string sign) {
		this.sign = sign;
	}
}
