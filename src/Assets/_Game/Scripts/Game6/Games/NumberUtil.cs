// Numbers as the tables show them.
public static class NumberUtil
{
    public static string FormatComma(long value)
    {
        return value.ToString("#,0", System.Globalization.CultureInfo.InvariantCulture);
    }

    public static string FormatCommaInt(int value)
    {
        return FormatComma(value);
    }
}
