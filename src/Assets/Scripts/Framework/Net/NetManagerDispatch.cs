using UnityEngine;

// NetManager's receiving half: each message from the server goes to the handler registered for its command, and a
// game message also to the handler registered for its game and sub-command.
public static partial class NetManager
{
    public static bool NetDisconnected { get; private set; }

    public static void SetDisconnectFlag(bool flag)
    {
        NetManager.NetDisconnected = flag;
    }

    [System.Serializable]
    private class GameMessageHead
    {
        public string gameid;
        public int subcmd;
    }

    /// <summary>
    /// Only cmd is read from the JSON here. The raw text is kept in data so each handler can parse
    /// its own message type from it. Text that fails to parse is logged and dropped, and no handler
    /// sees it.
    /// </summary>
    private static void DispatchMessage(string msg)
    {
        NetMessage message;
        try
        {
            message = JsonUtility.FromJson<NetMessage>(msg);
        }
        catch (System.Exception ex)
        {
            UnityEngine.Debug.LogError("bad message: " + msg + " " + ex.Message);
            return;
        }
        message.data = msg;
        NetManager.MessageHandler handler;
        // The command's handler runs first. A game message then also goes to its game's
        // sub-command handler, so one message can run two handlers.
        if (NetManager.cmdCallbacks.TryGetValue(message.cmd, out handler) && handler != null)
        {
            handler(message);
        }
        if (message.cmd == MessageCmd.CMD_GAME_MESSAGE)
        {
            // Parses the same raw text again, this time only for the game id and sub-command.
            GameMessageHead head = message.Parse<GameMessageHead>();
            System.Collections.Generic.Dictionary<int, NetManager.MessageHandler> bySub;
            // A game message with no gameid, or with no handler for its game and subcmd, reaches
            // only the command handler.
            if (head.gameid != null && NetManager.cmdCodeCallbacks.TryGetValue(head.gameid, out bySub) && bySub.TryGetValue(head.subcmd, out handler) && handler != null)
            {
                handler(message);
            }
        }
    }
}
