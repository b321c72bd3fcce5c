using System.Globalization;

// Numbers as the tables and lists show them.
public static class NumberUtil
{
    // 1234567 → "1,234,567"
    public static string FormatComma(long value)
    {
        return value.ToString("#,0", CultureInfo.InvariantCulture);
    }
}
