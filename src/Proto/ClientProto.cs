/*
 * Defines the JSON messages of the lobby for JsonUtility, where each field name is a JSON key, so
 * renaming a field breaks the match with the server's text. Each CS_ request carries a cmd number
 * that picks the command, most of them with a body object, and most SC_ replies hold their fields
 * in body. Game data travels as JSON strings inside these messages (fixRoomPrivate, privatedata,
 * privateData) and is parsed a second time into the game's own classes, as DominoProto and
 * Big2Proto do.
 */
using System;

// The lobby protocol: the JSON messages between the client and the game's server (JsonUtility shapes).
namespace ClientProto
{
    [Serializable]
    public class AccountBaseInfo
    {
        /// <summary>
        /// id and token have the same string types as playerId and token in
        /// CS_CMD_RECONNECT_LOGIN_body.
        /// </summary>
        public string id;
        public string token;
        public string name;
        public long coin;
        public string icon;
        public bool isTourist;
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
        /// <summary>
        /// logicSeq is an int, like the logicSeq of DominoProto's game messages.
        /// </summary>
        public int logicSeq;
        /// <summary>
        /// An int, not a bool, so it is written as a JSON number.
        /// </summary>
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
    public class SC_CMD_RECONNECT_LOGIN
    {
        public SC_CMD_RECONNECT_LOGIN_body body;
    }

    [Serializable]
    public class SC_CMD_RECONNECT_LOGIN_body
    {
        public bool result;
        public string errmsg;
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
        /// <summary>
        /// version is sent as a number, both here and in CS_CMD_REGISTER_body.
        /// </summary>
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
        /// <summary>
        /// Game ids are numbers here, while GameDefineInfo.gameid and the room messages carry them
        /// as strings. They are compared after a conversion, as UIRoomFivePage does with
        /// GameId.ToString().
        /// </summary>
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
        /// <summary>
        /// When isInRoom is true, gameid and roomid name the room, in the same string form that
        /// CS_CMD_ROOM_ENTER_body takes.
        /// </summary>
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
        /// <summary>
        /// Each GameDefineInfo pairs a string gameid with the game's shown name.
        /// </summary>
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
        /// <summary>
        /// The reply repeats isRules beside content, so a rules reply and a news reply can be told
        /// apart.
        /// </summary>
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
        /// <summary>
        /// A JSON string that the game parses again into its own settings class, such as
        /// Big2Proto.FixRoomBig2Info or DominoProto.FixRoomTexasInfo.
        /// </summary>
        public string fixRoomPrivate;
        public int roomtype;
    }

    [Serializable]
    public class RoomMember
    {
        public string id;
        public string name;
        /// <summary>
        /// The head as a string of digits: UIPointPlayerPoker.UpdateUInfo passes it to int.Parse,
        /// which throws on anything else.
        /// </summary>
        public string icon;
        /// <summary>
        /// The member's chips at the table; the 2D seat shows them through SetMyChip.
        /// </summary>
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
        /// <summary>
        /// Each member comes with chair and jetton. DominoProto.SC_SUBS_SITDOWN and
        /// SC_CMD_ROOM_SITDOWN_body each carry a single RoomMember of the same shape.
        /// </summary>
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
        /// <summary>
        /// subcmd picks the class that body.privatedata holds.
        /// DominoProto.MessageDetail.FromGameMessage switches on it and returns null for a
        /// sub-command it does not know.
        /// </summary>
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
        /// <summary>
        /// The same envelope going out, with cmd added: the game's request travels as JSON text in
        /// body.privatedata, for example a Big2Proto.CS_SUBS_PLAY under its PLAY sub-command 3.
        /// </summary>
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
        /// <summary>
        /// productId, receipt and transactionID are strings, and transactionID keeps its capitals
        /// as the JSON key.
        /// </summary>
        public string productId;
        public string receipt;
        public string transactionID;
    }

    // The server's reply to CS_SUBS_ADD_CHIPS: the chips it credited.
    [Serializable]
    public class SC_SUBS_ADD_CHIPS
    {
        /// <summary>
        /// The capitalised names are the JSON keys as they stand. JsonUtility matches keys by exact
        /// case, so these fields must not be renamed to the usual style.
        /// </summary>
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
        /// <summary>
        /// CS_CMD_QUICKSEAT carries roomType, maxPlayer and isFast with the same types, so one
        /// OpenThing's values can be sent back as they are.
        /// </summary>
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
        /// <summary>
        /// The slot where the next winner goes. For example, once all 10 items are filled and
        /// nextSaveIndex is 3, the newest winner is item 2, then 1, 0 and 9, down to item 3, the
        /// oldest. With nextSaveIndex 0, the newest is item 9, wrapping round.
        /// </summary>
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

    // A Texas hold'em room's settings (SC_CMD_ROOM_ENTER's roomInfo.fixRoomPrivate): the buy-in range and the seats.
    [Serializable]
    public class FixRoomTexasInfo
    {
        /// <summary>
        /// DominoProto has a class with the same name and fields in another order. JsonUtility
        /// matches fields by name, so either class can parse the same text.
        /// </summary>
        public long minGold;
        public long maxGold;
        public int maxPlayer;
    }

    // The server's answer to a sit-down (cmd 29), sent to everyone in the room: the member who sat down.
    [Serializable]
    public class SC_CMD_ROOM_SITDOWN
    {
        public SC_CMD_ROOM_SITDOWN_body body;
    }

    [Serializable]
    public class SC_CMD_ROOM_SITDOWN_body
    {
        public bool result;
        public string errmsg;
        public int chair;
        public RoomMember member;
    }

    [Serializable]
    public class CS_CMD_QUERY_ROOMLIST
    {
        public int cmd;
    }

    // The rooms' states (cmd 35): one entry a game; privateData is the game's own JSON.
    [Serializable]
    public class M2C_RoomListInfo
    {
        /// <summary>
        /// For example, UIRoomFivePage picks the entry whose gameId is "6" and parses its
        /// privateData into UIRoomFivePage.DataList.
        /// </summary>
        public SoltUnitInfo[] gamelist;
    }

    [Serializable]
    public class SoltUnitInfo
    {
        public string gameId;
        public int playerCnt;
        public string privateData;
    }

    [Serializable]
    public class Dragon5SoltInfo
    {
        /// <summary>
        /// The field names are the JSON keys, including the capital P of majorJackPot beside the
        /// lower-case p of grandJackpot.
        /// </summary>
        public long grandJackpot;
        public long majorJackPot;
    }

    [Serializable]
    public class CS_OPEN_INPUT_MONEY
    {
        public int cmd;
        public string gameid;
        public int sitNum;
    }

    [Serializable]
    public class CS_CMD_ROOM_SITDOWN
    {
        public int cmd;
        public CS_CMD_ROOM_SITDOWN_body body;
    }

    [Serializable]
    public class CS_CMD_ROOM_SITDOWN_body
    {
        public int chair;
        public string roomid;
        /// <summary>
        /// The chips brought to the seat, a long like the stack in RoomMember.jetton.
        /// </summary>
        public long takeInJetton;
    }

    [Serializable]
    public class MailItem
    {
        public string mailid;
        public string title;
        public string date;
        public string information;
        public bool isReaded;
    }

    [Serializable]
    public class CS_CMD_QUERY_MAILBOX
    {
        public int cmd;
        public CS_CMD_QUERY_MAILBOX_body body;
    }

    [Serializable]
    public class CS_CMD_QUERY_MAILBOX_body
    {
        public bool isInBox;
    }

    [Serializable]
    public class SC_CMD_QUERY_MAILBOX
    {
        public SC_CMD_QUERY_MAILBOX_body body;
    }

    [Serializable]
    public class SC_CMD_QUERY_MAILBOX_body
    {
        /// <summary>
        /// The reply repeats the query's isInBox field, so the reply can be matched to its query.
        /// </summary>
        public bool isInBox;
        public MailItem[] mailList;
    }

    [Serializable]
    public class CS_CMD_READ_MAIL
    {
        public int cmd;
        public CS_CMD_READ_MAIL_body body;
    }

    [Serializable]
    public class CS_CMD_READ_MAIL_body
    {
        public bool isRead;
        public string mailId;
    }

    [Serializable]
    public class SC_CMD_READ_MAIL
    {
        public SC_CMD_READ_MAIL_body body;
    }

    [Serializable]
    public class SC_CMD_READ_MAIL_body
    {
        public bool result;
        public string errmsg;
        /// <summary>
        /// isRead and mailId repeat those of the request, so a reply can be tied to the mail it is
        /// about.
        /// </summary>
        public bool isRead;
        public string mailId;
    }

    [Serializable]
    public class CS_CMD_SEND_MAIL
    {
        public int cmd;
        public CS_CMD_SEND_MAIL_body body;
    }

    [Serializable]
    public class CS_CMD_SEND_MAIL_body
    {
        /// <summary>
        /// receiver is a string; title and information match the MailItem fields of the same names.
        /// </summary>
        public string receiver;
        public string title;
        public string information;
    }

    [Serializable]
    public class SC_CMD_SEND_MAIL
    {
        public SC_CMD_SEND_MAIL_body body;
    }

    [Serializable]
    public class SC_CMD_SEND_MAIL_body
    {
        public bool result;
        public string errmsg;
    }

    // The bank's queries (the balance to withdraw from, the records); a refusal comes as SC_CMD_QUERY_BANK.
    [Serializable]
    public class CS_CMD_QUERY_BANK
    {
        public int cmd;
        public CS_CMD_QUERY_BANK_body body;
    }

    [Serializable]
    public class CS_CMD_QUERY_BANK_body
    {
        public bool isLobby;
        public string tbcode;
    }

    [Serializable]
    public class SC_CMD_QUERY_BANK
    {
        public SC_CMD_QUERY_BANK_body body;
    }

    [Serializable]
    public class SC_CMD_QUERY_BANK_body
    {
        public bool result;
        public string errmsg;
        public bool isShowInsertBank;
    }

    [Serializable]
    public class SC_CMD_QUERY_BANK_WITHDRAW
    {
        public SC_CMD_QUERY_BANK_WITHDRAW_body body;
    }

    [Serializable]
    public class SC_CMD_QUERY_BANK_WITHDRAW_body
    {
        public long balance;
    }

    [Serializable]
    public class Trans
    {
        /// <summary>
        /// Every Trans field is a string, nominal included, so the amount arrives as text and not
        /// as a long like the chip amounts elsewhere.
        /// </summary>
        public string time;
        public string ket;
        public string nominal;
        public string status;
    }

    [Serializable]
    public class SC_CMD_QUERY_BANK_STATUS
    {
        public SC_CMD_QUERY_BANK_STATUS_body body;
    }

    [Serializable]
    public class SC_CMD_QUERY_BANK_STATUS_body
    {
        public Trans[] trans;
    }

    [Serializable]
    public class CS_CMD_INSERT_BANK
    {
        public int cmd;
        public CS_CMD_INSERT_BANK_body body;
    }

    [Serializable]
    public class CS_CMD_INSERT_BANK_body
    {
        public long amount;
    }

    [Serializable]
    public class SC_CMD_INSERT_BANK
    {
        public SC_CMD_INSERT_BANK_body body;
    }

    [Serializable]
    public class SC_CMD_INSERT_BANK_body
    {
        public bool result;
        public string errmsg;
    }

    // A day's records (the bank's, or the number game's).
    [Serializable]
    public class CS_CMD_QUERY_RECORD_DAY
    {
        public int cmd;
        public CS_CMD_QUERY_RECORD_DAY_body body;
    }

    [Serializable]
    public class CS_CMD_QUERY_RECORD_DAY_body
    {
        /// <summary>
        /// date is a string; page is an int that picks one page of the day's records.
        /// </summary>
        public string date;
        public int page;
    }

    [Serializable]
    public class CS_CMD_ADD_CHIPS
    {
        public int cmd;
        public CS_CMD_ADD_CHIPS_body body;
    }

    [Serializable]
    public class CS_CMD_ADD_CHIPS_body
    {
        /// <summary>
        /// The game is named by its id as a string, like the room messages, and coin is a long.
        /// </summary>
        public string gameid;
        public long coin;
    }
}
