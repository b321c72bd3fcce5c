using System;

// The domino point game (game "5", four tiles a player, Texas-style betting): the room's settings, the game
// messages (sub-commands of CMD_GAME_MESSAGE) and the hand history's seats.
namespace DominoProto
{
    public enum EnMessageSubId
    {
        SUBS_SITDOWN = 1,
        SUBS_LEAVE = 2,
        SUBS_GAME_START = 3,
        SUBS_SEND_BET = 4,
        SUBS_POT = 5,
        SUBS_LAST_CARD = 6,
        SUBS_COMP_CARDS_RES = 7,
        SUBS_SHOW_LAST_CARD = 16,
    }

    // A bet's kind, as the server names it (hisMemberInfo.betState 1: folded).
    public enum eTPBetState
    {
        enTPBetState_NONE,
        enTPBetState_FOLD,
        enTPBetState_CHECK,
        enTPBetState_CALL,
        enTPBetState_BET,
        enTPBetState_RAISE,
        enTPBetState_ALLIN,
        enTPBetState_SMALLBLIND,
        enTPBetState_BIGBLIND,
    }

    // The room's settings in the room's fixRoomPrivate: its seats and the chips that a player may bring.
    [Serializable]
    public class FixRoomTexasInfo
    {
        public int maxPlayer;
        public long minGold;
        public long maxGold;
    }

    [Serializable]
    public class ChairStatus
    {
        public bool bIsSet;
        public string playerNickName;
        public long totalJetton;
        public bool isPlaying;
    }

    [Serializable]
    public class hisMemberInfo
    {
        public int iChairId;
        public bool bIsSet;
        public string name;
        public string icon;
        public long winJetton;
        public long feeJetton;
        public int betState;
        public int[] handCards;
    }

    // The client asks to see its own last tile.
    [Serializable]
    public class CS_SUBS_SHOW_LAST_CARD
    {
    }

    // Whose turn it is next, and the time (ms) left of the time that a turn has.
    [Serializable]
    public class TurnInfo
    {
        public int chair = -1;
        public int leftTime;
        public int totalTime;
    }

    [Serializable]
    public class SC_SUBS_SITDOWN
    {
        public int logicSeq;
        public ClientProto.RoomMember member;
    }

    [Serializable]
    public class SC_SUBS_LEAVE
    {
        public int logicSeq;
        public int chair;
        public long betJetton;
    }

    // A bet: the chair's stack after it and the chair's bet in this round.
    [Serializable]
    public class SC_SUBS_SEND_BET
    {
        public int logicSeq;
        public int chair;
        public eTPBetState betState;
        public long totalJetton;
        public long betJetton;
        public TurnInfo turn;
    }

    // A hand starts: the dealer, the chairs dealt three tiles each, the player's own tiles, the blinds.
    [Serializable]
    public class SC_SUBS_GAME_START
    {
        public int logicSeq;
        public int dealer;
        public int[] chairs;
        public int[] handCards;
        public SC_SUBS_SEND_BET[] blinds;
        public TurnInfo turn;
    }

    // A betting round ends: the bets go to the pots (the main pot, then the side pots).
    [Serializable]
    public class SC_SUBS_POT
    {
        public int logicSeq;
        public long[] pots;
    }

    // The fourth tile, face down, to each chair still in the hand.
    [Serializable]
    public class SC_SUBS_LAST_CARD
    {
        public int logicSeq;
        public int[] chairs;
        public TurnInfo turn;
    }

    [Serializable]
    public class SC_SUBS_SHOW_LAST_CARD
    {
        public int logicSeq;
        public int chair;
        public int card;
    }

    // A player's tiles at the show-down.
    [Serializable]
    public class CmpPlayer
    {
        public int iChairId;
        public int[] handCards;
    }

    // A pot's winner: the win, the stack after it and the fee taken.
    [Serializable]
    public class PotCmpRes
    {
        public int iChairId;
        public long winJetton;
        public long totalJetton;
        public long feeJetton;
        public int winNoticeType;
    }

    [Serializable]
    public class SC_SUBS_COMP_CARDS_RES
    {
        public int logicSeq;
        public CmpPlayer[] players;
        public PotCmpRes[] winners;
    }

    // A game message as the table reads it (event 9): its sub-command and the message of that sub-command.
    public class MessageDetail
    {
        public int SubCmd;
        public SC_SUBS_SITDOWN sitDown;
        public SC_SUBS_LEAVE leave;
        public SC_SUBS_GAME_START gameStart;
        public SC_SUBS_SEND_BET sendBet;
        public SC_SUBS_POT pot;
        public SC_SUBS_LAST_CARD lastCard;
        public SC_SUBS_SHOW_LAST_CARD showLastCard;
        public SC_SUBS_COMP_CARDS_RES compCards;

        public static MessageDetail FromGameMessage(ClientProto.SC_CMD_GAME_MESSAGE msg)
        {
            string data = msg.body.privatedata;
            MessageDetail detail = new MessageDetail { SubCmd = msg.subcmd };
            switch ((EnMessageSubId)msg.subcmd)
            {
                case EnMessageSubId.SUBS_SITDOWN: detail.sitDown = UnityEngine.JsonUtility.FromJson<SC_SUBS_SITDOWN>(data); break;
                case EnMessageSubId.SUBS_LEAVE: detail.leave = UnityEngine.JsonUtility.FromJson<SC_SUBS_LEAVE>(data); break;
                case EnMessageSubId.SUBS_GAME_START: detail.gameStart = UnityEngine.JsonUtility.FromJson<SC_SUBS_GAME_START>(data); break;
                case EnMessageSubId.SUBS_SEND_BET: detail.sendBet = UnityEngine.JsonUtility.FromJson<SC_SUBS_SEND_BET>(data); break;
                case EnMessageSubId.SUBS_POT: detail.pot = UnityEngine.JsonUtility.FromJson<SC_SUBS_POT>(data); break;
                case EnMessageSubId.SUBS_LAST_CARD: detail.lastCard = UnityEngine.JsonUtility.FromJson<SC_SUBS_LAST_CARD>(data); break;
                case EnMessageSubId.SUBS_SHOW_LAST_CARD: detail.showLastCard = UnityEngine.JsonUtility.FromJson<SC_SUBS_SHOW_LAST_CARD>(data); break;
                case EnMessageSubId.SUBS_COMP_CARDS_RES: detail.compCards = UnityEngine.JsonUtility.FromJson<SC_SUBS_COMP_CARDS_RES>(data); break;
                default: return null;
            }
            return detail;
        }
    }
}
