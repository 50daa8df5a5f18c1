/// <summary>
/// How hard Shake.PlayShake shakes the fight scene: small, medium or strong (each with its own
/// amplitude and count in Shake).
/// </summary>
public enum ShakeType
{
    ShakeMin,
    ShakeCenter,
    ShakeMax
}
