using UnityEngine;

// The lobby's home page: its buttons open the lobby's pages and the games' room lists, or ask to enter a game.
public class UIHomePage : MonoBehaviour
{
    public void OpenPage(string key)
    {
        UIManager.ShowUI(key, false);
    }

    // The pages that ask for their data when they open.
    public void OpenQuickSeat(string gameId)
    {
        // ShowUI returns the page's object, and the page is told to load its data only after it is
        // shown.
        UIManager.ShowUI("UIQuickSeatPage", false).GetComponent<UIQuickSeatPage>().OpenQuickSeatPage(gameId);
    }

    public void OpenJackpot()
    {
        UIManager.ShowUI("UIJackpotPage", false).GetComponent<UIJackpotPage>().PopUI();
    }

    public void OpenHistory()
    {
        UIManager.ShowUI("UIHistoryPage", false).GetComponent<UIHistoryPage>().OpenHistoryPage();
    }

    public void OpenMailPage()
    {
        UIManager.ShowUI("UIMailPage", false).GetComponent<UIMailPage>().RefreshMailBox();
    }

    public void OpenBankPage()
    {
        UIManager.ShowUI("UIBankGartaroPage", false).GetComponent<UIBankGartaroPage>().OpenBankPage(false);
    }

    public void EnterGame(string gameId)
    {
        // No room id and a coin of -1. The reply arrives at LobbyManager.OnRoomEnter.
        LobbyManager.GetInstance().EnterGameSceneFixRoom(gameId, string.Empty, -1L);
    }
}
