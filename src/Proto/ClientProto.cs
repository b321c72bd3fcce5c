using System;

// The lobby protocol: the JSON messages between the client and the game's server (JsonUtility shapes).
namespace ClientProto
{
    [Serializable]
    public class AccountBaseInfo
    {
        public string id;
        public string token;
        public string name;
        public long coin;
        public int headId;
    }

    [Serializable]
    public class GameDefineInfo
    {
        public string gameid;
        public string name;
    }

    [Serializable]
    public class CS_HEARTBEAT
    {
        public int cmd;
        public int logicSeq;
        public int isInRoom;
    }

    [Serializable]
    public class CS_CMD_REVERT_GAME
    {
        public int cmd;
    }

    [Serializable]
    public class CS_CMD_RECONNECT_LOGIN
    {
        public int cmd;
        public CS_CMD_RECONNECT_LOGIN_body body;
    }

    [Serializable]
    public class CS_CMD_RECONNECT_LOGIN_body
    {
        public string gameid;
        public string playerId;
        public string token;
    }

    [Serializable]
    public class CS_CMD_LOGIN
    {
        public int cmd;
        public CS_CMD_LOGIN_body body;
    }

    [Serializable]
    public class CS_CMD_LOGIN_body
    {
        public string account;
        public string password;
        public int version;
        public bool isLoginTwice;
        public string deviceToken;
        public string appId;
        public bool website;
        public string media;
        public string language;
    }

    [Serializable]
    public class SC_CMD_LOGIN
    {
        public SC_CMD_LOGIN_body body;
    }

    [Serializable]
    public class SC_CMD_LOGIN_body
    {
        public bool result;
        public string errmsg;
        public string updateUrl;
        public string gameDownloadUrlBase;
        public string logoUrl;
        public AccountBaseInfo data;
        public bool isShowCashier;
        public bool isShowChat;
        public bool isShowChat_game5;
        public bool isChips;
        public int[] gameId;
        public int[] newIconGameId;
        public int centerGameId;
    }

    [Serializable]
    public class CS_CMD_REGISTER
    {
        public int cmd;
        public CS_CMD_REGISTER_body body;
    }

    [Serializable]
    public class CS_CMD_REGISTER_body
    {
        public string account;
        public string password;
        public string email;
        public string phone;
        public bool website;
        public string appid;
        public int version;
        public string media;
        public string language;
    }

    [Serializable]
    public class SC_CMD_REGISTER
    {
        public SC_CMD_REGISTER_body body;
    }

    [Serializable]
    public class SC_CMD_REGISTER_body
    {
        public bool result;
        public string errmsg;
    }

    [Serializable]
    public class CS_CMD_QUERY_CURRENTFIXROOM
    {
        public int cmd;
        public CS_CMD_QUERY_CURRENTFIXROOM_body body;
    }

    [Serializable]
    public class CS_CMD_QUERY_CURRENTFIXROOM_body
    {
        public string gameid;
    }

    [Serializable]
    public class SC_CMD_QUERY_CURRENTFIXROOM
    {
        public SC_CMD_QUERY_CURRENTFIXROOM_body body;
    }

    [Serializable]
    public class SC_CMD_QUERY_CURRENTFIXROOM_body
    {
        public bool isInRoom;
        public string gameid;
        public string roomid;
    }

    [Serializable]
    public class SC_CMD_SERVERLIST
    {
        public SC_CMD_SERVERLIST_body body;
    }

    [Serializable]
    public class SC_CMD_SERVERLIST_body
    {
        public string[] serverlist;
    }

    [Serializable]
    public class SC_CMD_GAMELIST
    {
        public SC_CMD_GAMELIST_body body;
    }

    [Serializable]
    public class SC_CMD_GAMELIST_body
    {
        public GameDefineInfo[] gamelist;
    }

    [Serializable]
    public class CS_GET_URL_AD
    {
        public int cmd;
        public string appId;
    }

    [Serializable]
    public class SC_GET_URL_AD
    {
        public bool isShow;
        public string url;
    }

    [Serializable]
    public class CS_LANGUAGE_CHOOSE
    {
        public int cmd;
        public string language;
    }

    [Serializable]
    public class CS_CMD_RULES_NEWS
    {
        public int cmd;
        public CS_CMD_RULES_NEWS_body body;
    }

    [Serializable]
    public class CS_CMD_RULES_NEWS_body
    {
        public bool isRules;
    }

    [Serializable]
    public class SC_CMD_RULES_NEWS
    {
        public SC_CMD_RULES_NEWS_body body;
    }

    [Serializable]
    public class SC_CMD_RULES_NEWS_body
    {
        public bool result;
        public bool isRules;
        public string content;
    }

    [Serializable]
    public class CS_CMD_ROOM_ENTER
    {
        public int cmd;
        public CS_CMD_ROOM_ENTER_body body;
    }

    [Serializable]
    public class CS_CMD_ROOM_ENTER_body
    {
        public string gameid;
        public string roomid;
        public long coin;
    }

    [Serializable]
    public class FixRoomInfo
    {
        public string roomId;
        public string fixRoomPrivate;
    }

    [Serializable]
    public class RoomMember
    {
        public string id;
        public string name;
        public int icon;
        public long jetton;
        public int chair;
        public bool bReady;
    }

    [Serializable]
    public class SC_CMD_ROOM_ENTER
    {
        public SC_CMD_ROOM_ENTER_body body;
    }

    [Serializable]
    public class SC_CMD_ROOM_ENTER_body
    {
        public bool result;
        public string errmsg;
        public string gameid;
        public string roomid;
        public bool isReconnect;
        public FixRoomInfo roomInfo;
        public RoomMember[] memberlist;
    }

    [Serializable]
    public class CS_CMD_ROOM_BACKLOBBY
    {
        public int cmd;
    }

    [Serializable]
    public class SC_CMD_GAME_MESSAGE
    {
        public string gameid;
        public int subcmd;
        public SC_CMD_GAME_MESSAGE_body body;
    }

    [Serializable]
    public class SC_CMD_GAME_MESSAGE_body
    {
        public string privatedata;
    }

    [Serializable]
    public class CS_CMD_GAME_MESSAGE
    {
        public int cmd;
        public string gameid;
        public int subcmd;
        public CS_CMD_GAME_MESSAGE_body body;
    }

    [Serializable]
    public class CS_CMD_GAME_MESSAGE_body
    {
        public string privatedata;
    }

    [Serializable]
    public class CS_SUBS_ADD_CHIPS
    {
        public int cmd;
        public string productId;
        public string receipt;
        public string transactionID;
    }

    // The server's reply to CS_SUBS_ADD_CHIPS: the chips it credited.
    [Serializable]
    public class ep
    {
        public long Money;
        public long TotalHistoryRechargeMoney;
    }

    [Serializable]
    public class CS_CMD_QUICKSEAT_INFO
    {
        public int cmd;
        public string gameid;
    }

    [Serializable]
    public class SC_CMD_QUICKSEAT_INFO
    {
        public SC_CMD_QUICKSEAT_INFO_body body;
    }

    // The tables open for quick seat: each room type with its number of players and speed.
    [Serializable]
    public class SC_CMD_QUICKSEAT_INFO_body
    {
        public OpenThing[] openThings;
    }

    [Serializable]
    public class OpenThing
    {
        public int roomType;
        public int maxPlayer;
        public bool isFast;
    }

    [Serializable]
    public class CS_CMD_QUICKSEAT
    {
        public int cmd;
        public string gameid;
        public int roomType;
        public int maxPlayer;
        public bool isFast;
    }

    [Serializable]
    public class CS_CMD_QUERY_JACKPOT_WINLIST
    {
        public int cmd;
        public string gameid;
    }

    [Serializable]
    public class SC_CMD_QUERY_JACKPOT_WINLIST
    {
        public SC_CMD_QUERY_JACKPOT_WINLIST_body body;
    }

    [Serializable]
    public class SC_CMD_QUERY_JACKPOT_WINLIST_body
    {
        public JackPotGroup[] jackpotGroupList;
    }

    // The winners of one prize, kept in a ring: the newest is before nextSaveIndex.
    [Serializable]
    public class JackPotGroup
    {
        public int jackPotType;
        public int nextSaveIndex;
        public JackPotItem[] itemList;
    }

    [Serializable]
    public class JackPotItem
    {
        public string date;
        public string name;
        public long win;
        public int roomId;
    }

    // The typed reply that an event hands to its page.
    public class MsgPacket
    {
        public SC_CMD_QUERY_JACKPOT_WINLIST SC_CMD_QUERY_JACKPOT_WINLIST;
    }

    [Serializable]
    public class CS_CMD_QUERY_GAMEHISTORY
    {
        public int cmd;
        public string gameid;
    }
}
