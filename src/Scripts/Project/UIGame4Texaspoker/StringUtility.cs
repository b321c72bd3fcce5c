using System.Globalization;

public static class StringUtility
{
    // Chips as the tables show them: 1,250,000.
    public static string ChipsFormat(long amount)
    {
        return amount.ToString("#,0", CultureInfo.InvariantCulture);
    }
}
