/*
 * Shows one seat's player on the 2D table and keeps the seat's chip stack in mChip. SetMyChip,
 * which ShowAddChip and UpdateUInfo also call, changes the number and its text together. The bet
 * line, fold mask and result texts follow the game's messages, and ResetPokerUI clears them
 * together. The dealt hand is only switched on or off through the UIPointSendCardAnimation.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace PointGame
{
    // What a 2D seat shows of its player: head, name and chips, the bet of this round, the fold mask, the result
    // and the chat line. A seat has one for a player at the table and one (or the same) for a watcher.
    public class UIPointPlayerPoker : MonoBehaviour
    {
        [SerializeField]
        private Image mHeadImage;
        [SerializeField]
        private Text mNameText;
        [SerializeField]
        private Text mChipText;
        [SerializeField]
        private Text mBetText;
        [SerializeField]
        private Text mResultText;
        [SerializeField]
        private Text mWinText;
        [SerializeField]
        private Text mChatText;
        [SerializeField]
        private GameObject mFoldMask;
        [SerializeField]
        private UIPointSendCardAnimation mSendCardAnimation;

        /// <summary>
        /// The stack as last given to SetMyChip. GetMyChip and ShowAddChip read this number, not
        /// the formatted text, so the number and the text stay in step only while chips change
        /// through SetMyChip.
        /// </summary>
        private long mChip;

        public void UpdateUInfo(ClientProto.RoomMember member)
        {
            // int.Parse throws on an icon that is not an integer string, and then the name, chips
            // and reset below are not applied.
            mHeadImage.sprite = GameHelper.GetHeadImageID(int.Parse(member.icon));
            mNameText.text = member.name;
            SetMyChip(member.jetton, false, false);
            ResetPokerUI(0, false);
        }

        public long GetMyChip()
        {
            return mChip;
        }

        public void SetMyChip(long chip, bool isPlaying, bool isNewCircle)
        {
            mChip = chip;
            mChipText.text = GameHelper.GetMoneyStr(chip);
            if (isNewCircle)
            {
                mBetText.text = string.Empty;
            }
        }

        /// <summary>
        /// Adds to the stored stack, not to the shown text: mChip 1000 and chip 250 give 1250, and
        /// a negative chip takes away. The bet line stays, because isNewCircle is false.
        /// </summary>
        public void ShowAddChip(long chip, bool show)
        {
            SetMyChip(mChip + chip, show, false);
        }

        public void SetBetStateUI(DominoProto.eTPBetState state, long total, bool isRaise)
        {
            // A bet amount wins over the state: total 500 shows GetMoneyStr(500). Total 0 with
            // enTPBetState_CHECK shows CHECK, the enum's name with its prefix cut off.
            mBetText.text = total > 0 ? GameHelper.GetMoneyStr(total) : state.ToString().Replace("enTPBetState_", string.Empty);
        }

        public void AllInBet()
        {
            mBetText.text = "ALL IN";
        }

        public void SetFoldActive(bool fold)
        {
            mFoldMask.SetActive(fold);
        }

        public void ResetPlayerBetChangeState()
        {
            mBetText.text = string.Empty;
        }

        public void ResetPokerUI(int roomCount, bool isPlaying)
        {
            ResetPlayerBetChangeState();
            SetFoldActive(false);
            ShowGameResultPanel(false);
        }

        public void InitUIPlayerPoker()
        {
            mHeadImage.sprite = null;
            mNameText.text = string.Empty;
            mChipText.text = string.Empty;
            mChip = 0;
            ResetPokerUI(0, false);
            ClearCards();
        }

        // A seat whose player waits for the next hand: nothing of a hand shows.
        public void ResetIdleUserInfo(int chair, int pos)
        {
            ResetPokerUI(0, false);
            ClearCards();
        }

        public UIPointSendCardAnimation GetSendCardComponnet()
        {
            return mSendCardAnimation;
        }

        public void ShowHandCards()
        {
            mSendCardAnimation.Update2SendCard();
        }

        public void ClearCards()
        {
            mSendCardAnimation.Update2BackCard();
        }

        public void UpDatagameResults(DominoProto.CmpPlayer player, int[] cards)
        {
            mResultText.text = PointCard.GetCardLevelName(cards);
            ShowGameResultPanel(true);
        }

        public void SetPotCompareResult(DominoProto.PotCmpRes res)
        {
            // For example, winJetton 300 shows "+" followed by GetMoneyStr(300); the text stays
            // until ShowGameResultPanel(false) hides it.
            mWinText.text = "+" + GameHelper.GetMoneyStr(res.winJetton);
            mWinText.gameObject.SetActive(true);
        }

        public void ResultEffectPlay(bool isSelf, int winState)
        {
            ShowGameResultPanel(winState > 0);
        }

        /// <summary>
        /// Hiding also hides the win text, but showing leaves it as it is: only SetPotCompareResult
        /// turns it on.
        /// </summary>
        public void ShowGameResultPanel(bool show)
        {
            mResultText.gameObject.SetActive(show);
            if (!show)
            {
                mWinText.gameObject.SetActive(false);
            }
        }

        public void UpdateHistoryInfo(DominoProto.hisMemberInfo info, bool state, bool refresh)
        {
            // A seat with bIsSet false shows an empty name and result and hides the panel. In this
            // view the result text holds the win amount, not the name of a hand.
            mNameText.text = info.bIsSet ? info.name : string.Empty;
            mResultText.text = info.bIsSet ? GameHelper.GetMoneyStr(info.winJetton) : string.Empty;
            ShowGameResultPanel(info.bIsSet);
            SetFoldActive(info.betState == (int)DominoProto.eTPBetState.enTPBetState_FOLD);
        }

        public void ClearHistoryInfo()
        {
            mNameText.text = string.Empty;
            ShowGameResultPanel(false);
        }

        public void SetChatMsg(string msg, float lastTime)
        {
            mChatText.text = msg;
        }

        // The own seat's bet buttons are the table's: the seat has none of its own to refresh.
        public void CheckButtonState()
        {
        }

        public Transform GetHeadTransform()
        {
            return mHeadImage.transform;
        }

        /// <summary>
        /// The tween id is "Move" plus the GameObject's name, so killing it first stops this seat's
        /// earlier move. isMove false only stops the move and returns null.
        /// </summary>
        public Tween PlayerMovePosition(bool isMove, Transform target, bool isStart = false)
        {
            DOTween.Kill("Move" + name);
            return isMove ? transform.DOMove(target.position, 0.5f).SetId("Move" + name) : null;
        }
    }
}
