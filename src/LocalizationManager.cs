using UnityEngine;

/// <summary>
/// Owns the localized text table and the sound table. The boot calls Init before XMLManager.Init,
/// because the Login screen needs both at once. This is the only loaded copy of the text table:
/// XMLManager.LocalizationXmlClass.LocalizationText stays empty and hands its GetLocText here.
/// Made on first use, on a persistent object "LocalizationManager" that also holds the sound table.
/// </summary>
public class LocalizationManager : MonoBehaviour
{
    private static LocalizationManager s_Instance = null;

    public LocalizationTextXmlVO LocalizationText = new LocalizationTextXmlVO();

    public AudioResConfig AUDIOCONFIG { get; private set; }

    public static LocalizationManager Instance
    {
        get
        {
            if (s_Instance == null)
            {
                GameObject go = new GameObject("LocalizationManager");
                DontDestroyOnLoad(go);
                s_Instance = go.AddComponent<LocalizationManager>();
                s_Instance.AUDIOCONFIG = go.AddComponent<AudioResConfig>();
            }
            return s_Instance;
        }
    }

    /// <summary>
    /// Reads the "Localization" and "AudioResConfig" config texts. The text table is parsed on
    /// its first lookup.
    /// </summary>
    public void Init()
    {
        LocalizationText.LANGUAGE = PlayerPrefsManager.Instance.GetLanguage();
        LocalizationText.Data = ResourcesManager.Instance.LoadConfigXML(LocalizationText.XmlName).text;
        AUDIOCONFIG.InitDict(this, ResourcesManager.Instance.LoadConfigXML("AudioResConfig").text);
    }

    /// <summary>
    /// A key is "MainNo-SubNo-Index" with each part a whole number, so "04-26-1" and "4-26-1" are
    /// the same text. A key with no text comes back as it is, like an unknown error code.
    /// </summary>
    public string GetLocText(string key)
    {
        string[] parts = key.Split('-');
        // Packed as LocalizationTextXmlVO packs its rows.
        int no = int.Parse(parts[0]) * 100 * 100000 + int.Parse(parts[1]) * 100000 + int.Parse(parts[2]);
        LocalizationText text;
        if (LocalizationText.LocalizationDict.TryGetValue(no, out text))
        {
            return text.Value;
        }
        return key;
    }

    /// <summary>
    /// The text of the key with {0}, {1}... filled from args.
    /// </summary>
    public string GetMixLocText(string key, params object[] args)
    {
        return string.Format(GetLocText(key), args);
    }
}
