/*
 * Shows the seated player's name, head picture, money, bet and round win. Money is stored by
 * SetPlayerMoney and appears only when RefreshPlayerMoney redraws it, so the new balance can be
 * shown at a chosen moment.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Game21
{
    // The seated player: name, money (a new balance shows when refreshed), the bet and the win of the round.
    class UIGame21PlayerInfo : MonoBehaviour
    {
        [SerializeField]
        private Text mNameText;
        [SerializeField]
        private Text mMoneyText;
        [SerializeField]
        private Text mBetText;
        [SerializeField]
        private Text mWinText;
        [SerializeField]
        private Image mHeadImage;

        private long mMoney;

        internal void SetPlayerInfo(string icon, long jetton, string name)
        {
            mNameText.text = name;
            // icon must be a decimal integer string, because int.Parse throws on anything else.
            mHeadImage.sprite = GameHelper.GetHeadImageID(int.Parse(icon));
            mMoney = jetton;
            RefreshPlayerMoney(false);
        }

        internal void ClearPlayerInfo()
        {
            mNameText.text = string.Empty;
            mMoneyText.text = string.Empty;
            mHeadImage.sprite = null;
        }

        internal void SetPlayByMyself(bool isPlayByMyself)
        {
            mBetText.gameObject.SetActive(isPlayByMyself);
        }

        internal void SetPlayerMoney(long money)
        {
            mMoney = money;
        }

        internal void RefreshPlayerMoney(bool withWin)
        {
            // Formatted with thousands separators, for example 1234567 as 1,234,567.
            mMoneyText.text = mMoney.ToString("N0");
        }

        internal void PlayerTotalBet(long bet)
        {
            mBetText.text = bet.ToString("N0");
        }

        internal void PlayerGameWin(long win)
        {
            mWinText.text = win.ToString("N0");
        }
    }
}
