/*
 * Describes the Birds Party messages as JsonUtility shapes and turns a game message into one of
 * them. MessageDetail.FromGameMessage reads the message's subcmd, parses privatedata into the
 * single field that sub-command names and leaves the rest null, so a reader checks SubCmd or the
 * non-null field.
 */
using System;

// Game21, Birds Party: the game messages (sub-commands of CMD_GAME_MESSAGE for game "21") and the table's state.
namespace BirdsPartyProto
{
    /// <summary>
    /// Values 4 to 9 have no member here, so FromGameMessage returns null for them.
    /// </summary>
    public enum EnMessageSubId
    {
        SUBS_GAME_START = 1,
        SUBS_GAME_SMALLGAME_START = 2,
        SUBS_LEAVE = 3,
        SUBS_BROAD_CHANGE_BET = 10,
        SUBS_REFRESH_BALANCE = 11,
    }

    /// <summary>
    /// JsonUtility reads and writes enums as their ints, so these are 0, 1 and 2 in declaration
    /// order on the wire; inserting a member shifts the later values.
    /// </summary>
    public enum EnGameStatus
    {
        enGameState_Init,
        enGameState_In_CommonGame,
        enGameState_In_SmallGame,
    }

    /// <summary>
    /// TableInfo.playerState is a plain int; cast it to compare it with these members.
    /// </summary>
    public enum EnPlayerStatus
    {
        enPlayerState_None,
        enPlayerState_Init,
        enPlayerState_Sit,
        enPlayerState_Playing_CommonGame_Show,
        enPlayerState_Playing_Small_Game_Show,
        enPlayerState_OffLine,
    }

    [Serializable]
    public class CS_SUBS_GAME_START
    {
        public int LineCount;
        public int iBet;
        public bool bIsAuto;
    }

    [Serializable]
    public class CS_SUBS_BROAD_CHANGE_BET
    {
        public int bet;
    }

    [Serializable]
    public class SymbolInfo
    {
        public int posx;
        public int posy;
        public int symbol;
    }

    /// <summary>
    /// Each entry pairs a win amount with the positions, by posx and posy, listed in allPoint.
    /// </summary>
    [Serializable]
    public class DelSymbolList
    {
        public long winScore;
        public SymbolInfo[] allPoint;
    }

    [Serializable]
    public class SC_SUBS_GAME_START
    {
        public int logicSeq;
        public int lastStage;
        public int curStage;
        public long iTotalWinScore;
        public long curJetton;
        public bool bHaveSmallGame;
        public int iBet;
        public int curStageSymbol;
        public int curStageSymbolCnt;
        public int curStageSymbolTotal;
        public int freeGameOverride;
        public string periode;
        public SymbolInfo[] allSymbol;
        public DelSymbolList[] delInfo;
    }

    [Serializable]
    public class SC_SUBS_GAME_SMALLGAME_START
    {
        public int logicSeq;
        public long iTotalWinScore;
        public int curUseFreeTimes;
        public int curTotalFreeTimes;
        public bool bAddSmallGame;
        public int curStageSymbol;
        public int curStageSymbolCnt;
        public int curStageSymbolTotal;
        public int curStage;
        public int freeGameOverride;
        public long curJetton;
        public SymbolInfo[] allSymbol;
        public DelSymbolList[] delInfo;
    }

    [Serializable]
    public class SC_SUBS_LEAVE
    {
        public string levelPlayerId;
        public bool result;
        public long jetton;
        public string reason;
        public bool bMustOut;
    }

    [Serializable]
    public class SC_SUBS_BROAD_CHANGE_BET
    {
        public int logicSeq;
        public int bet;
    }

    [Serializable]
    public class SC_SUBS_REFRESH_BALANCE
    {
        public int logicSeq;
        public long allPacketJetton;
    }

    [Serializable]
    public class StageInfo
    {
        /// <summary>
        /// The same four stage values that SC_SUBS_GAME_START and SC_SUBS_GAME_SMALLGAME_START
        /// carry as flat fields, grouped here for the table's state.
        /// </summary>
        public int curStage;
        public int curStageSymbol;
        public int curStageSymbolCnt;
        public int curStageSymbolTotal;
    }

    // The table's state in the room's fixRoomPrivate.
    [Serializable]
    public class TableInfo
    {
        public int logicSeq;
        public int roomType;
        public int betCnt;
        public StageInfo stageInfo;
        public int[] betArry;
        public EnGameStatus gameStatus;
        public int playerState;
        public string sceneInfo;
        public string gameUniqueId;
        public string lastSubMessage;
    }

    [Serializable]
    public class FreeGame_Scene
    {
        public long totalWin;
        public int curFreeTimes;
        public int TotalFreeTimes;
    }

    // A game message as the table reads it (event 9): its sub-command and the message of that sub-command.
    public class MessageDetail
    {
        public int SubCmd;
        public SC_SUBS_GAME_START startMsg;
        public SC_SUBS_GAME_SMALLGAME_START smallGameMsg;
        public SC_SUBS_LEAVE leaveMsg;
        public SC_SUBS_BROAD_CHANGE_BET changeBet;
        public SC_SUBS_REFRESH_BALANCE refreshBalance;

        /// <summary>
        /// Returns a detail with SubCmd and exactly one message field filled, or null when the
        /// sub-command is not one of the five in EnMessageSubId.
        /// </summary>
        public static MessageDetail FromGameMessage(ClientProto.SC_CMD_GAME_MESSAGE msg)
        {
            // msg.body is dereferenced without a check, so a message with no body throws
            // NullReferenceException here.
            string data = msg.body.privatedata;
            MessageDetail detail = new MessageDetail { SubCmd = msg.subcmd };
            // Casting any int to the enum succeeds; numbers without a member reach default, e.g.
            // subcmd 7 returns null instead of a detail with only SubCmd set.
            switch ((EnMessageSubId)msg.subcmd)
            {
                // The JSON keys must match these classes' public field names; keys with no
                // matching field are ignored and missing ones keep their defaults.
                case EnMessageSubId.SUBS_GAME_START: detail.startMsg = UnityEngine.JsonUtility.FromJson<SC_SUBS_GAME_START>(data); break;
                case EnMessageSubId.SUBS_GAME_SMALLGAME_START: detail.smallGameMsg = UnityEngine.JsonUtility.FromJson<SC_SUBS_GAME_SMALLGAME_START>(data); break;
                case EnMessageSubId.SUBS_LEAVE: detail.leaveMsg = UnityEngine.JsonUtility.FromJson<SC_SUBS_LEAVE>(data); break;
                case EnMessageSubId.SUBS_BROAD_CHANGE_BET: detail.changeBet = UnityEngine.JsonUtility.FromJson<SC_SUBS_BROAD_CHANGE_BET>(data); break;
                case EnMessageSubId.SUBS_REFRESH_BALANCE: detail.refreshBalance = UnityEngine.JsonUtility.FromJson<SC_SUBS_REFRESH_BALANCE>(data); break;
                default: return null;
            }
            return detail;
        }
    }
}
