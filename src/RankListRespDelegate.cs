/*
 * Void delegate type whose handlers receive a RankListResp argument.
 */
using UnityEngine;

public delegate void RankListRespDelegate(RankListResp resp);
