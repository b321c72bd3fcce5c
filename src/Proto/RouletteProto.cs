/*
 * Describes the roulette's room and messages for JsonUtility and wraps each game message's body in
 * Game7.SC_MSG_GAME. SC_MSG_GAME.Parse looks up the field that BodyFields names for the
 * sub-command, splices the raw body into a JSON object under that name together with cmd, and lets
 * JsonUtility fill that one field, so the reader switches on cmd and reads the matching member.
 * The entry state and the live messages share historyBallLists and SC_SUBS_GAME_RESULET.
 */
using System;
using Game7;
using UnityEngine;

// The number roulette's protocol (Game7): the room (FixRoomInfo.fixRoomPrivate) and the game messages' bodies
// (JsonUtility shapes). Amounts are chips; times are milliseconds.
namespace RouletteProto
{
    // A bet: its kind (enOddsType), the number that names its area, and its chips.
    [Serializable]
    public class oneBet
    {
        /// <summary>
        /// A plain int here, while CS_SUBS_SEND_BET types it as enOddsType; JsonUtility writes
        /// enums as ints, so both read the same number.
        /// </summary>
        public int betType;
        public int betStart;
        public long betCount;
    }

    [Serializable]
    public class ChairStatus
    {
        public string playerNickName;
        public string playerid;
        public long jetton;
        public oneBet[] notSureBetList;
        public oneBet[] confirmBetLists;
    }

    // The recent balls; for each of them 1 if it was even (evenLists) or big (bigLists), else 0.
    [Serializable]
    public class historyBallLists
    {
        public int[] evenLists;
        public int[] bigLists;
        public int[] balls;
    }

    [Serializable]
    public class GameStatus
    {
        /// <summary>
        /// The round's state; SC_SUBS_GAME_STOP_BET and SC_SUBS_GAME_DEALING carry the same enum as
        /// the round moves on.
        /// </summary>
        public enGameStatus gameStatus;
        public int logicSeq;
        public ChairStatus nowPlayer;
        public historyBallLists bigBallList;
        public string gameUniqueId;
        public oneBet[] allConfirmBetLists;
        /// <summary>
        /// The last round's result, in the same shape as the live result message, sub-command 7.
        /// </summary>
        public SC_SUBS_GAME_RESULET lastResult;
        public int curOpAllSce;
        public int curOpRemainSec;
        public string vedioAddress;
    }

    // The room: limits of the whole table and of each kind, the chips offered, the odds of each kind, and the round.
    [Serializable]
    public class PveRoomRouletteInfo
    {
        public long blindMin;
        public long blindMax;
        public long[] blindShow;
        public float[] odds;
        public long[] blindMinLists;
        public long[] blindMaxLists;
        public GameStatus gameStatus;
    }

    [Serializable]
    public class SC_SUBS_SEND_BET
    {
        public int logicSeq;
        public string playerid;
        public oneBet bet;
        public long totalJetton;
    }

    /// <summary>
    /// Like SC_SUBS_SEND_SAME_GAME, this reply carries an error text and the player's whole new bet
    /// list, not a single bet.
    /// </summary>
    [Serializable]
    public class SC_SUBS_SEND_BET_2X
    {
        public int logicSeq;
        public string playerid;
        public string errorMsg;
        public oneBet[] newBetLists;
    }

    [Serializable]
    public class SC_SUBS_SEND_SAME_GAME
    {
        public int logicSeq;
        public string playerid;
        public string errorMsg;
        public oneBet[] newBetLists;
    }

    [Serializable]
    public class SC_SUBS_SEND_BET_UNDO
    {
        public int logicSeq;
        public string playerid;
        public oneBet[] newBetLists;
    }

    [Serializable]
    public class SC_SUBS_SEND_BET_CLEAR
    {
        public int logicSeq;
        public string playerid;
    }

    [Serializable]
    public class SC_SUBS_SEND_BET_CONFIRM
    {
        public int logicSeq;
        public string playerid;
        public oneBet[] betConfirm;
    }

    [Serializable]
    public class SC_SUBS_BET_ERROR
    {
        public int logicSeq;
        public string errorMsg;
    }

    [Serializable]
    public class SC_SUBS_GAME_START
    {
        public int logicSeq;
        public string gameUniqueId;
        public int waitTime;
        public string vedioAddress;
    }

    [Serializable]
    public class SC_SUBS_GAME_STOP_BET
    {
        public int logicSeq;
        /// <summary>
        /// enGameStatus is Game7's enum and is read as its int.
        /// </summary>
        public enGameStatus gameStatus;
        public string gameUniqueId;
    }

    [Serializable]
    public class SC_SUBS_GAME_DEALING
    {
        public int logicSeq;
        public enGameStatus gameStatus;
        public string gameUniqueId;
    }

    [Serializable]
    public class ResultPlayer
    {
        public string playerid;
        public string nickName;
        public long confirmBet;
        public long bet;
        public long totalJetton;
        public long winLose;
    }

    [Serializable]
    public class WinBet
    {
        public int betType;
        public long winJetton;
    }

    [Serializable]
    public class SC_SUBS_GAME_RESULET
    {
        public int logicSeq;
        public int ball;
        public ResultPlayer nowPlayer;
        public historyBallLists bigBallList;
        public WinBet[] winBet;
    }

    [Serializable]
    public class SC_SUBS_QUERY_HISTORY
    {
        public historyBallLists bigBallList;
    }

    [Serializable]
    public class SC_SUBS_ROOM_BACKLOBBY
    {
        public string levelPlayerId;
        public bool result;
        public long jetton;
        public string reason;
    }

    [Serializable]
    public class RowHistory
    {
        public string periode;
        public string type;
        public long amount;
        public long finalJetton;
        /// <summary>
        /// The same int field that CS_SUBS_QUERY_HISTORY_DETAIL carries.
        /// </summary>
        public int historyUniqueId;
        public string gameId;
        public int roomType;
    }

    [Serializable]
    public class SC_SUBS_QUERY_ROW_HISTORY
    {
        public RowHistory[] his;
    }

    [Serializable]
    public class SC_SUBS_QUERY_HISTORY_Detail
    {
        public oneBet[] betLists;
        public int ball;
        public string gameId;
    }

    [Serializable]
    public class CS_SUBS_SEND_BET
    {
        /// <summary>
        /// Serialized as the enum's int, the same number that the replies' oneBet.betType holds.
        /// </summary>
        public enOddsType betType;
        public int betStart;
        public long betCount;
    }

    [Serializable]
    public class CS_SUBS_QUERY_HISTORY_DETAIL
    {
        public int historyUniqueId;
    }
}

namespace Game7
{
    // A game message of the roulette as the table reads it: its sub-command and the body of that sub-command.
    [Serializable]
    public class SC_MSG_GAME
    {
        /// <summary>
        /// Set by Parse to the sub-command, because the body itself carries none.
        /// </summary>
        public int cmd;
        public RouletteProto.SC_SUBS_SEND_BET betS;
        public RouletteProto.SC_SUBS_SEND_BET_CONFIRM betConfirm;
        public RouletteProto.SC_SUBS_SEND_BET_UNDO betUndo;
        public RouletteProto.SC_SUBS_SEND_BET_CLEAR betClear;
        public RouletteProto.SC_SUBS_SEND_SAME_GAME betSame;
        public RouletteProto.SC_SUBS_SEND_BET_2X gameBet;
        public RouletteProto.SC_SUBS_GAME_RESULET gameRes;
        public RouletteProto.SC_SUBS_GAME_START gameStarted;
        public RouletteProto.SC_SUBS_GAME_STOP_BET gameStop;
        public RouletteProto.SC_SUBS_GAME_DEALING gameDealing;
        public RouletteProto.SC_SUBS_ROOM_BACKLOBBY gameLeave;
        public RouletteProto.SC_SUBS_QUERY_HISTORY gameHistory;
        /// <summary>
        /// gameHistory (13) carries the ball history, gameNewHistory (14) a list of rows, and
        /// gameDetailHistory (15) one past round's bets and ball.
        /// </summary>
        public RouletteProto.SC_SUBS_QUERY_ROW_HISTORY gameNewHistory;
        public RouletteProto.SC_SUBS_QUERY_HISTORY_Detail gameDetailHistory;
        public RouletteProto.SC_SUBS_BET_ERROR betErrorMsg;

        // The field that holds each sub-command's body (sub-command 11 is not used).
        private static readonly string[] BodyFields = { null, "betS", "betConfirm", "betUndo", "betClear", "betSame", "gameBet",
            "gameRes", "gameStarted", "gameStop", "gameDealing", null, "gameLeave", "gameHistory", "gameNewHistory", "gameDetailHistory", "betErrorMsg" };

        /// <summary>
        /// Returns null for a sub-command without a field or for an empty body; otherwise it
        /// returns an object whose cmd and one body field are filled.
        /// </summary>
        public static SC_MSG_GAME Parse(int subcmd, string body)
        {
            // The bounds are tested before indexing, so 0, negatives and 17 or more return null
            // instead of throwing; BodyFields has 17 entries, and index 11 is the only other null
            // slot.
            if (subcmd <= 0 || subcmd >= BodyFields.Length || BodyFields[subcmd] == null || string.IsNullOrEmpty(body))
                return null;
            // The body is inserted unchanged and must itself be a JSON value; for example, subcmd
            // 9 with body {"logicSeq":3} becomes {"cmd":9,"gameStop":{"logicSeq":3}}, which fills
            // gameStop and leaves the other fields null.
            return JsonUtility.FromJson<SC_MSG_GAME>("{\"cmd\":" + subcmd + ",\"" + BodyFields[subcmd] + "\":" + body + "}");
        }
    }
}
