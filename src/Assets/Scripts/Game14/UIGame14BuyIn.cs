/*
 * Lets the player pick, with a slider, an amount between the small stake and their coins. It then
 * sends a sit-down request for the chosen chair and room and closes. The result comes back through
 * the table's sit-down handler, not here.
 */
namespace Game14
{
    using ClientProto;
    using UnityEngine;
    using UnityEngine.UI;

    // The buy-in page of an empty seat: the coins to bring to the table, from the small stake to all the player's
    // coins; OK asks the server to sit down with them.
    public class UIGame14BuyIn : MonoBehaviour
    {
        [SerializeField]
        private Text mCoinText;

        [SerializeField]
        private Text mTakeText;

        [SerializeField]
        private Slider mTakeSlider;

        [SerializeField]
        private Button mOkButton;

        [SerializeField]
        private Button mCloseButton;

        private long mMinMoney;

        private long mMaxMoney;

        private long mTakeMoney;

        private string mRoomId;

        private int mSitNum;

        private void Awake()
        {
            this.mTakeSlider.onValueChanged.AddListener(this.OnTakeChanged);
            this.mOkButton.onClick.AddListener(this.OnClickOk);
            this.mCloseButton.onClick.AddListener(this.OnClickClose);
        }

        /// <summary>
        /// Starts the slider at its top, so the take begins at all the player's coins.
        /// </summary>
        public void InitBet(long coin, long smallStake, string roomId, int sitNum, bool isAddChips)
        {
            this.mMinMoney = smallStake;
            this.mMaxMoney = coin;
            this.mRoomId = roomId;
            this.mSitNum = sitNum;
            this.mCoinText.text = GameHelper.GetMoneyStr(coin);
            this.mTakeSlider.value = 1f;
            this.OnTakeChanged(1f);
        }

        private void OnTakeChanged(float value)
        {
            // Linear between the bounds: min 100, max 1000 and value 0.5 give 100 + 450 = 550.
            this.mTakeMoney = this.mMinMoney + (long)((this.mMaxMoney - this.mMinMoney) * value);
            this.mTakeText.text = GameHelper.GetMoneyStr(this.mTakeMoney);
        }

        private void OnClickOk()
        {
            // Catches coins below the stake: coin 50 with stake 100 gives a take of 50 at value 1,
            // under the minimum, so the not-enough tip shows instead of a request.
            if (this.mTakeMoney < this.mMinMoney || this.mTakeMoney > this.mMaxMoney)
            {
                UIManager.ShowUI(UIManager.GetTipsPageType(), false).GetComponent<UITipsPage>().OpenTipsPage(LocManager.GetInstance().GetText(LocKey.KEY_GAME14_NOT_ENOUGH_COIN), 1f);
                return;
            }
            CS_CMD_ROOM_SITDOWN sitDown = new CS_CMD_ROOM_SITDOWN();
            sitDown.cmd = (int)MessageCmd.CMD_ROOM_SITDOWN;
            sitDown.body = new CS_CMD_ROOM_SITDOWN_body();
            sitDown.body.chair = this.mSitNum;
            sitDown.body.roomid = this.mRoomId;
            sitDown.body.takeInJetton = this.mTakeMoney;
            NetManager.Send(JsonUtility.ToJson(sitDown), false);
            // Closes without waiting for the server.
            this.OnClickClose();
        }

        private void OnClickClose()
        {
            UIManager.HideUI("UIGame14BuyIn");
        }
    }
}
