/*
 * Places the box at the given position and fills in its limits and odds; Close hides it.
 */
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;

namespace Game7
{
    // Shown while a bet area is held down, where it is held: the area's limits and odds.
    public class UIGame7FloatingBox : MonoBehaviour
    {
        [SerializeField]
        private GameObject mBoxGo;
        [SerializeField]
        private Text mMinText;
        [SerializeField]
        private Text mMaxText;
        [SerializeField]
        private Text mOddsText;

        public void Show(Vector3 pos, long min, long max, float odds, bool vertical)
        {
            mBoxGo.transform.position = pos;
            mMinText.text = UIGame7Config.GetShortAmount(min);
            mMaxText.text = UIGame7Config.GetShortAmount(max);
            // A negative odds leaves the odds text blank; otherwise 35 reads "1:35" and 0.5 reads
            // "1:0.5", the same in every culture.
            mOddsText.text = odds < 0 ? string.Empty : "1:" + odds.ToString(CultureInfo.InvariantCulture);
            mBoxGo.SetActive(true);
        }

        public void Close()
        {
            mBoxGo.SetActive(false);
        }
    }
}
