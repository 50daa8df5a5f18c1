using UnityEngine;

/// <summary>
/// The battle-support list that FriendSupportItem rows belong to (their mRootController).
/// </summary>
public class FriendSupportController : MonoBehaviour
{
}
