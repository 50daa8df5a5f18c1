using UnityEngine;

/// <summary>
/// The settings kept on the device (PlayerPrefs): the current account and the saved account list
/// (slots 1..UserCount, each a user name and a password), the character choice, the account id,
/// sound and music volume, the language and the hero formations.
/// </summary>
public class PlayerPrefsManager
{
    private const string USER_NAME = "UserName";
    private const string PASSWORD = "Password";
    private const string USER_COUNT = "UserCount";
    private const string REMBER_PASSWORD = "RemberPassword";
    private const string REMBER_USER_NAME = "RemberUserName";
    private const string CHOOSE_CHARACTER = "ChooseCharacter";
    private const string CHARACTER_GENDER = "CharacterGender";
    private const string ACCOUNT_ID = "AccountID";
    private const string SOUND_VOLUME = "SoundVolume";
    private const string MUSIC_VOLUME = "MusicVolume";
    private const string LANGUAGE = "Language";
    private const string HERO_FORMATION = "HeroFormation";

    private static PlayerPrefsManager _Instance = null;

    public static PlayerPrefsManager Instance
    {
        get
        {
            if (_Instance == null)
            {
                _Instance = new PlayerPrefsManager();
            }
            return _Instance;
        }
    }

    // The current account. No account is "" (callers store " " to clear one).
    public string GetUserName() { return PlayerPrefs.GetString(USER_NAME); }
    public void SetUserName(string name) { PlayerPrefs.SetString(USER_NAME, name); }
    public string GetPassword() { return PlayerPrefs.GetString(PASSWORD); }
    public void SetPassword(string password) { PlayerPrefs.SetString(PASSWORD, password); }

    // Saved account slots, counted from 1.
    public string GetUserName(int index) { return PlayerPrefs.GetString(USER_NAME + index); }
    public void SetUserName(int index, string name) { PlayerPrefs.SetString(USER_NAME + index, name); }
    public string GetPassword(int index) { return PlayerPrefs.GetString(PASSWORD + index); }
    public void SetPassword(int index, string password) { PlayerPrefs.SetString(PASSWORD + index, password); }
    public int GetUserCount() { return PlayerPrefs.GetInt(USER_COUNT); }
    public void SetUserCount(int count) { PlayerPrefs.SetInt(USER_COUNT, count); }

    // 1 when the player asked to remember the password / user name.
    public int GetRemberPassword() { return PlayerPrefs.GetInt(REMBER_PASSWORD); }
    public int GetRemberUserName() { return PlayerPrefs.GetInt(REMBER_USER_NAME); }

    public bool GetChooseCharacter() { return PlayerPrefs.GetInt(CHOOSE_CHARACTER) == 1; }
    public void SetChooseCharacter(bool chosen) { PlayerPrefs.SetInt(CHOOSE_CHARACTER, chosen ? 1 : 0); }
    // 1 male, 0 female.
    public void SetCharacterGender(int gender) { PlayerPrefs.SetInt(CHARACTER_GENDER, gender); }

    public string GetAccountID() { return PlayerPrefs.GetString(ACCOUNT_ID); }

    // Volumes run from 0 to 1; full until the player changes them.
    public float GetSoundVoume() { return PlayerPrefs.GetFloat(SOUND_VOLUME, 1f); }
    public void SetSoundVolume(float volume) { PlayerPrefs.SetFloat(SOUND_VOLUME, volume); }
    public float GetMusicVoume() { return PlayerPrefs.GetFloat(MUSIC_VOLUME, 1f); }
    public void SetMusicVolume(float volume) { PlayerPrefs.SetFloat(MUSIC_VOLUME, volume); }

    // "CN" or "EN", as the GameConfig texts are named.
    public string GetLanguage() { return PlayerPrefs.GetString(LANGUAGE, "CN"); }

    // One formation (JSON text) per role and fight type.
    public string GetHeroFormationData(string roleUID, int fightType) { return PlayerPrefs.GetString(HERO_FORMATION + roleUID + "_" + fightType); }
    public void SetHeroFormationData(string roleUID, int fightType, string content) { PlayerPrefs.SetString(HERO_FORMATION + roleUID + "_" + fightType, content); }
}
