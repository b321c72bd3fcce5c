using UnityEngine;

// The lobby's requests and the room the player is in.
public class LobbyManager : LMMonoSingleton<LobbyManager>
{
    private object mCurrentData;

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
}
