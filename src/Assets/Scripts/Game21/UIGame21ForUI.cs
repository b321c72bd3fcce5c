/*
 * Draws the table's frame and turns its buttons into events: back, a bet step of +1 or -1, or a
 * bet menu index. The owner pushes the state in: the bet list, the current bet, the win, the
 * periode, the room, the level and the free games. Init must run once before the buttons work. The
 * win either jumps or rolls up from the last value shown. The Play coroutines each put a caption
 * on the animation text and wait, so the caller paces its sequence by yielding them in turn.
 */
using System;
using System.Collections;
using BirdsPartyProto;
using UnityEngine;
using UnityEngine.UI;

namespace Game21
{
    // The table's frame: back, the bet with its menu and side buttons, the win (rolled up), the round's periode and
    // room, the level and free-game status, and the level and free-game animations.
    class UIGame21ForUI : MonoBehaviour
    {
        [SerializeField]
        private Button mBackButton;
        [SerializeField]
        private Button mBetAddButton;
        [SerializeField]
        private Button mBetSubButton;
        [SerializeField]
        private Transform mBetMenu;
        [SerializeField]
        private Button mBetItemTemplate;
        [SerializeField]
        private Text mBetText;
        [SerializeField]
        private Text mWinText;
        [SerializeField]
        private Text mPeriodeText;
        [SerializeField]
        private Text mRoomIdText;
        [SerializeField]
        private Text mSymbolProgressText;
        [SerializeField]
        private Text mStatusText;
        [SerializeField]
        private Text mFreeTimesText;
        [SerializeField]
        private Text mFreeOverrideText;
        [SerializeField]
        private Text mAnimationText;

        /// <summary>
        /// Starts empty so RefreshBetMenu can run before any bet list arrives.
        /// </summary>
        private int[] mBetArray = new int[0];
        private int mBetCount;
        /// <summary>
        /// The value currently on screen. It is updated on every rolled frame, so a new roll
        /// continues from wherever an interrupted one stopped.
        /// </summary>
        private long mWin;
        private Coroutine mRollCor;

        internal event Action onBackEvent;
        internal event Action<int> onBetChangeByMenuEvent;
        internal event Action<int> onBetChangeBySideBtnEvent;

        internal void Init()
        {
            mBackButton.onClick.AddListener(() => { if (onBackEvent != null) onBackEvent(); });
            mBetAddButton.onClick.AddListener(() => { if (onBetChangeBySideBtnEvent != null) onBetChangeBySideBtnEvent(1); });
            mBetSubButton.onClick.AddListener(() => { if (onBetChangeBySideBtnEvent != null) onBetChangeBySideBtnEvent(-1); });
            // The template stays hidden and is only cloned. RefreshBetMenu skips it when it clears
            // the menu.
            mBetItemTemplate.gameObject.SetActive(false);
        }

        internal void SetPlayByMyself(bool isPlayByMyself)
        {
            mBetAddButton.interactable = isPlayByMyself;
            mBetSubButton.interactable = isPlayByMyself;
        }

        internal void SetPeriode(string periode)
        {
            mPeriodeText.text = periode;
        }

        internal void SetRoomId(string roomId)
        {
            mRoomIdText.text = roomId;
        }

        internal void SetBetCount(int betCount)
        {
            // The menu marks are not redrawn here. They change only on the next RefreshBetMenu.
            mBetCount = betCount;
            mBetText.text = betCount.ToString();
        }

        internal void SetBetArray(int[] betArray)
        {
            // A null list becomes empty, which leaves the menu with no items.
            mBetArray = betArray ?? new int[0];
            RefreshBetMenu();
        }

        // One button a bet, the current one marked.
        internal void RefreshBetMenu()
        {
            // Every child except the template is destroyed. Each call rebuilds the menu from
            // scratch, so items never pile up.
            for (int i = mBetMenu.childCount - 1; i >= 0; i--)
            {
                if (mBetMenu.GetChild(i) != mBetItemTemplate.transform)
                {
                    Destroy(mBetMenu.GetChild(i).gameObject);
                }
            }
            for (int i = 0; i < mBetArray.Length; i++)
            {
                // A copy is taken for each pass because all the closures would otherwise share the
                // loop's i and report the final value. The event carries this index, not the bet
                // amount.
                int rank = i;
                Button item = Instantiate(mBetItemTemplate, mBetMenu);
                item.name = "Bet" + i;
                item.gameObject.SetActive(true);
                // The item equal to the current bet is bracketed. With bets {10, 20, 50} and a bet
                // of 20, the labels read 10, [20], 50.
                item.GetComponentInChildren<Text>().text = mBetArray[i] == mBetCount ? "[" + mBetArray[i] + "]" : mBetArray[i].ToString();
                item.onClick.AddListener(() => { if (onBetChangeByMenuEvent != null) onBetChangeByMenuEvent(rank); });
            }
        }

        internal void BetWinChange(long win)
        {
            mWin = win;
            mWinText.text = win.ToString("N0");
        }

        // Counts the shown win up to win over half a second.
        internal void BetWinRoll(long win)
        {
            // A running roll is stopped first, so two rolls never write the text at once.
            if (mRollCor != null)
            {
                StopCoroutine(mRollCor);
            }
            mRollCor = StartCoroutine(Roll(mWin, win));
        }

        private IEnumerator Roll(long from, long to)
        {
            // The roll interpolates linearly over half a second, one step per frame. Rolling 100
            // to 300, at t = 0.25 the display shows 100 + 200 × 0.5 = 200.
            for (float t = 0; t < 0.5f; t += Time.deltaTime)
            {
                BetWinChange(from + (long)((to - from) * (t / 0.5f)));
                yield return null;
            }
            // The loop ends before t reaches 0.5, so this final call shows the exact target.
            BetWinChange(to);
            mRollCor = null;
        }

        internal void SetSymbolProgress(int count, int total)
        {
            mSymbolProgressText.text = count + "/" + total;
        }

        internal void SetFreeGameTimes(int used, int total)
        {
            mFreeTimesText.text = used + "/" + total;
        }

        internal void SetFreeGameOverride(int freeGameOverride)
        {
            mFreeOverrideText.text = "x" + freeGameOverride;
        }

        internal void SetGameStatus(EnGameStatus status, int level)
        {
            mStatusText.text = status == EnGameStatus.enGameState_In_SmallGame ? "FREE GAME" : "LEVEL " + level;
            // The free-times counter is visible only during the free game.
            mFreeTimesText.gameObject.SetActive(status == EnGameStatus.enGameState_In_SmallGame);
        }

        internal void ResetView()
        {
            mAnimationText.text = string.Empty;
        }

        internal IEnumerator PlayLevelClear(int level, float time)
        {
            mAnimationText.text = "LEVEL " + level + " CLEAR";
            yield return new WaitForSeconds(time);
        }

        internal IEnumerator PlayLevelChange(int from, int to)
        {
            // A target above MaxLevel (3), such as 4, is the free game.
            mAnimationText.text = to > Game21Const.MaxLevel ? "FREE GAME" : "LEVEL " + to;
            yield return new WaitForSeconds(Game21Const.WaitTime);
        }

        internal IEnumerator PlayFreeGameStart(int freeGameOverride, Vector3 from, Vector3 to)
        {
            mAnimationText.text = "FREE GAME x" + freeGameOverride;
            yield return new WaitForSeconds(Game21Const.WaitTime);
        }

        internal IEnumerator PlayFreeGameSettlement(long totalWin)
        {
            mAnimationText.text = "FREE GAME WIN " + totalWin.ToString("N0");
            yield return new WaitForSeconds(Game21Const.WaitTime);
        }
    }
}
