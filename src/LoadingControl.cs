using UnityEngine;

/// <summary>
/// The loading screen over a fight preload. FightPreloadManager drops its reference once the
/// preload completes.
/// </summary>
public class LoadingControl : MonoBehaviour
{
}
