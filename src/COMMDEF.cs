/// <summary>
/// Shared resource folder and type names, plus two static flags that, unlike the constants, can be
/// changed at run time.
/// </summary>
public class COMMDEF
{
	public const string RESPATH_CONFIG_DATA = "Config";
    public const string RESPATH_SCENE = "Scene";

    public const string ASSET_DATA = "LoadAsset";
    public const string TEXT_TYPE = "TextAsset";
    public static bool IS_RES_MD5 = false;

	public static bool IS_ASSETBUNDLE_LOAD = true;
}
