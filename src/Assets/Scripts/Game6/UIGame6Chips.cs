/*
 * Drives the chip, credit, cash, bonus and jackpot-table texts of a poker table UI. It formats
 * numbers into Unity Text components, flashes texts and row masks with DOTween fades, and animates
 * numbers counting toward targets. Game status enters through SetChipsInfo and SetChipsCount,
 * which total the bets and scale the per-row jackpot values by UIGame6Root's CurWinChips rates.
 * The End*Win methods count a prize text down and the credit text up by the win amount and return
 * the count time. Many steps read the current number back out of a displayed text, so those texts
 * must hold parseable numbers first. Init and OnDestroy kill the tweens and coroutines held in
 * fields.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using System;
using DG.Tweening;
using Poker7Proto;

namespace Game6
{
    /// <summary>
    /// Nearly every method dereferences the serialized texts and mJackPotRoot without null checks,
    /// so all of them must be assigned before Init or SetChipsInfo runs.
    /// </summary>
    public class UIGame6Chips : MonoBehaviour
    {
        [SerializeField] private Text mTFFULText;
        [SerializeField] private Text mTFCrditText;
        [SerializeField] private Text mTFBetText;
        [SerializeField] private Text mBonusShadowText;
        [SerializeField] private Text mCashText;
        [SerializeField] private Text mBonusCountText;
        [SerializeField] private Text mCurCardTypeText;
        [SerializeField] private Text mJappyPointText;
        /// <summary>
        /// Indexed in step with mChipsValueTexts by ResetColor, so mChipsValueTexts must be at
        /// least as long as this array. SetMurniWin, EndMurniWin and SetChipsPrizeWin also index it
        /// by row number.
        /// </summary>
        [SerializeField] private Text[] mChipsCountTexts;
        [SerializeField] private Text[] mChipsValueTexts;
        /// <summary>
        /// Rows 0 to 9 line up with enJoppyType values, so row 0 is RoyalFlush and row 9 is
        /// AcePair; SetJappyText fills exactly these ten.
        /// </summary>
        [SerializeField] private Text[] mJappyValueTexts;
        /// <summary>
        /// Child i stands for enJoppyType value i. Each child carries a Text label, a child named
        /// "Mask" with an Image used as the row highlight, and a first child Text that holds the
        /// row's value.
        /// </summary>
        [SerializeField] private GameObject mJackPotRoot;
        /// <summary>
        /// Stopped by StopJappyTween and StopCor; only StopCor also sets the handle back to null.
        /// </summary>
        private Coroutine mJappyAniCor;
        private Coroutine mJpTextAniCor;
        private Coroutine FullAniCor;

        /// <summary>
        /// 文字閃爍的tween暫存List
        /// </summary>
        private List<Tween> mTextFlashingTweenLst;
        /// <summary>
        /// 圖片閃爍的tween暫存list
        /// </summary>
        private List<Tween> mImgFlashingTweenLst;
		/// <summary>
		/// 數字跳動的tween暫存list
		/// </summary>
		private List<Tween> mCountJumpTweenLst;

		/// <summary>
		/// miShadow bonus
		/// </summary>
		private Tween[] mJappyTween;

		/// <summary>
		/// Flash on mBonusShadowText; killed when the shadow value is set to 0.
		/// </summary>
		private Tween mFullWinTween;

		private int mDefaultBlind;

        private int mCurBonusCount;

        /// <summary>
        /// Colour for the even rows of the jackpot table; odd rows are white.
        /// </summary>
        private Color TextColor_Yellow = new Color(1,0.8f,0.2f,1);
        /// <summary>
        /// The numeric values 0 to 9 double as child indices of mJackPotRoot and indices of
        /// mJappyValueTexts. Server card types map to rows as 10 - cardType, so cardType 10 is
        /// RoyalFlush and 1 is AcePair.
        /// </summary>
        public enum enJoppyType
        {
            /// <summary>
            /// 皇家同花順
            /// </summary>
            RoyalFlush,
            /// <summary>
            /// 五條
            /// </summary>
            FiveOfKind,
            /// <summary>
            /// 同花順
            /// </summary>
            StraightFlush,
            /// <summary>
            /// 炸彈
            /// </summary>
            FourOfKind,
            /// <summary>
            /// 葫蘆
            /// </summary>
            FullHouse,
            /// <summary>
            /// 同花
            /// </summary>
            Flush,
            /// <summary>
            /// 順子
            /// </summary>
            Straight,
            /// <summary>
            /// 三條
            /// </summary>
            ThreeOfKind,
            /// <summary>
            /// 兩對
            /// </summary>
            TwoPair,
            /// <summary>
            /// 一對
            /// </summary>
            AcePair
        }

		/// <summary>
		/// 銷毀脚本 清除列表 之類的
		/// </summary>
        private void OnDestroy()
        {
            // StopTweens runs first because StopJappyTween inside it clears every row mask through
            // mJackPotRoot, which DestroyGameObject sets to null right after.
            StopTweens();
            DestroyText();
            DestroyGameObject();
            // Runs last: StopJappyTween has already stopped the jackpot coroutines but left their
            // handles set, and StopCor clears them and also stops FullAniCor.
            StopCor();
        }
		/// <summary>
		/// 初始化
		/// </summary>
		/// <param name="isResetChips"></param>
        public void Init(bool isResetChips = true)
        {
            mCurBonusCount = 0;
            mDefaultBlind = 0;
            // Tweens and coroutines are stopped before the resets below. Count tweens are killed
            // with completion, so they snap to their targets first and cannot overwrite the reset
            // values afterwards.
            StopCor();
            StopTweens();
            HideAllChipsMask();
            // Hides the JP point text by zeroing only its alpha and keeping its colour.
            mJappyPointText.color = new Color(mJappyPointText.color.r, mJappyPointText.color.g, mJappyPointText.color.b, 0);
            if (isResetChips)
            {
                // The Null state with no bet list falls to the default branch: chip value texts
                // and the bonus text are blanked, and jackpot rows show the base rates at
                // multiplier 1.
                SetChipsCount(GameStateType.enGameState_Null, false, null);
            }
            // Sets alpha back to 1 on texts whose flashes were killed part-way by StopTweens.
            ResetColor();
        }
		/// <summary>
		/// 設置籌碼資訊
		/// </summary>
		/// <param name="status"></param>
        public void SetChipsInfo(SC_SUBS_GAME_STATUS status)
        {
            // Shows the player's total credit at once, without a count animation.
            SetTFCrditValue(status.nowPlayer.totalJetton, false, true, false, 0f, -1f, false);
            // Rank 1 makes the FUL label read "A" (see SetFulShow).
            SetFulShow(1);
            // The per-position totals are shown in reverse order by SetChipsPrize.
            SetChipsPrize(status.bBet);
            SetChipsCount(status.gameStatus, false, status.nowPlayer.betLists);
            // Zero blanks the shadow bonus text and kills its flash.
            SetShadowBonusValue(0);
            SetCash(status.nowPlayer.allPacketJetton, false);
        }
		/// <summary>
		/// 依遊戲狀態設置下注籌碼
		/// </summary>
		/// <param name="gameState"></param>
		/// <param name="isTween"></param>
		/// <param name="betLists"></param>
        public void SetChipsCount(GameStateType gameState, bool isTween, int[] betLists)
        {
            // totalBet sums the bets and is scaled by 10 for the bonus text, and lastBet keeps the
            // final entry. Example: {2,4,4} gives totalBet 100 and lastBet 4. With count 3,
            // SetJappyValue multiplies every rate by 12.
            int totalBet = 0;
            int lastBet = 0;
            if (betLists != null)
            {
                for (int i = 0; i < betLists.Length; i++)
                {
                    totalBet += betLists[i];
                    lastBet = betLists[i];
                }
            }
            totalBet *= 10;
            switch (gameState)
            {
                case GameStateType.enGameState_sendCard_1:
                case GameStateType.enGameState_waitBet_2:
                    SetChipsShow(betLists, mChipsValueTexts, true);
                    SetBonus(totalBet, isTween, 0f);
                    // In these states betLists must not be null, because its Length is read
                    // directly.
                    SetJappyValue(betLists.Length, enJoppyType.FourOfKind, isTween, lastBet);
                    break;
                case GameStateType.enGameState_sendCard_2:
                case GameStateType.enGameState_waitBet_3:
                case GameStateType.enGameState_sendCard_3:
                case GameStateType.enGameState_waitBet_4:
                case GameStateType.enGameState_sendCard_4:
                case GameStateType.enGameState_waitCompareCard:
                    SetChipsShow(betLists, mChipsValueTexts, true);
                    SetBonus(totalBet, isTween, 0f);
                    SetJappyValue(betLists.Length, enJoppyType.FullHouse, isTween, lastBet);
                    break;
                default:
                    // A count of -1 means multiplier 1, so the rows show the raw rates. A bonus of
                    // -1 blanks the bonus text.
                    SetJappyValue(-1, enJoppyType.FullHouse, isTween, 1);
                    SetChipsShow(betLists, mChipsValueTexts, true);
                    SetBonus(-1, false, 0f);
                    break;
            }
        }
		/// <summary>
		/// 設置jappy特效
		/// </summary>
		/// <param name="jappyValue"></param>
        public void SetJappyValue(params int[] jappyValue)
        {
            // SetJappyText reads values[10 - i], so the array needs at least 11 entries: index 10
            // lands on row 0 and index 1 on row 9, and index 0 is not shown. A call with a single
            // int binds to the int overload below, not to this one.
            SetJappyText(jappyValue);
        }
		/// <summary>
		/// 設置jappy特效
		/// </summary>
		/// <param name="row"></param>
        public void SetJappyValue(int row)
        {
            OnlyJPTextFlash();
            // Row 10 is folded onto the last row, 9.
            row = row == 10 ? 9: row;
            mJappyValueTexts[row].color = Color.red;
        }
		/// <summary>
		/// 依下注計算jappy數值
		/// </summary>
		/// <param name="count"></param>
		/// <param name="jappyType"></param>
		/// <param name="isTween"></param>
		/// <param name="bet"></param>
        public void SetJappyValue(int count, enJoppyType jappyType, bool isTween, int bet)
        {
            // Every rate is scaled by bet × count. A count of -1 selects multiplier 1, and a count
            // of 0 makes every value 0. The result has as many entries as CurWinChips, and
            // SetJappyText needs 11 of them.
            int[] rates = UIGame6Root.GetInstance().CurWinChips;
            int[] values = new int[rates.Length];
            int multiple = count == -1 ? 1 : bet * count;
            for (int i = 0; i < values.Length; i++)
            {
                values[i] = rates[i] * multiple;
            }
            if (isTween)
            {
                // The animated path counts each row from its currently shown number. Rows whose
                // text does not parse are left unchanged (see LetNumberJump).
                SetJappyTextWithAni(values);
            }
            else
            {
                SetJappyText(values);
            }
        }
		/// <summary>
		/// 設置jappy數值為紅色
		/// </summary>
		/// <param name="idx"></param>
		/// <param name="value"></param>
        public void SetValueRed(int idx, long value)
        {
            // Index 10 is folded onto row 9, as in SetJappyValue(int).
            idx = idx == 10 ? 9 : idx;
            mJappyValueTexts[idx].color = Color.red;
            SetTextFormat(value, mJappyValueTexts[idx], true, false);
        }
		/// <summary>
		/// 銷毀物件
		/// </summary>
        private void DestroyGameObject()
        {
            // Only drops the reference; the scene object itself stays.
            mJackPotRoot = null;
        }
		/// <summary>
		/// 設置各個士的總和
		/// </summary>
		/// <param name="chips"></param>
        public void SetChipsPrize(params int[] chips)
        {
            // Reverses the order, so {a,b,c} is shown as {c,b,a}. The values are written without
            // comma formatting.
            int[] chipsCount = new int[chips.Length];
            for (int i = 0; i < chipsCount.Length; i++)
            {
                chipsCount[chipsCount.Length - 1 - i] = chips[i];
            }
            SetChipsShow(chipsCount, mChipsCountTexts, false);
        }
		/// <summary>
		/// 隱藏現金
		/// </summary>
        public void HideCash()
        {
            mCashText.gameObject.SetActive(false);
        }
		/// <summary>
		/// 顯示現金
		/// </summary>
        public void ShowCash()
        {
            mCashText.gameObject.SetActive(true);
        }
		/// <summary>
		/// 設置玩家現金
		/// </summary>
		/// <param name="cash"></param>
		/// <param name="isTween"></param>
        public void SetCash(long cash, bool isTween)
        {
            SetPlayerCash(cash, isTween);
        }
		/// <summary>
		/// 設置jappy吃來特效
		/// </summary>
		/// <param name="startType"></param>
		/// <param name="jappyType"></param>
		/// <param name="jappyCount"></param>
		/// <param name="soundAction"></param>
        public void PlayJappyBonusAnimation(enJoppyType startType, enJoppyType jappyType, long jappyCount, Action soundAction)
        {
            // Clears any earlier sweep: its coroutine, its five jackpot tweens and all row masks,
            // so two sweeps never run at once.
            StopJappyTween();
            mJappyAniCor = StartCoroutine(JappyBonusAnimation(startType,jappyType,jappyCount, soundAction));
            // Started after the coroutine, so slot 0 is filled again after StopJappyTween cleared
            // it.
            OnlyJPTextFlash();
        }
		/// <summary>
		/// 設置jappy吃來特效
		/// </summary>
		/// <param name="startType"></param>
		/// <param name="jappyType"></param>
		/// <param name="jappyCount"></param>
		/// <param name="soundAction"></param>
        public void PlayJappyBonus(enJoppyType startType, enJoppyType jappyType, long jappyCount, Action soundAction)
        {
            PlayJappyBonusAnimation(startType, jappyType, jappyCount, soundAction);
        }
        /// <summary>
        /// 播放jappy特效
        /// </summary>
        /// <param name="startType"></param>
        /// <param name="jappyType"></param>
        /// <param name="jappyCount"></param>
        /// <param name="soundAction"></param>
        /// <returns></returns>
        private IEnumerator JappyBonusAnimation(enJoppyType startType,enJoppyType jappyType, long jappyCount, Action soundAction)
        {
            // Divides TWEEN_JAPPY_TIME_ALL by a step count built from the lap count and the two
            // row indices. Example: if TWEEN_JAPPY_COUNT were 2, with start FullHouse (4) and
            // final StraightFlush (2), the divisor is 20 + 6 + 2 = 28.
            float time = UIGame6Config.TWEEN_JAPPY_TIME_ALL / (10f * UIGame6Config.TWEEN_JAPPY_COUNT + (10 - (int)startType) + (int)jappyType);
            mJappyTween = mJappyTween ?? new Tween[5];
			// The start and final rows are read from mJackPotRoot children by enum value. The
			// start row's label and value flash for the whole sweep.
			Text lastJappyImg = mJackPotRoot.transform.GetChild((int)startType).GetComponent<Text>();
            Text jappyImg = mJackPotRoot.transform.GetChild((int)jappyType).GetComponent<Text>();
            mJappyTween[1] = ControlTextFlashing(lastJappyImg);
            mJappyTween[2] = ControlTextFlashing(lastJappyImg.transform.GetChild(0).GetComponent<Text>());
            mJappyTween[3] = null;
            mJappyTween[4] = null;
			LMMonoSingleton<SoundManager>.GetInstance().PlaySoundByKey(PokerSound.SevenPoker_JIPPY_LOOP);
			bool isEnd = false;
            // Runs TWEEN_JAPPY_COUNT full laps and then one last partial lap, which is marked by
            // isEnd.
            for (int i = 0; i <= UIGame6Config.TWEEN_JAPPY_COUNT; i++)
            {
                isEnd = i == UIGame6Config.TWEEN_JAPPY_COUNT;
                enJoppyType showIdx = startType;
                while (true)
                {
                    // Each step lights one row's mask at half alpha for one step time and then
                    // clears it.
                    mJackPotRoot.transform.GetChild((int)showIdx).Find("Mask").GetComponent<Image>().color = new Color(1, 1, 1, 0.5f);
                    yield return new WaitForSeconds(time);
                    mJackPotRoot.transform.GetChild((int)showIdx).Find("Mask").GetComponent<Image>().color = new Color(1, 1, 1, 0);
                    if (isEnd)
                    {
                        // The last lap stops on the winning row, leaves its mask lit, and starts
                        // its flashes in slots 3 and 4 unless it is the start row, which is
                        // already flashing.
                        if (showIdx == jappyType)
                        {
                            mJackPotRoot.transform.GetChild((int)showIdx).Find("Mask").GetComponent<Image>().color = new Color(1, 1, 1, 0.5f);
                            if (lastJappyImg != jappyImg)
                            {
                                mJappyTween[3] = ControlTextFlashing(jappyImg);
                                mJappyTween[4] = ControlTextFlashing(jappyImg.transform.GetChild(0).GetComponent<Text>());
                            }
                            break;
                        }
                    }
                    else
                    {
                        // A full lap ends on the row just after the start. AcePair (9) has no next
                        // value, so it wraps to RoyalFlush (0). Example: start 4 shows
                        // 4,3,2,1,0,9,8,7,6,5.
                        if (showIdx == (startType == enJoppyType.AcePair ? enJoppyType.RoyalFlush : startType + 1))
                        {
                            break;
                        }
                    }
                    // The sweep moves toward lower enum values and wraps from RoyalFlush (0) to
                    // AcePair (9).
                    showIdx = showIdx == enJoppyType.RoyalFlush ? enJoppyType.AcePair : showIdx - 1;
                }
            }
            // The start row's flashes are killed and removed from the tracking list, and the alpha
            // is set back to 1 explicitly so the row ends fully visible.
            if (mJappyTween[1] != null)
            {
                mJappyTween[1].Kill(true);
                mTextFlashingTweenLst.Remove(mJappyTween[1]);
                lastJappyImg.color = new Color(lastJappyImg.color.r, lastJappyImg.color.g,
                    lastJappyImg.color.b, 1);
            }
            if (mJappyTween[2] != null)
            {
                mJappyTween[2].Kill(true);
                mTextFlashingTweenLst.Remove(mJappyTween[2]);
                lastJappyImg.transform.GetChild(0).GetComponent<Text>().color =
                    new Color(lastJappyImg.transform.GetChild(0).GetComponent<Text>().color.r
                    , lastJappyImg.transform.GetChild(0).GetComponent<Text>().color.g
                    , lastJappyImg.transform.GetChild(0).GetComponent<Text>().color.b
                    , 1);
            }
            mJappyTween[1] = null;
            mJappyTween[2] = null;
            long jappyValueLong = 0;
            // The winning row's shown value must parse as a long once commas are removed.
            // Otherwise the count-up, the win sound and soundAction are all skipped.
            if (long.TryParse(mJackPotRoot.transform.GetChild((int)jappyType).GetChild(0).GetComponent<Text>().text.Replace(",", string.Empty), out jappyValueLong))
            {
                Text lastJappyValue = lastJappyImg.transform.GetChild(0).GetComponent<Text>();
                Color tempColor = lastJappyValue.color;
                lastJappyValue.color = Color.red;
                // The start row's value text turns red and counts to jappyCount.
                LetNumberJump(jappyCount, lastJappyValue, true, false, null, 0f);
				LMMonoSingleton<SoundManager>.GetInstance().PlaySoundByKey(PokerSound.SevenPoker_JIPPY_WIN);
				if (soundAction != null)
                {
                    soundAction();
                }
            }
            // Runs whether or not the value parsed.
            UIGame6Root.GetInstance().SetRestartMask();
		}
		/// <summary>
		/// 設置欣
		/// </summary>
		/// <param name="value"></param>
		public void SetFullWin(long value)
        {
            // The FUL label and bonus text flash without end until StopTweens kills them.
            SetTextFormat(value, mBonusCountText, true, false);
            ControlTextFlashing(mTFFULText);
            ControlTextFlashing(mBonusCountText);
        }
		public void SetFulWinAni(long v)
		{
			// The bonus text must hold a number. It counts down by v with a 1 second delay and
			// stops at 0; for example "1,500" with v 2000 goes to 0.
			long fulLongValue = long.Parse(mBonusCountText.text.Replace(",", string.Empty));
			fulLongValue = fulLongValue - v < 0 ? 0 : fulLongValue - v;
			OnlyWinTextJump(fulLongValue, mBonusCountText, true, false, null, 1f);
		}
		/// <summary>
		/// 結束full獎勵並加到credit
		/// </summary>
		/// <param name="value"></param>
		/// <returns></returns>
		public float EndFullWin(long value)
		{
			// The text is set to value and then parsed back, so the target is value - value = 0.
			// The bonus counts from value down to 0 while the credit counts up by value. Both
			// changes are the same size, so OnlyWinTextJump gives them the same duration.
			SetTextFormat(value, mBonusCountText, true, false);
			float totalTime = 0f;
			ControlTextFlashing(mBonusCountText);
			long fulLongValue = long.Parse(mBonusCountText.text.Replace(",", string.Empty));
			fulLongValue = fulLongValue - value < 0 ? 0 : fulLongValue - value;
			totalTime = OnlyWinTextJump(fulLongValue, mBonusCountText, true, false);
			SetTFCrditValue(value, true, true, true, 0, totalTime, true);
			return totalTime;
		}
		/// <summary>
		/// 设置金额
		/// </summary>
		/// <param name="bonusCount"></param>
		/// <param name="isTween"></param>
		/// <param name="tweenDelay"></param>
		public void SetBonus(int bonusCount, bool isTween,float tweenDelay)
        {
            SetBonusText(bonusCount, isTween,tweenDelay);
        }
        public void SetOnlyWin(long CrditValue, int cardType)
        {
            // Only cardType 1 to 10 maps onto rows 9 to 0; any other value is ignored. For
            // example, cardType 6 maps to row 4, FullHouse.
            if (10 - cardType < 0)
            {
                return;
            }
            if (10 - cardType > 9)
            {
                return;
            }
            SetCardType((enJoppyType)(10 - cardType), CrditValue);
        }
		public void SetMurniWin(long murniWin, int cardType, long total)
		{
			Debug.Log("murni win" + murniWin);
			
			// GetComponentsInParent includes the object itself, so [0] is this value text and [1]
			// is the nearest Text above it. cardType must lie in 1 to 10 so the row index is
			// valid.
			long payValue = long.Parse(mJappyValueTexts[10 - cardType].GetComponentsInParent<Text>()[0].text.Replace(",", string.Empty));
			// Only when the row's paid value equals half of total does that parent Text turn red.
			if (payValue == total/2)
			{
				mJappyValueTexts[10 - cardType].GetComponentsInParent<Text>()[1].color = Color.red;
			} 
			ControlTextFlashing(mChipsCountTexts[10 - cardType]);
		}
		public void SetShadowBonusValue(long value)
        {
            PriSetShadowBonusValue(value);
        }
		public void SetShadowWin(long value)
		{
			Debug.Log("shadow bonus win");
			SetShadowBonusValue(value);
		}
        public float EndMurniWin(long Value, int cardType, long total)
        {
            float totalTime = 0f;
            Debug.Log("murni win" + Value);
            // Counts the row's chip count text down by Value, stopping at 0. The credit then
            // counts up by Value; the two run for the same time when the row held at least Value.
            totalTime = SetChipsPrizeWin(Value, 10 - cardType);
            SetTFCrditValue(Value, true, true, true, 0, totalTime, true);
            long payValue = long.Parse(mJappyValueTexts[10 - cardType].GetComponentsInParent<Text>()[0].text.Replace(",", string.Empty));
            if (payValue == total/2)
            {
                mJappyValueTexts[10 - cardType].GetComponentsInParent<Text>()[1].color = Color.red;
            }
            ControlTextFlashing(mChipsCountTexts[10 - cardType]);
            return totalTime;
        }
        public float EndShadowWin(long Value)
        {
            float totalTime = 0f;
            // The shadow text gets a plain number, which OnlyWinTextJump can parse before it
            // counts it down to 0.
            SetShadowBonusValue(Value);
            totalTime = OnlyWinTextJump(0, mBonusShadowText, false, false);
            SetTFCrditValue(Value, true, true, true, 0, totalTime, true);
            return totalTime;
        }
        public float EndOnlyWin(long CrditValue, int cardType)
        {
            float totalTime = 0;
            // The row highlight and the count-down happen only for a valid cardType. Otherwise the
            // credit is still added and 0 is returned.
            if (10 - cardType >= 0 && 10 - cardType <= 9)
            {
                SetCardType((enJoppyType)(10 - cardType), CrditValue);
                totalTime = SetJappyWin(CrditValue, 10 - cardType);
            }
            SetTFCrditValue(CrditValue, true, true, true, 0, totalTime, true);
            return totalTime;
        }
		/// <summary>
		/// 結束jappy獎勵並加到credit
		/// </summary>
		/// <param name="startType"></param>
		/// <param name="jappyType"></param>
		/// <param name="value"></param>
		/// <returns></returns>
        public float EndJappyWin(enJoppyType startType, enJoppyType jappyType, long value)
        {
            float totalTime = 0f;
            Text startText = mJackPotRoot.transform.GetChild((int)startType).GetComponent<Text>();
            Text jappyText = mJackPotRoot.transform.GetChild((int)jappyType).GetComponent<Text>();
            // The start row shows the win and turns red, and the final row's mask is lit and its
            // label flashes.
            mJappyValueTexts[(int)startType].text = mJappyValueTexts[(int)jappyType].text;
            mJappyValueTexts[(int)startType].color = Color.red;
            mJackPotRoot.transform.GetChild((int)jappyType).Find("Mask").GetComponent<Image>().color = new Color(1, 1, 1, 0.5f);
            ControlTextFlashing(jappyText);
            SetTextFormat(value, mJappyValueTexts[(int)startType], true, false);
            long jappyValue = value;
            // The start row's value was just set to value, so it normally parses back to value and
            // the count target becomes 0. If parsing fails, no credit is added and 0 is returned.
            if (long.TryParse(mJackPotRoot.transform.GetChild((int)startType).GetChild(0).GetComponent<Text>().text.Replace(",", string.Empty), out jappyValue))
            {
                Text startValueText = startText.transform.GetChild(0).GetComponent<Text>();
                Color tempColor = startValueText.color;
                startValueText.color = Color.red;
                totalTime = OnlyWinTextJump(jappyValue > value ? jappyValue - value : 0, mJappyValueTexts[(int)startType], true, false);
                SetTFCrditValue(value, true, true, true, 0, totalTime, true);
                // Sets the colour back right after the count starts; the count itself keeps
                // running in its tween.
                startValueText.color = tempColor;
            }
            return totalTime;
        }
		/// <summary>
		/// 設置角落類型的jappy
		/// </summary>
		/// <param name="JoppyType"></param>
		/// <param name="value"></param>
		public void SetCardType(enJoppyType JoppyType, long value)
        {
            Text awardText = mJackPotRoot.transform.GetChild((int)JoppyType).GetComponent<Text>();
            // Writes the amount in red into the row's value text and flashes the row label.
            SetTextFormat(value, mJappyValueTexts[(int)JoppyType], true, false);
            mJappyValueTexts[(int)JoppyType].color = Color.red;
			ControlTextFlashing(awardText);
        }
		/// <summary>
		/// 設置FUL文字
		/// </summary>
		/// <param name="value"></param>
		public void SetTFFulValue(string value)
		{
			// An empty value shows "error" after the localized label is replaced.
			if (!string.IsNullOrEmpty(value))
			{
				mTFFULText.text = LMMonoSingleton<LocManager>.GetInstance().GetText(LocKey.KEY_GAME6_TEXT_FUL) + " " + value;
			}
			else
			{
				mTFFULText.text = "error";
			}
		}
		/// <summary>
		/// 設置下注倍數文字
		/// </summary>
		/// <param name="value"></param>
		public void SetTFBetValue(string value)
		{
			mTFBetText.text = LMMonoSingleton<LocManager>.GetInstance().GetText(LocKey.KET_GAME6_TEXT_BET);
			// GetComponentsInChildren lists the component itself first, so [1] is the first Text
			// below it; the multiplier gets an "X" suffix.
			mTFBetText.GetComponentsInChildren<Text>()[1].text = string.IsNullOrEmpty(value) ? "error" : value + "X";
		}
		/// <summary>
		/// 設置credit數值
		/// </summary>
		/// <param name="value"></param>
		/// <param name="isTween"></param>
		/// <param name="isShow"></param>
		/// <param name="isAdd"></param>
		/// <param name="tweenDelay"></param>
		/// <param name="overrideTotalTime"></param>
		/// <param name="isOnlyWin"></param>
		public void SetTFCrditValue(long value, bool isTween, bool isShow, bool isAdd = false, float tweenDelay = 0f, float overrideTotalTime = -1f, bool isOnlyWin = false)
		{
			if (isAdd)
			{
				// Adding requires the shown credit value to be numeric once commas are removed.
				// Example: "1,200" plus 300 gives a target of 1500.
				value += long.Parse(mTFCrditText.GetComponentsInChildren<Text>()[1].text.Replace(",", string.Empty));
			}
			// Refreshes the localized label on every call; the number lives in the second Text
			// under it.
			mTFCrditText.text = LMMonoSingleton<LocManager>.GetInstance().GetText(LocKey.KEY_GAME6_TEXT_CRDIT);
			Text valueText = mTFCrditText.GetComponentsInChildren<Text>()[1];
			if (isShow)
			{
				if (isTween)
				{
					if (isOnlyWin)
					{
						// The win path times the count from the size of the change. The other path
						// uses a plain tween of overrideTotalTime, or TWEEN_PLAY_TIME when that is
						// -1.
						OnlyWinTextJump(value, valueText, true, false, null, tweenDelay, overrideTotalTime);
					}
					else
					{
						LetNumberJump(value, valueText, true, false, null, tweenDelay, overrideTotalTime);
					}
				}
				else
				{
					SetTextFormat(value, valueText, true, false);
				}
			}
			else
			{
				// Hiding only blanks the number, so a later isAdd call would fail to parse it.
				valueText.text = string.Empty;
			}
		}
        /// <summary>
        /// shadow-bonus特效
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        private IEnumerator ENShadowWin(long value)
        {
            SetShadowBonusValue(value);
            yield return new WaitForSeconds(1.5f);
        }

        #region function
        /// <summary>
		/// 设置喇叭闪动
		/// </summary>
		/// <param name="obj"></param>
		private void ControlImageFlashing(GameObject obj, bool isHide = false)
        {
            mImgFlashingTweenLst = mImgFlashingTweenLst ?? new List<Tween>();

            // The target needs a child named "Mask" with an Image. The fade starts at alpha 0 and
            // yoyos to 1: two loops end back at 0 (hide) and three end at 1, and OnKill sets that
            // end alpha.
            var targetImg = obj.transform.Find("Mask").GetComponent<Image>();
            targetImg.enabled = true;
            var tempColor = targetImg.color;
            targetImg.color = new Color(tempColor.r, tempColor.g, tempColor.b, 0);
            Tween tempTween = null;
            tempTween = targetImg.DOFade(1, UIGame6Config.TWEEN_FLASHING_TIME_IMG)
                .SetLoops(isHide ? 2 : 3, LoopType.Yoyo)
                .OnKill(() =>
                {
                    targetImg.color = new Color(targetImg.color.r, targetImg.color.g,
                        targetImg.color.b, isHide ? 0 : 1);
                    mImgFlashingTweenLst.Remove(tempTween);
                    tempTween = null;
                });
        }
		/// <summary>
		/// 设置文字闪动
		/// </summary>
		/// <param name="targetText"></param>
		/// <param name="isForever"></param>
		/// <param name="overrideTotalTime"></param>
		/// <returns></returns>
		private Tween ControlTextFlashing(Text targetText, bool isForever = true, float overrideTotalTime = -1)
        {
            mTextFlashingTweenLst = mTextFlashingTweenLst ?? new List<Tween>();
            // -1 stands for the config flash time. A forever flash (-1 loops) never completes on
            // its own and must be killed. A single loop fades 0 to 1 and then runs OnComplete.
            overrideTotalTime = overrideTotalTime == -1 ? UIGame6Config.TWEEN_FLASHING_TIME_TEXT : overrideTotalTime;
            var tempColor = targetText.GetComponent<Text>().color;
            targetText.GetComponent<Text>().color = new Color(tempColor.r, tempColor.g, tempColor.b, 0);
            Tween flashTween = null;
            flashTween = targetText.GetComponent<Text>().DOFade(1, overrideTotalTime)
                .SetLoops(isForever ? -1 : 1, LoopType.Yoyo).OnComplete(() =>
                {
                    // OnComplete puts the colour captured at the start back at alpha 1 and removes
                    // the tween from the list. StopTweens kills with Kill(false), which skips
                    // this, so ResetColor and the callers have to set alpha again themselves.
                    targetText.GetComponent<Text>().color = new Color(tempColor.r, tempColor.g,
                        tempColor.b, 1);
                    if (mTextFlashingTweenLst != null && mTextFlashingTweenLst.Contains(flashTween))
                    {
                        mTextFlashingTweenLst.Remove(flashTween);
                        flashTween = null;
                    }
                });
            mTextFlashingTweenLst.Add(flashTween);
            // Returned so callers can keep it and kill it later, as the jackpot slots and
            // mFullWinTween do.
            return flashTween;
        }
		/// <summary>
		/// 设置孤立的胜利数值
		/// </summary>
		/// <param name="winValue"></param>
		/// <returns></returns>
		public float SetChipsPrizeWin(long winValue, int idx)
        {
            // The row must show a number. The target is count minus winValue, stopping at 0; for
            // example "300" with 500 goes to 0.
            long count = long.Parse(mChipsCountTexts[idx].text.Replace(",", string.Empty));
            count = count - winValue < 0 ? 0 : count - winValue;
            mTFCrditText.text = LMMonoSingleton<LocManager>.GetInstance().GetText(LocKey.KEY_GAME6_TEXT_CRDIT);
            return OnlyWinTextJump(count, mChipsCountTexts[idx], true, false); ;
        }
		/// <summary>
		/// 设置jappy的胜利数值
		/// </summary>
		/// <param name="winValue"></param>
		/// <returns></returns>
		public float SetJappyWin(long winValue,int idx)
        {
            // Same count-down as SetChipsPrizeWin, but on the jackpot row's value text, which also
            // turns red.
            long count = long.Parse(mJappyValueTexts[idx].text.Replace(",", string.Empty));
            count = count - winValue < 0 ? 0 : count - winValue;
            mTFCrditText.text = LMMonoSingleton<LocManager>.GetInstance().GetText(LocKey.KEY_GAME6_TEXT_CRDIT);
            mJappyValueTexts[idx].color = Color.red;
            return OnlyWinTextJump(count, mJappyValueTexts[idx], true, false);
        }
        /// <summary>
        /// JP文字閃爍
        /// </summary>
        private void OnlyJPTextFlash()
        {
            mJappyTween = mJappyTween ?? new Tween[5];

            // Flashes forever at the TWEEN_JPTEXT_TIME rate until StopJappyTween kills slot 0.
            mJappyTween[0] = ControlTextFlashing(mJappyPointText, true, UIGame6Config.TWEEN_JPTEXT_TIME);
        }

		/// <summary>
		/// 設置jappy數值
		/// </summary>
		/// <param name="values"></param>
        private void SetJappyText(int[] values)
        {
            for (int i = 0; i < 10; i++)
            {
                // Row i takes values[10 - i], so values[10] goes to RoyalFlush and values[1] to
                // AcePair.
                mJappyValueTexts[i].text = GameHelper.GetMoneyStr(values[10 - i]);
            }
            for (int i = 0; i < mJappyValueTexts.Length; i++)
            {
                // Even rows get yellow and odd rows white, on both label and value. mJackPotRoot
                // needs at least as many children as there are value texts.
                if (i % 2 == 0)
                {
                    mJackPotRoot.transform.GetChild(i).GetComponent<Text>().color = TextColor_Yellow;
                    mJappyValueTexts[i].color = TextColor_Yellow;
                }
                else
                {
                    mJappyValueTexts[i].color = Color.white;
                    mJackPotRoot.transform.GetChild(i).GetComponent<Text>().color = Color.white;
                }
            }
        }
		/// <summary>
		/// 設置jappy數值 (數字跳動)
		/// </summary>
		/// <param name="values"></param>
        private void SetJappyTextWithAni(int[] values)
        {
            // Only the value texts are recoloured here; the row labels keep their colour.
            for (int i = 0; i < mJappyValueTexts.Length; i++)
            {
                if (i % 2 == 0)
                {
                    mJappyValueTexts[i].color = TextColor_Yellow;
                }
                else
                {
                    mJappyValueTexts[i].color = Color.white;
                }
            }
            for (int i = 0; i < 10; i++)
            {
                LetNumberJump(values[10 - i], mJappyValueTexts[i], true, false, null, 0f);
            }
        }

		/// <summary>
		/// 設置文字
		/// </summary>
		/// <param name="targetNumber"></param>
		/// <param name="targetText"></param>
		/// <param name="isAddComma"></param>
		/// <param name="isAddLeftZero"></param>
		private void SetTextFormat(long targetNumber, Text targetText, bool isAddComma, bool isAddLeftZero, string[] strs = null)
        {
            var showText = string.Empty;
            if (isAddLeftZero)
            {
                // Left-zero padding to 9 digits wins over comma formatting; for example 42 becomes
                // "000000042".
                showText = targetNumber.ToString().PadLeft(9, '0');
            }
            else if (isAddComma)
            {
                showText = GameHelper.GetMoneyStr(targetNumber);
            }
            else
            {
                showText = targetNumber.ToString();
            }
            // strs holds the old text split at ':'. When given, the prefix before the last colon
            // is kept through SetTargetTextLeftValue.
            if (strs == null || strs.Length == 0)
            {
                targetText.text = showText;
            }
            else
            {
                SetTargetTextLeftValue(strs, targetText, showText);
            }
        }
		/// <summary>
		/// 設置玩家現金
		/// </summary>
		/// <param name="playerCash"></param>
		/// <param name="isTween"></param>
        private void SetPlayerCash(long playerCash, bool isTween)
        {
            // Negative cash is shown as 0.
            playerCash = playerCash > 0 ? playerCash : 0;
            if (isTween)
            {
                // The animated path keeps the "CASH: " prefix because LetNumberJump rewrites only
                // the part after the last colon. It needs the current text to end in a number.
                LetNumberJump(playerCash, mCashText, true, false, null, 0f);
            }
            else
            {
                mCashText.text = "CASH: " + GameHelper.GetMoneyStr(playerCash);
            }
        }
		/// <summary>
		/// 設置是用金額是影子
		/// </summary>
		/// <param name="value"></param>
        private void PriSetShadowBonusValue(long value)
        {
            if (value == 0)
            {
                // A zero value blanks the text and stops its flash. A nonzero value writes the
                // plain number and starts a new forever flash.
                if (mFullWinTween != null)
                {
                    mFullWinTween.Kill();
                }
                mBonusShadowText.text = string.Empty;
            }
            else
            {
                mBonusShadowText.text = value + string.Empty;
                mFullWinTween=ControlTextFlashing(mBonusShadowText);
            }
        }
		/// <summary>
		/// 设置金额
		/// </summary>
		/// <param name="bonusCount"></param>
		/// <param name="isTween"></param>
		/// <param name="tweenDelay"></param>
        private void SetBonusText(int bonusCount, bool isTween,float tweenDelay)
        {
            // Both -1 and 0 blank the bonus text.
            if (bonusCount == -1 || bonusCount == 0)
            {
                mBonusCountText.text = string.Empty;
                return;
            }
            if (isTween)
            {
                // An empty text would fail to parse in LetNumberJump, so it is seeded with "0" to
                // count up from zero.
                if (mBonusCountText.text.CompareTo(string.Empty) == 0)
                {
                    mBonusCountText.text = "0";
                }
                LetNumberJump(bonusCount, mBonusCountText, false, false,null,tweenDelay);
            }
            else
            {
                SetTextFormat(bonusCount, mBonusCountText, false, false);
            }
        }


        /// <summary>
        /// 设置数字增加
        /// </summary>
        /// <param name="targetCount"></param>
        /// <param name="targetText"></param>
        /// <param name="isAddComma"></param>
        /// <param name="isAddLeftZero"></param>
        /// <param name="onCountJumpEvent"></param>
        private void LetNumberJump(long targetCount, Text targetText, bool isAddComma, bool isAddLeftZero,
            UIGame6Config.CountJumpDelegate onCountJumpEvent, float tweenDelay,float overrideTotalTime=-1)
        {
            // -1 is a sentinel for the config default duration.
            if (overrideTotalTime == -1)
            {
                overrideTotalTime = UIGame6Config.TWEEN_PLAY_TIME;
            }
            long curCount = -1;
            // The text is split at ':' so that "CASH: 1,200" gives "CASH" and " 1,200". Only the
            // last piece is parsed after removing commas, and if it does not parse, no tween
            // starts.
            var strs = targetText.text.Split(':');
            if (long.TryParse(strs[strs.Length - 1].Replace(",", string.Empty), out curCount))
            {
                if (mCountJumpTweenLst == null)
                {
                    mCountJumpTweenLst = new List<Tween>();
                }
                // Tweens a float from the shown number to the target, floors each step, and
                // rewrites the text with its prefix. OnComplete writes the exact target.
                Tween addListTween = DOTween.To((v) =>
                {
                    long numValue = (long)Mathf.Floor(v);
                    curCount = numValue;
                    SetTextFormat(curCount, targetText, isAddComma, isAddLeftZero, strs);
                    if (onCountJumpEvent != null)
                    {
                        onCountJumpEvent();
                    }
                }, curCount, targetCount, overrideTotalTime).SetDelay(tweenDelay).OnComplete(() =>
                {
                    SetTextFormat(targetCount, targetText, isAddComma, isAddLeftZero, strs);
                });
                // Tracked so StopTweens can complete it at once.
                mCountJumpTweenLst.Add(addListTween);
            }
        }
        /// <summary>
        /// 设置数字增加
        /// </summary>
        /// <param name="targetCount"></param>
        /// <param name="targetText"></param>
        /// <param name="isAddComma"></param>
        /// <param name="isAddLeftZero"></param>
        /// <param name="onCountJumpEvent"></param>
        /// <param name="overrideTotalTime"></param>
        /// <returns></returns>
        private float OnlyWinTextJump(long targetCount, Text targetText, bool isAddComma, bool isAddLeftZero,
            UIGame6Config.CountJumpDelegate onCountJumpEvent=null, float tweenDelay=0, float overrideTotalTime = -1)
        {
            // The return value is the count duration, or 0 when the text does not parse or nothing
            // changes.
            var overridedTotalTime = 0f;
            long selectCount = -1;
            var strs = targetText.text.Split(':');

            // 是否數量改變從start到targetNum
            if (long.TryParse(strs[strs.Length - 1].Replace(",", string.Empty), out selectCount))
            {
                var delta = selectCount - targetCount > 0
                    ? selectCount - targetCount
                    : targetCount - selectCount;
                // 分割成個拆成100塊 Time
                var tempList = new List<float>();
                // Splits the change into digit chunks, one per power of ten. Each chunk takes its
                // value / 100 seconds. Example: 1234 gives 234 units (2.34 s) and then 1000 (1.00
                // s, 100 tens), for 3.34 s in all.
                while (delta > 0)
                {
                    var second = delta % 1000;
                    if (second < 100)
                    {
                        // A chunk below 100 takes 1000 more from the higher digits so no chunk is
                        // tiny. Example: 5000 gives 1000 units (10 s) and then 4000 (4 s, 400
                        // tens). Small leftovers with no higher digits become 0.
                        second = delta >= 1000 ? 1000 + second : 0;
                    }
                    overridedTotalTime += second / 100f;
                    tempList.Add(second / 100f);
                    delta -= second;
                    delta /= 10;
                }
                // A change of 0 gives no chunks, so the text is set at once, 0 is returned and no
                // sound plays.
                if (tempList.Count <= 0)
                {
                    SetTextFormat(targetCount, targetText, isAddComma, isAddLeftZero, strs);
                    return 0;
                }

                Debug.Log("all time is " + overridedTotalTime);
                if (mCountJumpTweenLst == null)
                {
                    mCountJumpTweenLst = new List<Tween>();
                }
                long nowCurCount = 0;
                // The loop sound started here is stopped in OnComplete. StopTweens kills these
                // tweens with completion, so the sound also stops there.
                LMMonoSingleton<SoundManager>.GetInstance().PlayLoopSoundByKey(PokerSound.SevenPoker_CHIPS_MOVETO_TABLE);
                Tween addListTween = DOTween.To((v) =>
                {
                    var numValue = v;
                    // v runs linearly over the total time. The first chunk moves 100 per second,
                    // and chunk i moves 100 × 10^i per second. With 1234, v 3.0 gives 234 + 0.66 ×
                    // 1000 = 894.
                    if (numValue <= tempList[0])
                    {
                        nowCurCount = (long)(numValue * 100);
                    }
                    else
                    {
                        numValue -= tempList[0];
                        nowCurCount = (long)(tempList[0] * 100);
                        int i = 1;
                        while (numValue > 0)
                        {
                            var tempF = tempList[i] - numValue;
                            if (tempF > 0)
                            {
                                nowCurCount = nowCurCount + (long)(numValue * Mathf.Pow(10, i) * 100);
                            }
                            else
                            {
                                nowCurCount = nowCurCount + (long)(tempList[i] * Mathf.Pow(10, i) * 100);
                            }
                            numValue -= tempList[i];
                            i++;
                        }
                    }
                    // The amount moved is applied from the start value toward the target and
                    // clamped so the text never passes the target.
                    if (selectCount > targetCount)
                    {
                        nowCurCount = selectCount - nowCurCount;
                        if (nowCurCount < targetCount)
                        {
                            nowCurCount = targetCount;
                        }
                    }
                    else if (selectCount < targetCount)
                    {
                        nowCurCount = selectCount + nowCurCount;
                        if (nowCurCount > targetCount)
                        {
                            nowCurCount = targetCount;
                        }
                    }
                    SetTextFormat(nowCurCount, targetText, isAddComma, isAddLeftZero, strs);
                    if (onCountJumpEvent != null)
                    {
                        onCountJumpEvent();
                    }
                }, 0f, overridedTotalTime, overridedTotalTime)
                    .SetDelay(tweenDelay).SetEase(Ease.Linear)
                    .OnComplete(() =>
                {
                    SetTextFormat(targetCount, targetText, isAddComma, isAddLeftZero, strs);
                    LMMonoSingleton<SoundManager>.GetInstance().StopLoopSound();
                });
                mCountJumpTweenLst.Add(addListTween);
            }
            return overridedTotalTime;
        }
        /// <summary>
        /// 处理冒号
        /// </summary>
        /// <param name="targetText"></param>
        private void SetTargetTextLeftValue(string[] strs ,Text targetText,string value)
        {
            // 若matching string 背 前面的style覆蓋
            if (strs.Length != 1)
            {
                // Rebuilds the text from the pieces before the last colon, then adds ": " and the
                // new value, so "CASH: 1,200" becomes "CASH: 1,300".
                targetText.text = string.Empty;
                for (int i = 0; i < strs.Length - 1; i++)
                {
                    targetText.text += strs[i];
                }
                targetText.text += ": " + value;
            }
            else
            {
                targetText.text = value;
            }
        }
		/// <summary>
		/// 重置颜色
		/// </summary>
		private void ResetColor()
        {
            // Also brings alpha back to 1 on chip texts whose flashes were killed part-way.
            for (int i = 0; i < mChipsCountTexts.Length; i++)
            {
				mChipsCountTexts[i].color = new Color(0, 0.93333333333333333333333333333333f, 0, 1);
				mChipsValueTexts[i].color = new Color(0.91372549019607843137254901960784f, 0.70196078431372549019607843137255f, 0.019607843137254901960784313725490f, 1);
			}
			mTFFULText.color = Color.white;
			mBonusCountText.color = Color.red;
		}
		/// <summary>
		/// tween killl Jappy
		/// </summary>
		private void StopJappyTween()
        {
            // Stops the jackpot coroutines without nulling their handles and completes every
            // jackpot tween slot. It then clears all row masks and hides the JP point text.
            if (mJappyAniCor != null)
            {
                StopCoroutine(mJappyAniCor);
            }
            if (mJpTextAniCor != null)
            {
                StopCoroutine(mJpTextAniCor);
            }
            if (mJappyTween != null)
            {
                for (int i = 0; i < mJappyTween.Length; i++)
                {
                    if (mJappyTween[i] != null)
                    {
                        mJappyTween[i].Kill(true);
                        mJappyTween[i] = null;
                    }
                }
            }
            HideAllChipsMask();
            mJappyPointText.color = new Color(mJappyPointText.color.r, mJappyPointText.color.g, mJappyPointText.color.b, 0);
        }
		private void StopCor()
		{
			if (mJappyAniCor != null)
			{
				StopCoroutine(mJappyAniCor);
				mJappyAniCor = null;
			}
			if (mJpTextAniCor != null)
			{
				StopCoroutine(mJpTextAniCor);
				mJpTextAniCor = null;
			}
			if (FullAniCor != null)
			{
				StopCoroutine(FullAniCor);
				FullAniCor = null;
			}
		}
		/// <summary>
		/// tween kill tweenTox
		/// </summary>
		private void StopTweens()
        {
			if (mCountJumpTweenLst != null)
            {
                for (int i = 0; i < mCountJumpTweenLst.Count; i++)
                {
                    // Count tweens are completed so each text shows its final value; flashes are
                    // killed without completion.
                    mCountJumpTweenLst[i].Kill(true);
                }
                mCountJumpTweenLst.Clear();
                // Set to null so ControlTextFlashing and the count methods create new lists on
                // demand.
                mCountJumpTweenLst = null;
            }
            if (mTextFlashingTweenLst != null)
            {
                for (int i = 0; i < mTextFlashingTweenLst.Count; i++)
                {
                    mTextFlashingTweenLst[i].Kill(false);
                }
                mTextFlashingTweenLst.Clear();
                mTextFlashingTweenLst = null;
            }
			StopJappyTween();
        }
		/// <summary>
		/// 隐藏全部YY.MASK
		/// </summary>
		private void HideAllChipsMask()
        {
            // Every child of mJackPotRoot must have a "Mask" child with an Image.
            for (int i = 0; i < mJackPotRoot.transform.childCount; i++)
            {
                mJackPotRoot.transform.GetChild(i).transform.Find("Mask").GetComponent<Image>().color = new Color(1, 1, 1, 0);
            }
        }
		/// <summary>
		/// 设置各個位置士
		/// </summary>
		/// <param name="chips"></param>
		/// <param name="targetTexts"></param>
		/// <param name="isTurnNumToStr"></param>
		private void SetChipsShow(int[] chips, Text[] targetTexts, bool isTurnNumToStr)
        {
            // A null array blanks every text. A shorter array blanks the remaining texts, and
            // extra entries are ignored. isTurnNumToStr turns on comma formatting.
            if (chips == null)
            {
                for (int i = 0; i < targetTexts.Length; i++)
                {
                    targetTexts[i].text = string.Empty;
                }
                return;
            }
            for (int i = 0; i < targetTexts.Length; i++)
            {
                if (i < chips.Length)
                {
                    SetTextFormat(chips[i], targetTexts[i], isTurnNumToStr, false);
                    continue;
                }
                targetTexts[i].text = string.Empty;
            }
        }

        public void SetFulShow(int fulRank)
        {
            // The rank is taken mod 13, and 1, 11, 12 and 0 become A, J, Q and K. For example 13
            // gives "K", 14 gives "A" and 10 stays "10".
            var fulShow = (fulRank % 13).ToString();
            switch (fulShow)
            {
                case "1":
                    fulShow = "A";
                    break;
                case "11":
                    fulShow = "J";
                    break;
                case "12":
                    fulShow = "Q";
                    break;
                case "0":
                    fulShow = "K";
                    break;
                default:
                    break;
            }
            SetTFFulValue(fulShow);

        }
        private void DestroyText()
        {
            mBonusShadowText = null;
            mCashText = null;
            mBonusCountText = null;
        }
        #endregion function
    }
}
