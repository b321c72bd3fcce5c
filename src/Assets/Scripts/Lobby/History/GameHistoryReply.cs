using System;
using System.Collections.Generic;

// The reply to CS_CMD_QUERY_GAMEHISTORY: the past hands, oldest first, each a TexaspokerProto.GameHistory in JSON.
[Serializable]
public class GameHistoryReply
{
    /// <summary>
    /// May be null. UIHistoryPage reverses it, so the newest hand comes first.
    /// </summary>
    public List<string> nb;
}
