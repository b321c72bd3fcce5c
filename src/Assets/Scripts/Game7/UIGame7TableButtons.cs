/*
 * MyStart wires each button to the root once, and Init then fills the chip buttons with the room's
 * amounts. Picking a chip, from the list or the keypad, goes through SelectChip, which hands the
 * value to the root and moves the Select mark. SetStartBetButtonShow, SetMidBetButtonShow and
 * SetEndBetButtonShow switch which bet buttons can be pressed.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Game7
{
    // The buttons under the table: the chips (the room's, and one the player types on the keypad), the bet buttons
    // (confirm, undo, clear, repeat, double), the data pages and leave.
    public class UIGame7TableButtons : MonoBehaviour
    {
        // The data pages' keys, in the order of mDataButtons: payout, limits, history, statistics.
        private static readonly string[] DataKeys = { "赔率", "限制", "历史", "统计" };

        [SerializeField]
        private Button[] mChipButtons;
        [SerializeField]
        private Button mCustomChipButton;
        [SerializeField]
        private UIGame7TableInputChips mInputChips;
        [SerializeField]
        private GameObject mBetButtonsGo;
        [SerializeField]
        private Button mConfirmBtn;
        [SerializeField]
        private Button mUndoBtn;
        [SerializeField]
        private Button mClearBtn;
        [SerializeField]
        private Button mSameBtn;
        [SerializeField]
        private Button m2XBtn;
        [SerializeField]
        private Button[] mDataButtons;
        [SerializeField]
        private Button mLeaveBtn;

        /// <summary>
        /// The amounts behind the chip buttons, read only when a chip is clicked, so a later Init
        /// changes what the same button picks.
        /// </summary>
        private long[] mChips = new long[0];

        public void MyStart()
        {
            UIGame7Root root = UIGame7Root.Instance;
            for (int i = 0; i < mChipButtons.Length; i++)
            {
                Button button = mChipButtons[i];
                // A copy for each pass, so each listener reads its own slot of mChips.
                int index = i;
                button.onClick.AddListener(() => SelectChip(button, mChips[index]));
            }
            mCustomChipButton.onClick.AddListener(() =>
            {
                mInputChips.gameObject.SetActive(true);
                mInputChips.OpenPage();
            });
            mInputChips.Init();
            // A typed amount shows in short on the custom button and becomes the chip, e.g. 2500
            // reads "2.5K".
            mInputChips.onInputOk = num =>
            {
                mCustomChipButton.GetComponentInChildren<Text>().text = UIGame7Config.GetShortAmount(num);
                SelectChip(mCustomChipButton, num);
            };
            // The keypad starts hidden and opens only from the custom chip button.
            mInputChips.gameObject.SetActive(false);

            mConfirmBtn.onClick.AddListener(root.SendConfirmBet);
            mUndoBtn.onClick.AddListener(root.SendUndoBet);
            mClearBtn.onClick.AddListener(root.SendClearBet);
            mSameBtn.onClick.AddListener(root.SendSameBet);
            m2XBtn.onClick.AddListener(root.Send2XBet);
            // The first two pages open through the root's handlers; history and statistics go
            // through SendDataRequest with their key.
            mDataButtons[0].onClick.AddListener(root.HandlePayoutClick);
            mDataButtons[1].onClick.AddListener(root.HandleLimitClick);
            mDataButtons[2].onClick.AddListener(() => root.SendDataRequest(DataKeys[2]));
            mDataButtons[3].onClick.AddListener(() => root.SendDataRequest(DataKeys[3]));
            mLeaveBtn.onClick.AddListener(root.SendLeaveRequest);
        }

        // The room's chips, one a chip button.
        public void Init(long[] blindShow)
        {
            // A null list gives no chips; e.g. 3 amounts with 5 buttons shows buttons 0-2 and
            // hides 3 and 4.
            mChips = blindShow ?? new long[0];
            for (int i = 0; i < mChipButtons.Length; i++)
            {
                mChipButtons[i].gameObject.SetActive(i < mChips.Length);
                if (i < mChips.Length)
                    mChipButtons[i].GetComponentInChildren<Text>().text = UIGame7Config.GetShortAmount(mChips[i]);
            }
        }

        // Marks the button of the data page shown (key), or none.
        public void ShowDataClickImg(string key)
        {
            // Buttons are matched to DataKeys by index; a key that isn't in DataKeys clears every
            // mark.
            for (int i = 0; i < mDataButtons.Length; i++)
                mDataButtons[i].transform.Find("Select").gameObject.SetActive(DataKeys[i] == key);
        }

        // Nothing bet yet: only repeating the last round's bets.
        public void SetStartBetButtonShow()
        {
            SetBetButtons(false, true);
        }

        // Bets waiting to be confirmed.
        public void SetMidBetButtonShow()
        {
            SetBetButtons(true, false);
        }

        // All bets confirmed, or betting closed.
        public void SetEndBetButtonShow()
        {
            SetBetButtons(false, false);
        }

        public void ShowButtons(bool anim)
        {
            mBetButtonsGo.SetActive(true);
        }

        public void HideButtons(bool anim)
        {
            mBetButtonsGo.SetActive(false);
            // Hiding also closes the keypad.
            mInputChips.gameObject.SetActive(false);
        }

        /// <summary>
        /// pending enables confirm, undo, clear and double; same enables repeat alone.
        /// </summary>
        private void SetBetButtons(bool pending, bool same)
        {
            mConfirmBtn.interactable = pending;
            mUndoBtn.interactable = pending;
            mClearBtn.interactable = pending;
            m2XBtn.interactable = pending;
            mSameBtn.interactable = same;
        }

        private void SelectChip(Button chip, long value)
        {
            // The root gets the value first; then only the picked button, the custom one included,
            // shows its Select child.
            UIGame7Root.Instance.SetOneChips(value);
            foreach (Button button in mChipButtons)
                button.transform.Find("Select").gameObject.SetActive(button == chip);
            mCustomChipButton.transform.Find("Select").gameObject.SetActive(mCustomChipButton == chip);
        }
    }
}
