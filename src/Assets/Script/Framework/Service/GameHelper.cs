// What the network page does when its wait runs out: reconnect, unless a reconnect is already going on.
// A player's head picture by its number, and a coin amount as shown.
public static class GameHelper
{
    public enum ReconnectResean
    {
        TimeOut,
    }

    public static void HandleReconnect(ReconnectResean reason)
    {
        if (!NetManager.isReconnecting && NetManager.GetConnectStatus() != my.enConnectStatus_Connected)
        {
            NetManager.StartReconnect(true);
        }
    }

    public static UnityEngine.Sprite GetHeadImageID(int headId)
    {
        return UnityEngine.Resources.Load<UnityEngine.Sprite>("Head/head_" + headId);
    }

    public static string GetMoneyStr(long coin)
    {
        return coin.ToString("N0", System.Globalization.CultureInfo.InvariantCulture);
    }
}
