namespace Evrolia {
    /// <summary>
    /// CountingJumpTime times both the real and the fake jackpot counts of UIRoomSlotMachineItem.
    /// </summary>
    internal static class Global {
        /// <summary>The seconds a jackpot counter takes to count to its new value.</summary>
        internal static readonly float CountingJumpTime = 2f;
    }
}
