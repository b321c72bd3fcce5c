using System;
using UnityEngine;

// The Texas hold'em protocol (game "4"): the table's game messages, CMD_GAME_MESSAGE with a sub-command and the
// message as JSON in body.privatedata (JsonUtility shapes). Chairs are the server's seat numbers, cards are
// numbers (1-13 diamonds, 17-29 hearts, 33-45 clubs, 49-61 spades).
namespace TexaspokerProto
{
    // A player's action, as the server names it.
    public enum eTPBetState
    {
        enTPBetState_BIGBLIND,
        enTPBetState_SMALLBLIND,
        enTPBetState_CHECK,
        enTPBetState_CALL,
        enTPBetState_BET,
        enTPBetState_RAISE,
        enTPBetState_ALLIN,
        enTPBetState_FOLD,
        enTPBetState_BIGBLIND_NEWPLAYER,
    }

    // The sub-commands of the server's game messages.
    public static class SubCmd
    {
        public const int GAME_START = 1;
        public const int BET = 2;
        public const int TURN = 3;
        public const int GAME_RESULT = 4;
        public const int LEAVE = 5;
        public const int CHAT = 6;
    }

    // A game message as the lobby hands it to the table (event 9).
    public class GameMessage
    {
        public int subcmd;
        public string privatedata;

        public GameMessage(int subcmd, string privatedata)
        {
            this.subcmd = subcmd;
            this.privatedata = privatedata;
        }

        public T Parse<T>()
        {
            return JsonUtility.FromJson<T>(privatedata);
        }
    }

    // A hand begins: the dealer button, the chairs that play and my two hole cards (none while I watch).
    [Serializable]
    public class SC_SUBS_GAME_START
    {
        public int logicSeq;
        public int button;
        public int[] playChairs;
        public int[] handCards;
    }

    // A player acted: the chips put in by this action and the stack left.
    [Serializable]
    public class SC_SUBS_BET
    {
        public int logicSeq;
        public int chair;
        public eTPBetState betState;
        public long betJetton;
        public long jetton;
    }

    // A player's turn: the seconds already used of the seconds allowed.
    [Serializable]
    public class SC_SUBS_TURN
    {
        public int logicSeq;
        public int chair;
        public int useTime;
        public int totalTime;
    }

    // A player at the showdown: the hole cards and the five cards of the best hand.
    [Serializable]
    public class CmpPlayer
    {
        public int chair;
        public int[] holeCards;
        public int[] cardList;
    }

    // A pot's winner: the chips won (after the fee), the fee, the kind of win and the winning five cards.
    [Serializable]
    public class PotCmpRes
    {
        public int winChair;
        public long winJetton;
        public long feeJetton;
        public int winNoticeType;
        public int[] bestCards;
    }

    [Serializable]
    public class SC_SUBS_GAME_RESULT
    {
        public int logicSeq;
        public CmpPlayer[] players;
        public PotCmpRes[] pots;
    }

    // A player left the table; the chips bet this round stay on it.
    [Serializable]
    public class SC_SUBS_LEAVE
    {
        public int logicSeq;
        public int chair;
        public long turnJetton;
    }

    // A chat line from a seat.
    [Serializable]
    public class SC_SUBS_CHAT
    {
        public int chair;
        public string text;
    }

    // A seat in a hand of the history (betState 1: folded).
    [Serializable]
    public class hisMemberInfo
    {
        public int iChairId;
        public bool bIsSet;
        public bool bIsPlay;
        public string name;
        public string icon;
        public long winJetton;
        public long feeJetton;
        public int betState;
        public int[] handCards;
    }

    // A past hand (one string of the reply to CS_CMD_QUERY_GAMEHISTORY): its table, blinds, public cards, the
    // seat of the dealer button and of the player, and each seat's result. time is in seconds since 1970.
    [Serializable]
    public class GameHistory
    {
        public string uniqueId;
        public int roomId;
        public int roomType;
        public int mxPlayer;
        public int smallBlindCount;
        public int bigBlindCount;
        public long JackPot;
        public int[] publicCardList;
        public int selfChair;
        public hisMemberInfo[] memList;
        public int Button;
        public int time;
    }
}
