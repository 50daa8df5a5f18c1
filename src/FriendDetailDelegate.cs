/*
 * Void delegate type whose handlers receive a FamilyRolesInfoResp argument.
 */
using UnityEngine;

public delegate void FriendDetailDelegate(FamilyRolesInfoResp resp);
