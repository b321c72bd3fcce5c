using UnityEngine;

// The lobby's requests and replies: entering and leaving a room (the table of its game), and the game messages,
// which it hands to the table as the GlobalEventNotify events.
public partial class LobbyManager : LMMonoSingleton<LobbyManager>
{
    public const int EVENT_ROOM_ENTER = 6;
    public const int EVENT_GAME_MESSAGE = 9;
    public const int EVENT_HISTORY = 11;
    public const int EVENT_ROOM_REVERT = 14;

    private object mCurrentData;
    public ClientProto.SC_CMD_ROOM_ENTER_body mEnterRes;

    public void Init()
    {
        NetManager.AddCmdCallback(il.CMD_ROOM_ENTER, OnRoomEnter);
        NetManager.AddCmdCallback(il.CMD_ROOM_BACKLOBBY, OnBackLobby);
        NetManager.AddCmdCallback(il.CMD_GAME_MESSAGE, OnGameMessage);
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

    public void EnterGameSceneFixRoom(string gameId, string roomId, long coin)
    {
        ClientProto.CS_CMD_ROOM_ENTER req = new ClientProto.CS_CMD_ROOM_ENTER();
        req.cmd = (int)il.CMD_ROOM_ENTER;
        req.body = new ClientProto.CS_CMD_ROOM_ENTER_body();
        req.body.gameid = gameId;
        req.body.roomid = roomId;
        req.body.coin = coin;
        NetManager.Send(JsonUtility.ToJson(req), false);
    }

    // The key of a game's table page.
    public static string GetTableKey(string gameId)
    {
        return "UIGame" + gameId + "Root";
    }

    private void OnRoomEnter(NetMessage msg)
    {
        ClientProto.SC_CMD_ROOM_ENTER res = msg.Parse<ClientProto.SC_CMD_ROOM_ENTER>();
        if (!res.body.result)
        {
            GameManager.ShowMessageTipsWithErrorCode(res.body.errmsg, GameManager.enTipsType.enType_Box, string.Empty);
            return;
        }
        mEnterRes = res.body;
        SetCurrentData(res.body);
        UpdateManager.ChangeState("CStateGame", false);
        GlobalEventNotify.GetInstance().DispatchEvent(EVENT_ROOM_ENTER, res.body);
        GlobalEventNotify.GetInstance().DispatchEvent(EVENT_ROOM_REVERT, res.body);
    }

    private void OnBackLobby(NetMessage msg)
    {
        mEnterRes = null;
        SetCurrentData(null);
        UpdateManager.ChangeState("CStateHome", false);
    }

    private void OnGameMessage(NetMessage msg)
    {
        ClientProto.SC_CMD_GAME_MESSAGE res = msg.Parse<ClientProto.SC_CMD_GAME_MESSAGE>();
        object data = ParseGameMessage(res);
        if (data != null)
        {
            GlobalEventNotify.GetInstance().DispatchEvent(EVENT_GAME_MESSAGE, data);
        }
    }

    // Each game's tables read its game messages as their own type.
    private static object ParseGameMessage(ClientProto.SC_CMD_GAME_MESSAGE res)
    {
        switch (res.gameid)
        {
            default:
                return res;
        }
    }
}
