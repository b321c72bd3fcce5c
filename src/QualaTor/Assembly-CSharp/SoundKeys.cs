// The names of the lobby's sounds and music (Resources/AudioClip/<name>).
public enum SOUND_IDX_LIST
{
    SND_UI_COMMON_BUTTON1,
    SND_UI_GAME_ANNONCE,
}

public enum MUSIC_IDX_LIST
{
    MUSIC_LOGIN,
}

// The slot room's sounds.
public enum LocKeySound
{
    FIVEDRAGON_CLICK,
    FIVEDRAGON_BG_LOBBY,
}
