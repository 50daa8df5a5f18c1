/*
 * Void delegate type whose handlers receive a QueryFriendInfoResp argument.
 */
using UnityEngine;

public delegate void FriendListReqDelegate(QueryFriendInfoResp resp);
