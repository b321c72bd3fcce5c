/*
 * Shows one history round's bets in a panel. Init() wires the close button once. Init(periode,
 * type) opens the panel with its title and no rows. SetData then fills in the ball and one row per
 * bet, each with its kind, number and chips.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Game12
{
    // The bets of one round of the number games' history: the round and its kind, the ball, and each bet with its chips.
    public class UIGame12DataHistroyItem : MonoBehaviour
    {
        // The names of the bet kinds, by RouletteProto.oneBet.betType.
        private static readonly LocKey[] KindKeys = { LocKey.KEY_GAME7_PAYOUT_TYPE_STRAIGHTSINGLE, LocKey.KEY_GAME7_PAYOUT_TYPE_REDBLACK,
            LocKey.KEY_GAME7_PAYOUT_TYPE_SMALLBIG, LocKey.KEY_GAME7_PAYOUT_TYPE_EVENODD, LocKey.KEY_GAME7_PAYOUT_TYPE_DOZEN,
            LocKey.KEY_GAME7_PAYOUT_TYPE_2TO1, LocKey.KEY_GAME7_PAYOUT_TYPE_HEAD, LocKey.KEY_GAME7_PAYOUT_TYPE_BIGEVENODD,
            LocKey.KEY_GAME7_PAYOUT_TYPE_SMALLEVENODD };

        [SerializeField]
        private GameObject mPanelGo;
        [SerializeField]
        private Text mTitleText;
        [SerializeField]
        private Text mBallText;
        [SerializeField]
        private Transform mContent;
        [SerializeField]
        private GameObject mItemPrefab;
        [SerializeField]
        private Button mCloseBtn;

        public void Init()
        {
            mCloseBtn.onClick.AddListener(() => mPanelGo.SetActive(false));
            mPanelGo.SetActive(false);
        }

        // Opens the detail of a round while its bets are asked for.
        public void Init(int periode, string type)
        {
            mTitleText.text = periode + " " + type;
            mBallText.text = string.Empty;
            // Old rows go as the panel opens, so a previous round never shows under the new title.
            ClearItems();
            mPanelGo.SetActive(true);
        }

        public void SetData(RouletteProto.oneBet[] betLists, int ball, string gameId)
        {
            mBallText.text = ball.ToString();
            ClearItems();
            foreach (RouletteProto.oneBet bet in betLists)
            {
                GameObject item = Instantiate(mItemPrefab, mContent);
                item.SetActive(true);
                Text[] texts = item.GetComponentsInChildren<Text>();
                // A bet type outside the table shows as a number: betType 4 reads as the dozen
                // text, and betType 9 as "9".
                string kind = bet.betType >= 0 && bet.betType < KindKeys.Length ? LocManager.GetInstance().GetText(KindKeys[bet.betType]) : bet.betType.ToString();
                // The prefab's first Text takes the kind and start, the second the chips.
                texts[0].text = kind + " " + bet.betStart;
                texts[1].text = GameHelper.GetMoneyStr(bet.betCount);
            }
        }

        private void ClearItems()
        {
            // Destroy takes effect at the end of the frame, so childCount stays fixed while the
            // loop runs and every child is reached.
            for (int i = 0; i < mContent.childCount; i++)
                Destroy(mContent.GetChild(i).gameObject);
        }
    }
}
