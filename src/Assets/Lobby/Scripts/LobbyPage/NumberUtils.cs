using System.Globalization;

// Amounts in short: below a thousand as they are, above it in K, M or B with at most the decimals given.
public static class NumberUtils
{
    public static string GetShortageNum(long num, int decimals = 2)
    {
        string[] units = { "", "K", "M", "B" };
        double value = num;
        int unit = 0;
        while (unit < units.Length - 1 && System.Math.Abs(value) >= 1000)
        {
            value /= 1000;
            unit++;
        }
        double scale = System.Math.Pow(10, decimals);
        value = System.Math.Truncate(value * scale) / scale;
        return value.ToString(decimals > 0 ? "0." + new string('#', decimals) : "0", CultureInfo.InvariantCulture) + units[unit];
    }
}
