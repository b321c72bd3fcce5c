// Interim: the take-coin page's own file (Assets/Lobby/Scripts/LobbyPage/UITakeCoinPage.cs) does not build yet.
// Declared only so that the Texas seat's sit-down compiles; it goes when that file is brought into the build.
public class UITakeCoinPage : UnityEngine.MonoBehaviour
{
    public void InitCarryMoney(long allMoney, long minMoney, long maxMoney, string gameId, string roomId, int openType, int chairId = -1, bool getSelfMoney = true, long roomMinMoney = 0) { }
}
