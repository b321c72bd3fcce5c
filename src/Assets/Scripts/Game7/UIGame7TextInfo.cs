/*
 * Writes the table's labels and runs the round's countdown. Chip and bet amounts go through
 * SetNumber, which can count from the number shown to the new one with a DOTween tween kept per
 * label, so a new value for the same label replaces its running count. Only one countdown
 * coroutine runs at a time: each Count... call stops the previous one through StopCount before
 * starting, and StartDealing and HideForResult stop it as well.
 */
using System.Collections;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace Game7
{
    // The table's texts: the player and his chips, his bets, win or loss, the limits, the title, the round, and the
    // countdown with the state of the round (waiting, betting, dealing).
    public class UIGame7TextInfo : MonoBehaviour
    {
        [SerializeField]
        private Text mNameText;
        [SerializeField]
        private Text mChipsText;
        [SerializeField]
        private Text mTotalBetText;
        [SerializeField]
        private Text mConfirmBetText;
        [SerializeField]
        private Text mWinLoseText;
        [SerializeField]
        private Text mLimitText;
        [SerializeField]
        private Text mTitleText;
        [SerializeField]
        private Text mPeriodeText;
        [SerializeField]
        private Text mCountText;
        [SerializeField]
        private Image mStateImage;
        [SerializeField]
        private Sprite mWaitSpt;
        [SerializeField]
        private Sprite mBetSpt;
        [SerializeField]
        private Sprite mDealingSpt;

        /// <summary>
        /// One tween slot per counting label: 0 for chips, 1 for the total bet, 2 for the confirmed
        /// bet.
        /// </summary>
        private readonly Tweener[] mTweens = new Tweener[3];
        /// <summary>
        /// The running countdown, or null when none runs; StopCount checks it before stopping.
        /// </summary>
        private Coroutine mCountCor;

        public void SetPlayerInfoText(string nick, long chips, bool anim, float time = 0f)
        {
            mNameText.text = nick;
            SetNumber(0, mChipsText, chips, anim, time);
        }

        public void SetTotalBetText(long bet, bool anim, float time = 0f)
        {
            SetNumber(1, mTotalBetText, bet, anim, time);
        }

        public void SetConfirmBetText(long bet, bool anim, float time)
        {
            SetNumber(2, mConfirmBetText, bet, anim, time);
        }

        public void SetWinLose(long winLose)
        {
            // Zero shows nothing; a positive amount gets a "+" in front, and any other amount is
            // shown as GetMoneyStr formats it.
            mWinLoseText.text = winLose == 0 ? string.Empty : (winLose > 0 ? "+" : string.Empty) + GameHelper.GetMoneyStr(winLose);
        }

        public void SetLimitText(long min, long max)
        {
            mLimitText.text = UIGame7Config.GetShortAmount(min) + " - " + UIGame7Config.GetShortAmount(max);
        }

        public void SetTitle(string title)
        {
            mTitleText.text = title;
        }

        public void SetPeriodeText(string periode)
        {
            mPeriodeText.text = periode;
        }

        public void StopTween()
        {
            // Killed without completing, so each label keeps the number it had reached.
            foreach (Tweener tween in mTweens)
            {
                tween.Kill(false);
            }
        }

        public void CountForWaite(int allSec, int remainSec)
        {
            // The countdown runs from remainSec with the waiting image; the betting countdown
            // below differs only in its image.
            StartCount(mWaitSpt, remainSec);
        }

        public void CountForStart(int allSec, int remainSec)
        {
            StartCount(mBetSpt, remainSec);
        }

        public void StopCount()
        {
            if (mCountCor != null)
            {
                StopCoroutine(mCountCor);
                mCountCor = null;
            }
            mCountText.text = string.Empty;
            mStateImage.sprite = null;
        }

        public void StartDealing()
        {
            StopCount();
            mStateImage.sprite = mDealingSpt;
        }

        public void HideForResult()
        {
            StopCount();
        }

        // Shows the value; with anim it counts there from the value shown (over time, or half a second).
        private void SetNumber(int index, Text text, long value, bool anim, float time)
        {
            // Any count still running on this label stops where it is, so two tweens never write
            // the same text.
            mTweens[index].Kill(false);
            long from;
            // The start is the number now shown, with commas stripped; no anim, an empty or
            // unparsable text, or an unchanged value sets the text at once.
            if (!anim || !long.TryParse(text.text.Replace(",", string.Empty), out from) || from == value)
            {
                text.text = GameHelper.GetMoneyStr(value);
                return;
            }
            // E.g. with "1,200" shown, value 1500 and time 0, the text counts from 1200 to 1500
            // over 0.5 s; the end sets the text from the long, since the float steps can fall
            // short of it.
            mTweens[index] = DOTween.To(x => text.text = GameHelper.GetMoneyStr((long)x), from, value, time > 0f ? time : 0.5f)
                .OnComplete(() => text.text = GameHelper.GetMoneyStr(value));
        }

        private void StartCount(Sprite state, int remainSec)
        {
            StopCount();
            mStateImage.sprite = state;
            mCountCor = StartCoroutine(Count(remainSec));
        }

        private IEnumerator Count(int sec)
        {
            // Counts down through 0 inclusive: remainSec 3 shows 3, 2, 1, 0, each for one second,
            // so the coroutine ends about four seconds later with "0" still shown.
            for (; sec >= 0; sec--)
            {
                mCountText.text = sec.ToString();
                yield return new WaitForSeconds(1f);
            }
            mCountCor = null;
        }
    }
}
