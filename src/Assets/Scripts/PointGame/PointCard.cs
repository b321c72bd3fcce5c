namespace PointGame
{
    // The domino point game's hands: four tiles (a tile "ab" has a and b pips, a <= b) played as two pairs, each
    // worth its pips modulo 10; 9 and 9 is a QiuQiu. Four doubles, few pips (9 or less) and many (38 or more) are
    // the special hands.
    public static class PointCard
    {
        /// <summary>
        /// Returns an empty string unless there are exactly four tiles. The special hands are
        /// checked first, in the order twin, small, big, so four low doubles such as 00, 00, 11, 11
        /// (4 pips) name TWIN rather than SMALL.
        /// </summary>
        public static string GetCardLevelName(int[] handCards)
        {
            if (handCards == null || handCards.Length != 4)
            {
                return string.Empty;
            }
            int total = 0;
            int doubles = 0;
            foreach (int card in handCards)
            {
                // Tile 36 adds 3 + 6 = 9 pips. A double has equal digits, as 44.
                total += card / 10 + card % 10;
                doubles += card / 10 == card % 10 ? 1 : 0;
            }
            if (doubles == 4)
            {
                return "TWIN";
            }
            if (total <= 9)
            {
                return "SMALL";
            }
            if (total >= 38)
            {
                return "BIG";
            }
            // Tile 0 is paired with each other tile in turn, and the remaining two tiles form the
            // second pair. These three splits cover every way to halve four tiles. Every score
            // beats the start value of -1, so a hand that is not special always gets a name.
            int best = -1;
            string name = string.Empty;
            for (int i = 1; i < 4; i++)
            {
                int a = Points(handCards[0]) + Points(handCards[i]);
                // b must be taken from a's full pip sum, before a is reduced modulo 10.
                int b = (total - a) % 10;
                a %= 10;
                // A split scores its higher pair times ten plus its lower one, so the higher pair
                // ranks first. With 12, 36, 45, 06 (3, 9, 9 and 6 pips, 27 in all) the splits give
                // 52, 52 and 98, so the name is "9-8". On a tie the earlier split is kept.
                if (System.Math.Max(a, b) * 10 + System.Math.Min(a, b) > best)
                {
                    best = System.Math.Max(a, b) * 10 + System.Math.Min(a, b);
                    name = best == 99 ? "QIUQIU" : best / 10 + "-" + best % 10;
                }
            }
            return name;
        }

        private static int Points(int card)
        {
            return card / 10 + card % 10;
        }
    }
}
