using UnityEngine;

// Interim: the take-coin page (Assets/Lobby/Scripts/LobbyPage/UITakeCoinPage.cs, the lobby's) does not build on this
// branch; the domino seats call it by this one member. This declaration goes when that file is brought in.
public class UITakeCoinPage : MonoBehaviour
{
    public void InitCarryMoney(long allMoney, long minMoney, long maxMoney, string gameId, string roomId, int openType, int chairId = -1, bool getSelfMoney = true, long roomMinMoney = 0)
    {
    }
}
