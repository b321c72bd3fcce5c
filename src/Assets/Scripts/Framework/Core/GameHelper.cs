using System.Globalization;
using UnityEngine;

// What the network page does when its wait runs out: reconnect, unless a reconnect is already going on.
// The players' head pictures and the coins as the pages show them.
public static class GameHelper
{
    public enum ReconnectResean
    {
        TimeOut,
    }

    /// <summary>
    /// Calls made during a running reconnect, or while connected, do nothing.
    /// </summary>
    public static void HandleReconnect(ReconnectResean reason)
    {
        if (!NetManager.isReconnecting && NetManager.GetConnectStatus() != ConnectStatus.enConnectStatus_Connected)
        {
            NetManager.StartReconnect(true);
        }
    }

    public static Sprite GetHeadImageID(int id)
    {
        return Resources.Load<Sprite>("Head/head_" + id);
    }

    // Digits grouped by commas (the bank reads them back without the commas).
    public static string GetMoneyStr(long money)
    {
        // 1234567 gives "1,234,567", -1500 gives "-1,500" and 0 gives "0". InvariantCulture keeps
        // the comma whatever the device locale.
        return money.ToString("#,0", CultureInfo.InvariantCulture);
    }
}
