using UnityEngine;

namespace PointGame
{
    // A seat's chips; ChipType is the mark that a heap of chips carries (the kind of the last bet).
    public class UIPointPlayerChip : MonoBehaviour
    {
        public enum ChipType
        {
            /// <summary>
            /// NONE comes first, so a default or zeroed ChipType reads as no bet.
            /// </summary>
            NONE,
            BIG_BLIND,
            MIN_BLIND,
            CHECK,
            CALL,
            RIASE,
            FOLD,
        }
    }
}
