// Game6's sounds: each name is its clip's (Resources/AudioClip/<name>), loaded as the table opens.
public enum PokerSound
{
    SevenPoker_BG,
    SevenPoker_GAME_IN,
    SevenPoker_GAME_OUT,
    SevenPoker_CLICK,
    SevenPoker_GAME_BET,
    SevenPoker_GAME_FOLD,
    SevenPoker_GAME_WIN,
    SevenPoker_GAME_WIN_BIG,
    SevenPoker_FUL_GOLD,
    SevenPoker_CHIPS_REDEEM,
    SevenPoker_CHIPS_TAKEOUT,
    /// <summary>
    /// Loops while OnlyWinTextJump counts and stops when that count completes.
    /// </summary>
    SevenPoker_CHIPS_MOVETO_TABLE,
    SevenPoker_CARDTYPE_ROYALFLUSH,
    SevenPoker_CARDTYPE_5OFKIND,
    SevenPoker_CARDTYPE_STRAIGHTFLUSH,
    SevenPoker_CARDTYPE_4OFKIND,
    SevenPoker_JIPPY_WIN,
    /// <summary>
    /// Plays as the jackpot walk starts; JIPPY_WIN plays when the prize is counted.
    /// </summary>
    SevenPoker_JIPPY_LOOP,
    SensorZhongnei,
}
