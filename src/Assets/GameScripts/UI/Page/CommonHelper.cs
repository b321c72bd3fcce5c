// Number formats shown to the player.
public static class CommonHelper
{
    // A gold amount with its thousands separated by commas, as the store's chip names show it.
    public static string CalcGoldShow(long gold)
    {
        return gold.ToString("#,0", System.Globalization.CultureInfo.InvariantCulture);
    }
}
