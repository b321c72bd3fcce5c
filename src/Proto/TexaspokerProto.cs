using System;

// The Texas hold'em protocol (game "4"), as far as the lobby's hand history reads it.
namespace TexaspokerProto
{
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

    // A seat in a past hand: who sat there, whether they played (betState 1: folded), their cards and result.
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
}
