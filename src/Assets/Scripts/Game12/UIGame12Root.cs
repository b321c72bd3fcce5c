using UnityEngine;
using UnityEngine.UI;

namespace Game12
{
    // Game12: the table. Its chip areas (one a bet kind, in RouletteProto's order: the history shows Game12's bets as
    // the roulette's) show the kind's limits while held; the keypad enters a chip of the player's own.
    public class UIGame12Root : TableRoot<UIGame12Root>
    {
        [SerializeField]
        private UIGame12TableChipsPress[] mTableChips;
        [SerializeField]
        private GameObject mTipGo;
        [SerializeField]
        private Text mTipText;
        [SerializeField]
        private Button mInputChipsBtn;
        [SerializeField]
        private UIGame12TableInputChips mInputChips;

        private RouletteProto.PveRoomRouletteInfo mRoomInfo;

        private void Start()
        {
            // Read once; the limits shown while a chip area is held come from this parsed room.
            mRoomInfo = JsonUtility.FromJson<RouletteProto.PveRoomRouletteInfo>(LobbyManager.GetInstance().mEnterRes.roomInfo.fixRoomPrivate);
            for (int i = 0; i < mTableChips.Length; i++)
            {
                // A chip area's index is its place in mTableChips and indexes blindMinLists and
                // blindMaxLists. Both lists need an entry for every area.
                mTableChips[i].ChipsIndex = i;
            }
            mTipGo.SetActive(false);
            mInputChips.Init();
            // The button shows the amount entered on the keypad.
            mInputChips.onInputOk = num => mInputChipsBtn.GetComponentInChildren<Text>().text = GameHelper.GetMoneyStr(num);
            mInputChips.gameObject.SetActive(false);
            mInputChipsBtn.onClick.AddListener(() =>
            {
                mInputChips.gameObject.SetActive(true);
                // Every opening starts the keypad from a fresh number.
                mInputChips.ResetNum();
            });
        }

        public void ShowPrompt(string text, float time)
        {
            UIManager.ShowUI(UIManager.GetTipsPageType(), false).GetComponent<UITipsPage>().OpenTipsPage(text, time);
        }

        // A chip area held down: its kind's limits beside the finger.
        public void OnTableChipsEnter(int chipsIndex, bool external, bool self, Vector3 pos)
        {
            mTipGo.transform.position = pos;
            // For example, the limits show as "min - max" for the held area's index.
            mTipText.text = GameHelper.GetMoneyStr(mRoomInfo.blindMinLists[chipsIndex]) + " - " + GameHelper.GetMoneyStr(mRoomInfo.blindMaxLists[chipsIndex]);
            mTipGo.SetActive(true);
        }

        public void OnTableChipsExit()
        {
            mTipGo.SetActive(false);
        }
    }
}
