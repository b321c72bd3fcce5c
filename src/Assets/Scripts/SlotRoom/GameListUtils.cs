// The slot games of the slot room: their ids, names and pages. The "new" (force-updated) FiveDragon and CashCove
// are not shipped, so the rooms keep the old ones.
internal static class GameListUtils
{
    internal enum GamePageType
    {
        RoomPage,
    }

    internal enum SlotGameId
    {
        SlotMachine = 17,
        CashCove = 18,
        SuperDragon = 19,
        SuperDragonDeluxe = 20,
        BirdsParty = 21,
        NostrumGems = 25,
        FiveDragonNew = 1017,
        CashCoveNew = 1018,
    }

    /// <summary>
    /// Both are false, so the room keeps the cards named 17 and 18 and destroys those named 1017
    /// and 1018.
    /// </summary>
    internal static readonly bool IsFiveDragonNew = false;
    internal static readonly bool IsCashCoveNew = false;
    internal static readonly string FiveDragonName = "FiveDragon";
    internal static readonly string NostrumGemsName = "NostrumGems";

    // A game's page: its room is its table's page.
    internal static string GetPageName(int gameId, GamePageType type, int index)
    {
        // The page is found by the table key of the game id as text.
        return LobbyManager.GetTableKey(gameId.ToString());
    }
}
