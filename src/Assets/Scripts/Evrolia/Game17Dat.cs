namespace Evrolia
{
    // Game17's fixed data: the keys of the five dragons, in the order of the choice page's buttons.
    internal static class Game17Dat
    {
        /// <summary>
        /// Index i holds key i + 1, so the first button (index 0) maps to "1".
        /// </summary>
        internal static readonly string[] C_CHOICE_DRAGON = { "1", "2", "3", "4", "5" };
    }
}
