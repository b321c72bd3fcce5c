namespace Game21
{
    // Birds Party's constants: the levels (the free game plays as level MaxLevel + 1) and the timings.
    static class Game21Const
    {
        internal const int MaxLevel = 3;
        internal const float SpinBtnInterval = 1f;
        internal const float WaitTime = 1f;

        // Level 1 has 4 columns, each level one more.
        internal static int GetColumnCount(int level)
        {
            // Out-of-range levels are clamped: 0 gives 4 columns, and the free game (level 4)
            // gives 6, the same as level 3.
            return UnityEngine.Mathf.Clamp(level, 1, MaxLevel) + 3;
        }
    }
}
