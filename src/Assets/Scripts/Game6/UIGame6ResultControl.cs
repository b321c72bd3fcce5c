/*
 * Plays the round's result as one coroutine: it hands the cards to OnShowCard, writes the hand's
 * name, then calls one action for each win above zero and may offer the save button. SetResultData
 * stops any result still playing before it starts, so only one runs at a time.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using Poker7Proto;

namespace Game6
{
    // The round's result: the final hand and its winning cards, the hand's name, then each win on the table (jackpot,
    // FUL bonus, murni, shadow bonus, plain win); a player who won may then save it.
    public class UIGame6ResultControl : MonoBehaviour
    {
        [SerializeField] private Text mCardTypeText;
        [SerializeField] private string[] mCardTypeNames;

        /// <summary>
        /// Each action is called without a null check when its condition holds, so all of them are
        /// set before SetResultData.
        /// </summary>
        public Action<long, int, long> mMurniWin;
        public Action<int, int, long> mJpWin;
        public Action<long> mFullWin;
        public Action<long, int> mOnlyWin;
        public Action<int[], int[]> OnShowCard;
        public Action<long> mShadowWin;

        private Coroutine mResultCor;

        /// <summary>
        /// Also clears the hand's name, so a stopped result leaves no text.
        /// </summary>
        public void Stop()
        {
            if (mResultCor != null)
            {
                StopCoroutine(mResultCor);
                mResultCor = null;
            }
            mCardTypeText.text = string.Empty;
        }

        public void SetResultData(SC_SUBS_COMP_CARDS_RES a, UIGame6Root root, bool isShow)
        {
            Stop();
            mResultCor = StartCoroutine(ShowResult(a, root, isShow));
        }

        private IEnumerator ShowResult(SC_SUBS_COMP_CARDS_RES a, UIGame6Root root, bool isShow)
        {
            OnShowCard(a.cardList, a.ShowKeyCard);
            if (!isShow)
            {
                // Unless isShow, the name and the wins come after five TWEEN_SELECT_WAIT_TIME
                // steps.
                yield return new WaitForSeconds(UIGame6Config.TWEEN_SELECT_WAIT_TIME * 5);
            }
            if (a.cardType > 0 && a.cardType <= mCardTypeNames.Length)
            {
                // The names are read backward: cardType 3 reads mCardTypeNames[7]; a type of 0 or
                // one above the array's length writes nothing.
                mCardTypeText.text = mCardTypeNames[10 - a.cardType];
            }
            ChairStatus p = a.nowPlayer;
            if (p.jpWin > 0)
            {
                mJpWin(a.cardType, a.jPCardType, p.jpWin);
            }
            if (p.fullWin > 0)
            {
                mFullWin(p.fullWin);
            }
            if (p.murniWin > 0)
            {
                mMurniWin(p.murniWin, a.cardType, p.winJetton);
            }
            if (p.shadowWin > 0)
            {
                mShadowWin(p.shadowWin);
            }
            if (p.winJetton > 0)
            {
                mOnlyWin(p.winJetton, a.cardType);
            }
            // the jackpot's lights end with UIGame6Root.SetRestartMask
            if (p.jpWin <= 0 && p.fullWin + p.murniWin + p.shadowWin + p.winJetton > 0 && root.mCurGameState == UIGame6Root.GameState.Player)
            {
                // Offered only with no jackpot win, some other win above zero, and the table in
                // the Player state.
                root.ShowSaveButton();
            }
            // Cleared so a later Stop has no finished coroutine to stop.
            mResultCor = null;
        }
    }
}
