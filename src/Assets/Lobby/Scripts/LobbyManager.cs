using UnityEngine;

// The lobby's requests and replies: entering and leaving a room (the table of its game), and the game messages,
// which it hands to the table as the GlobalEventNotify events.
public partial class LobbyManager : LMMonoSingleton<LobbyManager>
{
    /// <summary>
    /// Event ids sent through GlobalEventNotify. They share one id space with eGlobalEvent (30, 31)
    /// and the other ids dispatched here, so a new id must not reuse any of them, or both sets of
    /// listeners would receive it.
    /// </summary>
    public const int EVENT_ROOM_ENTER = 6;
    public const int EVENT_GAME_MESSAGE = 9;
    public const int EVENT_HISTORY = 11;
    public const int EVENT_ROOM_REVERT = 14;
    public const int EVENT_SUBS_ADD_CHIPS = 27;
    public const int EVENT_ROOM_LIST = 35;

    private object mCurrentData;
    /// <summary>
    /// Every game message is appended here. The list is returned by reference, so clearing the
    /// returned list clears this cache.
    /// </summary>
    private readonly System.Collections.Generic.List<NetMessage> mGameMessageCache = new System.Collections.Generic.List<NetMessage>();
    /// <summary>
    /// Empty until a game is chosen. SetQuickSeatGame compares against it to decide whether the
    /// cached tables are still that game's.
    /// </summary>
    private string mQuickSeatGameId = string.Empty;
    private ClientProto.SC_CMD_QUICKSEAT_INFO_body mQuickSeatInfo;
    public ClientProto.SC_CMD_ROOM_ENTER_body mEnterRes;
    // Why the player was sent back from a table, or empty.
    public string backReason = string.Empty;
    public readonly System.Collections.Generic.List<object> SendCenterEnterList = new System.Collections.Generic.List<object>();
    // The recent balls of each number game, by game id.
    private readonly System.Collections.Generic.Dictionary<string, RouletteProto.historyBallLists> mEachGameHistoryBalls = new System.Collections.Generic.Dictionary<string, RouletteProto.historyBallLists>();

    public void Init()
    {
        NetManager.AddCmdCallback(MessageCmd.CMD_ROOM_ENTER, OnRoomEnter);
        NetManager.AddCmdCallback(MessageCmd.CMD_ROOM_BACKLOBBY, OnBackLobby);
        NetManager.AddCmdCallback(MessageCmd.CMD_GAME_MESSAGE, OnGameMessage);
        NetManager.AddCmdCallback(MessageCmd.CMD_SUBS_ADD_CHIPS, OnSubsAddChips);
        NetManager.AddCmdCallback(MessageCmd.CMD_QUICKSEAT_INFO, OnQuickSeatInfo);
        NetManager.AddCmdCallback(MessageCmd.CMD_QUERY_JACKPOT_WINLIST, OnJackpotWinList);
        NetManager.AddCmdCallback(MessageCmd.CMD_QUERY_GAMEHISTORY, OnGameHistory);
        NetManager.AddCmdCallback(MessageCmd.CMD_QUERY_ROOMLIST, OnRoomList);
        // Registers the bank's replies on the same NetManager.
        InitBank();
    }

    public void SetCurrentData(object data)
    {
        mCurrentData = data;
    }

    public object GetCurrentData()
    {
        return mCurrentData;
    }

    // Why the player was sent back to the lobby.
    public void SetBackReason(string reason)
    {
        backReason = reason;
    }

    // The game messages received since the table last cleared them.
    public System.Collections.Generic.List<NetMessage> GetGameMessageCache()
    {
        return mGameMessageCache;
    }

    public System.Collections.Generic.Dictionary<string, RouletteProto.historyBallLists> GetEachGameHistoryBalls()
    {
        return mEachGameHistoryBalls;
    }

    public string GetBackReason()
    {
        return backReason;
    }

    /// <summary>
    /// The reply comes back as CMD_ROOM_ENTER and is handled in OnRoomEnter. The home page calls
    /// this with an empty room id and a coin of -1.
    /// </summary>
    public void EnterGameSceneFixRoom(string gameId, string roomId, long coin)
    {
        ClientProto.CS_CMD_ROOM_ENTER req = new ClientProto.CS_CMD_ROOM_ENTER();
        req.cmd = (int)MessageCmd.CMD_ROOM_ENTER;
        req.body = new ClientProto.CS_CMD_ROOM_ENTER_body();
        req.body.gameid = gameId;
        req.body.roomid = roomId;
        req.body.coin = coin;
        NetManager.Send(JsonUtility.ToJson(req), false);
    }

    // Asks for the rooms' states (the slot machines, the Game6 machines); the reply is event 35.
    public void RequestGamesList()
    {
        ClientProto.CS_CMD_QUERY_ROOMLIST req = new ClientProto.CS_CMD_QUERY_ROOMLIST();
        req.cmd = (int)MessageCmd.CMD_QUERY_ROOMLIST;
        NetManager.Send(JsonUtility.ToJson(req), false);
    }

    private void OnRoomList(NetMessage msg)
    {
        GlobalEventNotify.GetInstance().DispatchEvent(EVENT_ROOM_LIST, msg.Parse<ClientProto.M2C_RoomListInfo>());
    }

    // The player's own chair in the room entered (-1: watching).
    public int GetSelfChair()
    {
        string id = LoginManager.GetInstance().GetAccountBaseInfo().id;
        // Matches on the account id. When no room has been entered, the room has no member list,
        // or the player is not in it, the result is -1.
        ClientProto.RoomMember self = mEnterRes == null || mEnterRes.memberlist == null ? null : System.Array.Find(mEnterRes.memberlist, m => m.id == id);
        return self == null ? -1 : self.chair;
    }

    // The key of a game's table page.
    public static string GetTableKey(string gameId)
    {
        // For example, game "17" gives "UIGame17Root".
        return "UIGame" + gameId + "Root";
    }

    private void OnRoomEnter(NetMessage msg)
    {
        ClientProto.SC_CMD_ROOM_ENTER res = msg.Parse<ClientProto.SC_CMD_ROOM_ENTER>();
        // A refused entry only shows the error. The previous room data and state stay as they
        // were.
        if (!res.body.result)
        {
            GameManager.ShowMessageTipsWithErrorCode(res.body.errmsg, GameManager.enTipsType.enType_Box, string.Empty);
            return;
        }
        // Stored before the state change and the event, so anything those run already reads the
        // new room through mEnterRes and GetCurrentData.
        mEnterRes = res.body;
        SetCurrentData(res.body);
        UpdateManager.ChangeState("CStateGame", false);
        // once to the table: as an enter, or as the revert (a resync, a reconnect) of the room it is in
        GlobalEventNotify.GetInstance().DispatchEvent(res.body.isReconnect ? EVENT_ROOM_REVERT : EVENT_ROOM_ENTER, res.body);
    }

    private void OnBackLobby(NetMessage msg)
    {
        // Clears the room, so GetSelfChair returns -1 from here on.
        mEnterRes = null;
        SetCurrentData(null);
        UpdateManager.ChangeState("CStateHome", false);
    }

    private void OnGameMessage(NetMessage msg)
    {
        // Cached before parsing, so the raw message is kept even when its game's parse gives null.
        mGameMessageCache.Add(msg);
        ClientProto.SC_CMD_GAME_MESSAGE res = msg.Parse<ClientProto.SC_CMD_GAME_MESSAGE>();
        object data = ParseGameMessage(res);
        // A null parse result sends no event.
        if (data != null)
        {
            GlobalEventNotify.GetInstance().DispatchEvent(EVENT_GAME_MESSAGE, data);
        }
    }

    // Each game's tables read its game messages as their own type.
    private static object ParseGameMessage(ClientProto.SC_CMD_GAME_MESSAGE res)
    {
        // Game ids are compared as strings. An id not listed here reaches the table as the raw
        // SC_CMD_GAME_MESSAGE.
        switch (res.gameid)
        {
            case "21":
                return BirdsPartyProto.MessageDetail.FromGameMessage(res);
            case "4":
                return new TexaspokerProto.GameMessage(res.subcmd, res.body.privatedata);
            case "6":
                return Poker7Proto.GameMessageData.Parse(res.subcmd, res.body.privatedata);
            case "7":
                return Game7.SC_MSG_GAME.Parse(res.subcmd, res.body.privatedata);
            case "40":
                // Only subcommands 1 and 12 get a parsed body. Any other subcommand leaves data
                // and backLobby unset and carries just cmd.
                LotteryProto.CMDNormalResponse lottery = new LotteryProto.CMDNormalResponse();
                lottery.cmd = res.subcmd;
                if (res.subcmd == 1)
                {
                    lottery.data = JsonUtility.FromJson<LotteryProto.SC_SUBS_SEND_BET>(res.body.privatedata);
                }
                else if (res.subcmd == 12)
                {
                    lottery.backLobby = JsonUtility.FromJson<LotteryProto.SC_SUBS_ROOM_BACKLOBBY>(res.body.privatedata);
                }
                return lottery;
            case "17":
                return new FiveDragonProto.GameMessage(res.subcmd, res.body.privatedata);
            case "5":
                return DominoProto.MessageDetail.FromGameMessage(res);
            default:
                return res;
        }
    }

    // The server credited a purchase's chips: the account holds them.
    private void OnSubsAddChips(NetMessage msg)
    {
        ClientProto.SC_SUBS_ADD_CHIPS credit = msg.Parse<ClientProto.SC_SUBS_ADD_CHIPS>();
        // Each message adds its Money to the local balance once more, with no check here against a
        // repeated credit.
        LoginManager.GetInstance().GetAccountBaseInfo().coin += credit.Money;
        GlobalEventNotify.GetInstance().DispatchEvent(EVENT_SUBS_ADD_CHIPS, credit);
    }

    // Quick seat: the open tables of a game, kept until another game asks for them, and the request for a seat,
    // which the server answers by entering a room.
    public ClientProto.SC_CMD_QUICKSEAT_INFO_body GetQuickSeetInfo()
    {
        return mQuickSeatInfo;
    }

    public void SetQuickSeatGame(string gameId)
    {
        // A different game drops the cached tables so another game's are not shown. Asking again
        // for the same game keeps them until the next reply.
        if (mQuickSeatGameId != gameId)
        {
            mQuickSeatInfo = null;
        }
        mQuickSeatGameId = gameId;
    }

    public string GetQuickSeetGameId()
    {
        return mQuickSeatGameId;
    }

    public void RequestOpenRommInfo(string gameId)
    {
        ClientProto.CS_CMD_QUICKSEAT_INFO req = new ClientProto.CS_CMD_QUICKSEAT_INFO();
        req.cmd = (int)MessageCmd.CMD_QUICKSEAT_INFO;
        req.gameid = gameId;
        NetManager.Send(JsonUtility.ToJson(req), false);
    }

    private void OnQuickSeatInfo(NetMessage msg)
    {
        // Replaces the cache with whatever game the reply is for.
        mQuickSeatInfo = msg.Parse<ClientProto.SC_CMD_QUICKSEAT_INFO>().body;
        GlobalEventNotify.GetInstance().DispatchEvent((int)GlobalEventNotifyEnum.QUICKSEAT_INFO_RESP, mQuickSeatInfo);
    }

    public void RequestQuickseatGameRoom(string gameId, int roomType, int maxPlayer, int speed)
    {
        ClientProto.CS_CMD_QUICKSEAT req = new ClientProto.CS_CMD_QUICKSEAT();
        req.cmd = (int)MessageCmd.CMD_QUICKSEAT;
        req.gameid = gameId;
        req.roomType = roomType;
        req.maxPlayer = maxPlayer;
        // Only speed 1 asks for a fast table. Any other value asks for a normal one.
        req.isFast = speed == 1;
        NetManager.Send(JsonUtility.ToJson(req), false);
    }

    public void QueryJackpotWinList(string gameId)
    {
        ClientProto.CS_CMD_QUERY_JACKPOT_WINLIST req = new ClientProto.CS_CMD_QUERY_JACKPOT_WINLIST();
        req.cmd = (int)MessageCmd.CMD_QUERY_JACKPOT_WINLIST;
        req.gameid = gameId;
        NetManager.Send(JsonUtility.ToJson(req), false);
    }

    private void OnJackpotWinList(NetMessage msg)
    {
        // Wrapped in a MsgPacket and dispatched under the command's own number, not one of the
        // EVENT_ ids.
        ClientProto.MsgPacket packet = new ClientProto.MsgPacket();
        packet.SC_CMD_QUERY_JACKPOT_WINLIST = msg.Parse<ClientProto.SC_CMD_QUERY_JACKPOT_WINLIST>();
        GlobalEventNotify.GetInstance().DispatchEvent((int)MessageCmd.CMD_QUERY_JACKPOT_WINLIST, packet);
    }

    // The past hands: the wait page that the request opened closes.
    private void OnGameHistory(NetMessage msg)
    {
        UIManager.HideUI(UIManager.UIPageType_Loading);
        GlobalEventNotify.GetInstance().DispatchEvent(EVENT_HISTORY, msg.Parse<GameHistoryReply>());
    }
}
