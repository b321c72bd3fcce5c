using System.Globalization;

namespace Game
{
    // Coins as the lottery shows them: digits grouped by thousands.
    public static class MoneyAdd
    {
        public static string ConvertMoney(long money)
        {
            return money.ToString("N0", CultureInfo.InvariantCulture);
        }
    }
}
