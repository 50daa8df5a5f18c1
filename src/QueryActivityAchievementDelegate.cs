/*
 * Void delegate type whose handlers receive a QueryActivityAchievementInfoResp argument.
 */
using UnityEngine;

public delegate void QueryActivityAchievementDelegate(QueryActivityAchievementInfoResp resp);
