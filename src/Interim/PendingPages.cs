// Interim: the pages of other parts that the slot room and the Game6 machine list open, whose own files
// (the lobby's UIBankRecordPageWlClick.cs, Game6's history page) do not build yet. Each declaration here goes when
// its own is brought into the build.
internal sealed class UIBankRecordPageWlClick : UnityEngine.MonoBehaviour
{
    internal void SetPageType(PageType type) { }

    internal enum PageType
    {
        Lobby,
        NumberGame
    }
}

public class UIGame6HistoryPage : UnityEngine.MonoBehaviour
{
    public void ShowRoomHistory(int roomId) { }
}
