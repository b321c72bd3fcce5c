// The keys of the player's saved settings (PlayerPrefs). MUSIC_OFF and SOUND_OFF hold 0 while music and effects are on.
public static class PrefsKey
{
    public const string LOGO_URL = "LOGO_URL";
    public const string IS_CHIPS = "IS_CHIPS";
    public const string ACCOUNT = "ACCOUNT";
    public const string PASSWORD = "PASSWORD";
    public const string SELECT_LANGUAGE = "SELECT_LANGUAGE";
    public const string MUSIC_OFF = "MUSIC_OFF";
    public const string SOUND_OFF = "SOUND_OFF";
    /// <summary>
    /// These values are written to IS_CHIPS at login: ON when the reply's isChips is set, OFF
    /// otherwise.
    /// </summary>
    public const int ON = 1;
    public const int OFF = 0;

    // The groups of sounds that SoundManager loads and unloads together.
    public enum SoundGroup
    {
        Common,
        Lobby,
        Game,
    }
}
