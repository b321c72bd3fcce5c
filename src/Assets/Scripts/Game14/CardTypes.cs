// Big2's combinations, in the order they beat each other among five cards (zero: none).
public enum Big2CardType
{
    /// <summary>
    /// zero is the enum default, so an unset field reads as no combination.
    /// </summary>
    zero,
    single,
    pair,
    triple,
    straight,
    flush,
    fullHouse,
    fourKind,
    SFlush
}

// Big2's sounds (Resources/AudioClip/<name>), loaded while the table is open.
public enum Big2Sound
{
    BigTwo_Group,
    BigTwo_UnGroup,
    BigTwo_OutCard
}
