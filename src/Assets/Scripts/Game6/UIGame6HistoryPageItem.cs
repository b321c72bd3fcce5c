/*
 * Fills one row of the Game6 history list from a history item. Either public entry point copies
 * the item's card values into a list, then writes the row's labels and shows one card image per
 * value. The two entry points behave the same, and neither changes the display when the item has
 * no cards. Each label joins a localized prefix to its value.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Game6
{
    public class UIGame6HistoryPageItem : MonoBehaviour
    {
        /// <summary>
        /// Indexed directly by card value, so every value handed to SetCard must be a valid index
        /// into this array.
        /// </summary>
        [SerializeField]
        private Sprite[] mCardSprite;

        [SerializeField]
        private Image[] mCardImage;

        [SerializeField]
        private Text mPlayerText;

        [SerializeField]
        private Text mTypeText;

        [SerializeField]
        private Text mBetText;

        [SerializeField]
        private Text mScoreText;

        [SerializeField]
        private Text mDateText;

        /// <summary>
        /// Rebuilt on every entry-point call; stays empty when the item's Card array is null.
        /// </summary>
        private List<int> mCardList = null;

        private void Start()
        {
        }

        private void SetInfo()
        {
            // The labels take fixed values, not values from the item passed in.
            mPlayerText.text = "我" + "dsankdjlsndjksahcxznnfosia";
            mTypeText.text = LMMonoSingleton<LocManager>.GetInstance().GetText(LocKey.KEY_GAME6_HISTORYPAGE_TIPE) + LMMonoSingleton<LocManager>.GetInstance().GetText(LocKey.KEY_GAME6_HISTORY_4Kf);
            mBetText.text = LMMonoSingleton<LocManager>.GetInstance().GetText(LocKey.KEY_GAME6_HISTORYPAGE_BET) + GameHelper.GetMoneyStr(20181123);
            mScoreText.text = LMMonoSingleton<LocManager>.GetInstance().GetText(LocKey.KEY_GAME6_HISTORYPAGE_SCORE) + GameHelper.GetMoneyStr(2200);
            mDateText.text = LMMonoSingleton<LocManager>.GetInstance().GetText(LocKey.KEY_GAME6_HISTORYPAGE_DATE) + "8102/9/28";
            // Runs after the text is set so the player label's width fits the new text's preferred
            // width; the height is kept.
            mPlayerText.GetComponent<RectTransform>().sizeDelta = new Vector2(mPlayerText.preferredWidth, mPlayerText.GetComponent<RectTransform>().sizeDelta.y);
        }

        private void OnDestroy()
        {
            mCardSprite = null;
            mCardImage = null;
            mCardList = null;
        }

        private void SetCard(List<int> a)
        {
            for (int i = 0; i < mCardImage.Length; i++)
            {
                // Slots past the card count are hidden. For example, three cards on five images
                // show slots 0 to 2 and hide 3 and 4. Cards past the image count are not shown.
                if (i < a.Count)
                {
                    mCardImage[i].gameObject.SetActive(true);
                    mCardImage[i].sprite = mCardSprite[a[i]];
                }
                else
                {
                    mCardImage[i].gameObject.SetActive(false);
                }
            }
        }

        public void xfm(UIGame6HistoryPage.HistoryItem klo)
        {
            mCardList = new List<int>();
            // With a null Card array, the row keeps whatever it showed before.
            if (klo.Card != null)
            {
                for (int i = 0; i < klo.Card.Length; i++)
                {
                    mCardList.Add(klo.Card[i]);
                }
                SetInfo();
                SetCard(mCardList);
            }
        }

        public void SetHistoryItem(UIGame6HistoryPage.HistoryItem a)
        {
            mCardList = new List<int>();
            if (a.Card != null)
            {
                for (int i = 0; i < a.Card.Length; i++)
                {
                    mCardList.Add(a.Card[i]);
                }
                SetInfo();
                SetCard(mCardList);
            }
        }
    }
}
