// The pictures of a seat's bet chip: the action that put the chips in.
public enum PlayerState
{
    BIG_BLIND,
    MIN_BLIND,
    CHECK,
    CALL,
    RIASE,
    /// <summary>
    /// Also the picture for chips left on a seat without an active view.
    /// </summary>
    FOLD,
}
