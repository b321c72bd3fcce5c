// Number formats of the pages.
public static class GeneralHelper
{
    // An amount with its thousands separated: 1,234,567.
    public static string GetInsertString(long value)
    {
        return value.ToString("#,0", System.Globalization.CultureInfo.InvariantCulture);
    }
}
