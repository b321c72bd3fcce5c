using System;

// The lottery's protocol (game 40): the room's plays and odds, the bets and the server's replies (JsonUtility shapes).
// Odds and discounts are in ten-thousandths.
namespace LotteryProto
{
    // The room's state in the room-enter reply (roomInfo.fixRoomPrivate): the draw and one entry per play.
    [Serializable]
    public class SC_SUBS_GAME_STATUS
    {
        public int logicSeq;
        public int countryType;
        public long gameUniqueId;
        public string dateStr;
        public RoomList[] roomLists = new RoomList[0];
    }

    [Serializable]
    public class RoomList
    {
        public int roomType;
        public roomOdds[] odds = new roomOdds[0];
        public SpecialOdds[] specailOdds = new SpecialOdds[0];
        public roomDisc disc = new roomDisc();
    }

    [Serializable]
    public class roomOdds
    {
        public int betType;
        public int odds;
    }

    [Serializable]
    public class SpecialOdds
    {
        public int betType;
        public Detail[] detail = new Detail[0];
    }

    [Serializable]
    public class Detail
    {
        public string specalNum;
        public int odds;
    }

    [Serializable]
    public class roomDisc
    {
        public int disc_normal;
    }

    [Serializable]
    public class oneBet
    {
        public int countryType;
        public int roomType;
        public int betType;
        public string betNumber;
        public long betJetton;
        public int betType_2;
    }

    // Sub-command 1: the bets.
    [Serializable]
    public class CS_SUBS_SEND_BET
    {
        public oneBet[] bets = new oneBet[0];
    }

    // The reply to the bets: the bets taken and the balance after them, or the error.
    [Serializable]
    public class SC_SUBS_SEND_BET
    {
        public int logicSeq;
        public bool isOk;
        public string error;
        public oneBet[] bets = new oneBet[0];
        public long jetton;
    }

    // Sub-command 12: a player left the room.
    [Serializable]
    public class SC_SUBS_ROOM_BACKLOBBY
    {
        public bool result;
        public string levelPlayerId;
        public long jetton;
        public string reason;
    }

    // A lottery game message as the table reads it (event 9): its sub-command and its typed body.
    public class CMDNormalResponse
    {
        public int cmd;
        public SC_SUBS_SEND_BET data;
        public SC_SUBS_ROOM_BACKLOBBY backLobby;
    }
}
