// Game6's sounds: each name is its clip's (Resources/AudioClip/<name>).
public enum PokerSound
{
    SevenPoker_CLICK,
}
