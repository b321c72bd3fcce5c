using UnityEngine;

// The lottery's list of plays: a play opens its panel; Back leaves the room for the lobby.
public class UILotteryGamePage : MonoBehaviour
{
    public void OnClickPlay(int roomType)
    {
        UIGame40RootV.Instance().ShowPlay(roomType);
        gameObject.SetActive(false);
    }

    public void OnClickBack()
    {
        ClientProto.CS_CMD_ROOM_BACKLOBBY req = new ClientProto.CS_CMD_ROOM_BACKLOBBY();
        req.cmd = (int)MessageCmd.CMD_ROOM_BACKLOBBY;
        // This only sends the request. The lobby switch happens when cmd 12 returns to
        // UIGame40RootV.
        NetManager.Send(JsonUtility.ToJson(req), false);
    }
}
