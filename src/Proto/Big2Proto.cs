using System;

// The Big2 (game 14) protocol: the room's data in the room-enter reply, and the game messages (cmd 9, gameid "14")
// under their sub-commands, the body's privatedata holding the JSON of the class. Cards are server codes:
// suit block * 16 + rank (1 = A … 13 = K).
namespace Big2Proto
{
    public static class SUBCMD
    {
        public const int DEAL = 1;      // server: the hand dealt to this player
        public const int TURN = 2;      // server: whose turn it is
        public const int PLAY = 3;      // client: play these cards; server: a seat played them
        public const int PASS = 4;      // client: pass; server: a seat passed
        public const int SETTLE = 5;    // server: the hand's result
        public const int CHAT = 6;      // client: send a chat; server: a seat's chat
    }

    // roomInfo.fixRoomPrivate of the room-enter reply
    [Serializable]
    public class FixRoomBig2Info
    {
        public long smallStake;
        public SC_SUBS_GAME_STATUS gameStatus;
    }

    [Serializable]
    public class SC_SUBS_GAME_STATUS
    {
        public ChairStatus[] chairs;
    }

    [Serializable]
    public class ChairStatus
    {
        public int chair;
        public bool isPlaying;
        public int playerAction;
        public int[] playCardList;
        public int cardCount;
    }

    [Serializable]
    public class SC_SUBS_DEAL
    {
        public int[] cards;
    }

    [Serializable]
    public class SC_SUBS_TURN
    {
        public int chair;
        public int time;
        public bool newRound;
        public int mustCard;
    }

    [Serializable]
    public class SC_SUBS_PLAY
    {
        public int chair;
        public int[] cards;
        public int cardType;
        public int leftCount;
    }

    [Serializable]
    public class SC_SUBS_PASS
    {
        public int chair;
    }

    [Serializable]
    public class SettleInfo
    {
        public int chair;
        public long winCoin;
        public long coin;
    }

    [Serializable]
    public class SC_SUBS_SETTLE
    {
        public SettleInfo[] results;
    }

    [Serializable]
    public class CS_SUBS_PLAY
    {
        public int[] cards;
    }

    [Serializable]
    public class CS_SUBS_CHAT
    {
        public bool isEmo;
        public string key;
    }

    [Serializable]
    public class SC_SUBS_CHAT
    {
        public int chair;
        public bool isEmo;
        public string key;
    }
}
