using System;
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;

namespace Game7
{
    // The three cloths: numbers 1-24, 1-36, and 0-49 (where the server's ball 50 is 0).
    public enum enTableType { T24, T36, T50 }

    public enum enSceneStatus { HorizontalScreen, VerticalScreen }

    public enum enGameStatus
    {
        enGameState_noStart,
        enGameState_bet,
        enGameState_waitDealing,
        enGameState_dealing,
        enGameState_result,
    }

    // The bet kinds; the number indexes the room's odds, blindMinLists and blindMaxLists.
    public enum enOddsType
    {
        enOdds_straightSingle,
        enOdds_redBlack,
        enOdds_smallBig,
        enOdds_evenOdd,
        enOdds_dozen,
        enOdds_2to1,
        enOdds_head,
        enOdds_bigEvenOdd,
        enOdds_smallEvenOdd,
    }

    // The room types of the lobby (FixRoomInfo.roomtype).
    public enum enRoomType { enRoomType_24ball = 2, enRoomType_36ball = 3, enRoomType_50ball = 4 }

    // The areas outside the numbers (the number areas are 0-59).
    public enum enExternalType
    {
        /// <summary>
        /// The values run on one by one from 60, so Head0 is 73 and ThirdTwelve is 80. A new member
        /// shifts every one after it.
        /// </summary>
        Red = 60, Black, Small, Big, Even, Odd, TwoToOne1, TwoToOne2, TwoToOne3,
        BigEven, BigOdd, SmallEven, SmallOdd, Head0, Head1, Head2, Head3, Head4,
        FirstTwelve, SecondTwelve, ThirdTwelve,
    }

    // One row of the history page.
    public class HistoryData
    {
        public string periode;
        public string type;
        public long amount;
        public long balance;
        public int roomId;
        public bool isAdd;
        public string game;
    }

    // The payout page ({1, odds} a kind) or the limit page ({min, max} a kind); a kind whose second value is 0 is not shown.
    public class PayoutData
    {
        public float[] straight;
        public float[] redblack;
        public float[] smallbig;
        public float[] evenodd;
        public float[] dozen;
        public float[] evenoddbig;
        public float[] evenoddsmall;
        public float[] head;
    }

    // The statistics page: the recent balls, and for each of them 1 if even / big, else 0.
    public class StatisticData
    {
        public int[] evenLst;
        public int[] bigLst;
        public int[] historys;
    }

    public static class UIGame7Config
    {
        // The number a bet's betStart names for each outer area (any number of that area).
        public const int BET_START_RED = 1;
        public const int BET_START_BLACK = 2;
        public const int BET_START_SMALL = 1;
        public const int BET_START_BIG_50 = 25;
        public const int BET_START_BIG_2436 = 19;
        public const int BET_START_EVEN = 2;
        public const int BET_START_ODD = 1;
        public const int BET_START_TWOTOONE1 = 1;
        public const int BET_START_TWOTOONE2 = 2;
        public const int BET_START_TWOTOONE3 = 3;
        /// <summary>
        /// Big starts at 25 on the 50 cloth, so its first even number is 26 and its first odd
        /// number is 25.
        /// </summary>
        public const int BET_START_BIGEVEN_50 = 26;
        public const int BET_START_BIGEVEN_2436 = 20;
        public const int BET_START_BIGODD_50 = 25;
        public const int BET_START_BIGODD_2436 = 19;
        public const int BET_START_SMALLEVEN = 2;
        public const int BET_START_SMALLODD = 1;
        public const int BET_START_HEAD0 = 0;
        public const int BET_START_HEAD1 = 10;
        public const int BET_START_HEAD2 = 20;
        public const int BET_START_HEAD3 = 30;
        public const int BET_START_HEAD4 = 40;
        public const int BET_START_FIRSTTWELVE = 1;
        public const int BET_START_SECONDTWELVE = 13;
        public const int BET_START_THIRDTWELVE = 25;

        // The cloth tilted while the ball is drawn.
        public static readonly Vector2 Table3DPositionH = new Vector2(0f, 60f);
        public static readonly Vector2 Table3DPositionV = new Vector2(0f, 40f);
        public static readonly Vector2 Table3DRotationH = new Vector2(30f, 0f);
        public static readonly Vector3 Table3DScaleH = new Vector3(0.9f, 0.9f, 1f);
        public static readonly Vector3 Table3DScaleV = new Vector3(0.8f, 0.8f, 1f);
        public const float TweenTime = 0.5f;
        public const float TweenShanShuoTime = 0.8f;

        // The red numbers of the 24 and 36 cloths (as on a roulette cloth); the 50 cloth has no colours.
        private static readonly int[] RedNumbers = { 1, 3, 5, 7, 9, 12, 14, 16, 18, 19, 21, 23, 25, 27, 30, 32, 34, 36 };

        public static int GetMaxIndex(enTableType type)
        {
            return type == enTableType.T24 ? 24 : type == enTableType.T36 ? 36 : 50;
        }

        public static Color GetNumberColor(enTableType type, int num)
        {
            if (type == enTableType.T50)
                return Color.blue;
            // Any number not listed, 0 included, is black.
            return Array.IndexOf(RedNumbers, num) >= 0 ? Color.red : Color.black;
        }

        // The last small number.
        public static int GetTableMidNum(enTableType type)
        {
            return type == enTableType.T24 ? 12 : type == enTableType.T36 ? 18 : 24;
        }

        // The column (0-2) of a number, or -1 on the 50 cloth.
        public static int Get2To1Index(enTableType type, int num)
        {
            // Numbers run 1, 2, 3 across a row, so 35 gives 34 % 3 = 1, the middle column.
            return type == enTableType.T50 ? -1 : (num - 1) % 3;
        }

        // The dozen (0-2) of a number on the 36 cloth, its tens (0-4) on the 50 cloth, else -1.
        public static int GetDozenOrHeadIndex(enTableType type, int num)
        {
            if (type == enTableType.T36)
                return (num - 1) / 12;
            if (type == enTableType.T50)
                return (num == 50 ? 0 : num) / 10;
            return -1;
        }

        // A chip amount in short: 500, 2.5K, 10M, 1B.
        public static string GetShortAmount(long value)
        {
            // InvariantCulture keeps the dot as the decimal separator on every device. For
            // example, 1234567 gives 1.23M, and 999999 gives 1000K because the rounding comes
            // after the unit is picked. Negative values stay plain digits.
            if (value >= 1000000000L)
                return (value / 1000000000d).ToString("0.##", CultureInfo.InvariantCulture) + "B";
            if (value >= 1000000L)
                return (value / 1000000d).ToString("0.##", CultureInfo.InvariantCulture) + "M";
            if (value >= 1000L)
                return (value / 1000d).ToString("0.##", CultureInfo.InvariantCulture) + "K";
            return value.ToString();
        }

        // Makes the text's font no larger than maxSize and small enough for the text to fit its width.
        public static void AutoFixTextSize(Text text, int maxSize)
        {
            // Starts from maxSize on each call, so the text can grow back when it gets shorter. It
            // steps down one size at a time to a floor of 1, which is kept even if the text still
            // overflows. sizeDelta.x equals the width only when the anchors do not stretch.
            text.fontSize = maxSize;
            while (text.fontSize > 1 && text.preferredWidth > text.rectTransform.sizeDelta.x)
            {
                text.fontSize--;
            }
        }
    }
}
