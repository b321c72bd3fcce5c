// What the network page does when its wait runs out: reconnect, unless a reconnect is already going on.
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
}
