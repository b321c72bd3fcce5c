/*
 * Builds the three statistics texts from a StatisticData or, lacking one, from the root's
 * BigballList; Init blanks them.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace Game7
{
    // The statistics page: the recent balls, how many were even and odd, and how many small and big.
    public class UIGame7DataStatistic : UIGame7DataBase
    {
        [SerializeField]
        private Text mBallsText;
        [SerializeField]
        private Text mEvenOddText;
        [SerializeField]
        private Text mSmallBigText;

        public void Init()
        {
            mBallsText.text = string.Empty;
            mEvenOddText.text = string.Empty;
            mSmallBigText.text = string.Empty;
        }

        // A StatisticData, or null for the room's recent balls.
        public void SetData(object data)
        {
            StatisticData sd = data as StatisticData;
            // Any other object, null included, reads the root's BigballList; if that is null too,
            // the texts keep what they showed.
            if (sd == null)
            {
                RouletteProto.historyBallLists lists = UIGame7Root.Instance.BigballList;
                if (lists == null)
                    return;
                sd = new StatisticData { evenLst = lists.evenLists, bigLst = lists.bigLists, historys = lists.balls };
            }
            bool t50 = UIGame7Root.Instance.CurTableType == enTableType.T50;
            // On the 50 cloth the server's ball 50 is written 0, e.g. balls 7, 50, 12 read "7 0
            // 12".
            mBallsText.text = sd.historys == null ? string.Empty : string.Join(" ", sd.historys.Select(b => t50 && b == 50 ? 0 : b));
            // Even comes first and odd second, e.g. evenLst {1, 0, 1} gives "2 : 1"; the next text
            // puts small (the 0s of bigLst) first.
            mEvenOddText.text = Count(sd.evenLst, 1) + " : " + Count(sd.evenLst, 0);
            mSmallBigText.text = Count(sd.bigLst, 0) + " : " + Count(sd.bigLst, 1);
        }

        private static int Count(int[] list, int value)
        {
            // A null list counts 0.
            return list == null ? 0 : list.Count(v => v == value);
        }
    }
}
