/*
 * Void delegate type whose handlers receive a FriendRequestSolveResp argument.
 */
using UnityEngine;

public delegate void FriendSolveDelegate(FriendRequestSolveResp resp);
