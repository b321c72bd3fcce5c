// The games that have their own texts and sounds.
public class GameInfo
{
    /// <summary>
    /// Holds only NONE, so no game has texts or sounds of its own.
    /// </summary>
    public enum GAME_NAME
    {
        NONE,
    }
}
