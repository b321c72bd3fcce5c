/*
 * Holds the seven-poker request and reply shapes for JsonUtility and a parser that picks the reply
 * type by sub-command. GameMessageData.Parse fills only the field that matches the number it knows
 * and always returns an object, so readers switch on cmd and use that field. The compare-result
 * class is shared by the room's status and by sub-commands 7 and 8.
 */
using System;
using UnityEngine;

// Game6's protocol (seven poker, one player against the machine): the room's state in the enter reply's
// fixRoomPrivate, the requests (sub-commands) and the game messages (the same numbers, in privatedata).
namespace Poker7Proto
{
    /// <summary>
    /// Declaration order gives the ints on the wire, 0 to 11: four rounds, each a wait for a bet
    /// followed by dealing, then the compare states; inserting a member shifts every later value.
    /// </summary>
    public enum GameStateType
    {
        enGameState_Null,
        enGameState_waitBet_1,
        enGameState_sendCard_1,
        enGameState_waitBet_2,
        enGameState_sendCard_2,
        enGameState_waitBet_3,
        enGameState_sendCard_3,
        enGameState_waitBet_4,
        enGameState_sendCard_4,
        enGameState_waitCompareCard,
        enGameState_CompareCard,
        enGameState_CompareCard_2,
    }

    [Serializable]
    public class PveRoomPoker7Info
    {
        public int blind;
        public int coinToCash;
        public int callInCoin;
        public SC_SUBS_GAME_STATUS gameStatus;
    }

    [Serializable]
    public class ChairStatus
    {
        public string playerid;
        public string playerNickName;
        public int[] holeCards;
        public long totalJetton;
        public long allPacketJetton;
        public int[] betLists;
        public int fullSet;
        public long jpWin;
        public long murniWin;
        public long winJetton;
        public long fullWin;
        public long shadowWin;
    }

    [Serializable]
    public class SC_SUBS_GAME_STATUS
    {
        public int logicSeq;
        public ChairStatus nowPlayer;
        public int gameUniqueId;
        public int[] mWinGet;
        public int[] bBet;
        public GameStateType gameStatus;
        /// <summary>
        /// Reuses the compare-result class, the same one sub-commands 7 and 8 parse into.
        /// </summary>
        public SC_SUBS_COMP_CARDS_RES gameResult;
        public int fullSet;
    }

    [Serializable]
    public class SC_SUBS_SEND_BET
    {
        public int logicSeq;
        public int betType;
        public int[] betLists;
        public long totalJetton;
        public long allPacketJetton;
        public int mGameState;
        public int[] murniWinGet;
    }

    [Serializable]
    public class SC_SUBS_SET_FULL
    {
        public int logicSeq;
        public int card;
    }

    [Serializable]
    public class SC_SUBS_GAME_START
    {
        public int logicSeq;
        public ChairStatus nowPlayer;
        public int gameUniqueId;
        public int[] murniWinGet;
        public GameStateType gameStatus;
    }

    [Serializable]
    public class SC_SUBS_SEND_HAND_CARD
    {
        public int logicSeq;
        public int[] cardList;
    }

    [Serializable]
    public class SC_SUBS_CALL_IN
    {
        public int logicSeq;
        public long nowCoin;
        public long allPacketJetton;
    }

    [Serializable]
    public class SC_SUBS_COMP_CARDS_RES
    {
        public int logicSeq;
        public int[] cardList;
        public int[] ShowKeyCard;
        public int cardType;
        public int jPCardType;
        public ChairStatus nowPlayer;
    }

    [Serializable]
    public class SC_SUBS_REFRESH_BALANCE
    {
        public int logicSeq;
        public long allPacketJetton;
    }

    [Serializable]
    public class SC_SUBS_ROOM_BACKLOBBY
    {
        public bool result;
        public string reason;
        public string levelPlayerId;
        public long jetton;
    }

    [Serializable]
    public class CS_SUBS_SET_FULL
    {
        public int card;
    }

    [Serializable]
    public class CS_SUBS_CALL_IN
    {
        public long nowCoin;
        public int callCoinCount;
    }

    [Serializable]
    public class CS_SUBS_SEND_BET
    {
        public int betType;
    }

    // The machine list's history request (sub-command 16) and its reply: the machine's past hands.
    [Serializable]
    public class CS_SUBS_QUERY_HISTORY
    {
        public int roomId;
    }

    [Serializable]
    public class SC_SUBS_QUERY_HISTORY
    {
        /// <summary>
        /// The element type is a UI class of Game6, so JsonUtility fills it only if that class is
        /// serializable, with public fields matching the reply.
        /// </summary>
        public Game6.UIGame6HistoryPage.HistoryItem[] list;
    }

    // A game message for the table: its sub-command (cmd) and the one message that it carries.
    public class GameMessageData
    {
        public int cmd;
        public SC_SUBS_CALL_IN callIn;
        public SC_SUBS_SET_FULL setFull;
        public SC_SUBS_SEND_BET sendBet;
        public SC_SUBS_SEND_HAND_CARD handCard;
        public SC_SUBS_COMP_CARDS_RES compCards;
        public SC_SUBS_COMP_CARDS_RES compCards2;
        public SC_SUBS_GAME_START gameStart;
        public SC_SUBS_GAME_STATUS gameStatus;
        public SC_SUBS_REFRESH_BALANCE refreshBalance;
        public SC_SUBS_ROOM_BACKLOBBY backLobby;
        public SC_SUBS_QUERY_HISTORY history;

        /// <summary>
        /// Builds a message with cmd set and at most one body field parsed from json, which is
        /// parsed as given, so the caller passes the body's privatedata text.
        /// </summary>
        public static GameMessageData Parse(int cmd, string json)
        {
            GameMessageData d = new GameMessageData();
            d.cmd = cmd;
            switch (cmd)
            {
                // Sub-commands 1 and 2 share the call-in reply, and 4 and 5 the bet reply, so a
                // reader tells each pair apart only by cmd.
                case 1:
                case 2:
                    d.callIn = JsonUtility.FromJson<SC_SUBS_CALL_IN>(json);
                    break;
                case 3:
                    d.setFull = JsonUtility.FromJson<SC_SUBS_SET_FULL>(json);
                    break;
                case 4:
                case 5:
                    d.sendBet = JsonUtility.FromJson<SC_SUBS_SEND_BET>(json);
                    break;
                case 6:
                    d.handCard = JsonUtility.FromJson<SC_SUBS_SEND_HAND_CARD>(json);
                    break;
                // 7 and 8 parse the same class into different fields, compCards and compCards2, so
                // which field is set tells which one arrived.
                case 7:
                    d.compCards = JsonUtility.FromJson<SC_SUBS_COMP_CARDS_RES>(json);
                    break;
                case 8:
                    d.compCards2 = JsonUtility.FromJson<SC_SUBS_COMP_CARDS_RES>(json);
                    break;
                case 9:
                    d.gameStart = JsonUtility.FromJson<SC_SUBS_GAME_START>(json);
                    break;
                case 10:
                    d.gameStatus = JsonUtility.FromJson<SC_SUBS_GAME_STATUS>(json);
                    break;
                // 11, 12, 14, and any number below 1 or above 16, match no case: the result has
                // only cmd set and every body null, instead of being a null result.
                case 13:
                    d.backLobby = JsonUtility.FromJson<SC_SUBS_ROOM_BACKLOBBY>(json);
                    break;
                case 15:
                    d.refreshBalance = JsonUtility.FromJson<SC_SUBS_REFRESH_BALANCE>(json);
                    break;
                case 16:
                    d.history = JsonUtility.FromJson<SC_SUBS_QUERY_HISTORY>(json);
                    break;
            }
            return d;
        }
    }
}
