using UnityEngine;

/// <summary>
/// The intro animation of the Login screen: each time it is enabled, every tween under it plays
/// again from its start.
/// </summary>
public class LoginAnimationController : MonoBehaviour
{
    void OnEnable()
    {
        foreach (UITweener tween in GetComponentsInChildren<UITweener>(true))
        {
            tween.Play(true);
            tween.Reset();
        }
    }
}
