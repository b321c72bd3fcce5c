// The names of the lobby's sounds and music (Resources/AudioClip/<name>).
public enum SOUND_IDX_LIST
{
    /// <summary>
    /// SoundManager looks these up by name through ToString, so renaming one changes its key.
    /// </summary>
    SND_UI_COMMON_BUTTON1,
    SND_UI_GAME_ANNONCE,
    SND_UI_COMMON_CLOSE,
}

public enum MUSIC_IDX_LIST
{
    MUSIC_LOGIN,
}

// The games' sounds; a level's music has the level's number.
public enum SoundConfigure
{
    /// <summary>
    /// Levels 1 to 3 take their own numbers. The entries after them continue from 4, so
    /// BIRDSPARTY_BUTTON_SPIN is 4.
    /// </summary>
    BIRDSPARTY_BG_LEVEL1 = 1,
    BIRDSPARTY_BG_LEVEL2 = 2,
    BIRDSPARTY_BG_LEVEL3 = 3,
    BIRDSPARTY_BUTTON_SPIN,
    BIRDSPARTY_BET,
    BIRDSPARTY_BG_FREE,
    BIRDSPARTY_BET_ADD,
    BIRDSPARTY_LEVEL_CHANGE,
    BIRDSPARTY_WIN_FREE,
    BIRDSPARTY_COIN_RAINING,
    DOMINO_CLICK,
    DOMINO_TIME_OUT,
    OGLOK_CLICK,
}

// The slot room's sounds.
public enum LocKeySound
{
    FIVEDRAGON_CLICK,
    FIVEDRAGON_BG_LOBBY,
}
