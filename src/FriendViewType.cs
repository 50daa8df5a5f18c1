/*
 * Lists three panel kinds; FriendPanel has value zero, so it is the default.
 */
using UnityEngine;

public enum FriendViewType
{
    FriendPanel,
    RequesetPanel,
    InvitePanel,
}
