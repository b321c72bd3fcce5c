/*
 * Drives a poker screen's player button bar: bet, fold, card and logo buttons that place a bet,
 * coin-exchange buttons moved along local X with DOTween, a full-house button and a cash label.
 * Clicks play a SoundManager sound and forward to the UIGame6Root singleton, and a failed bet or
 * fold shows a no-chips tip. ShowBetFoldButton clears the bet, fold and card listeners and stores
 * the IsShowBet and IsShowFold flags that Update and the click coroutines read later. It then
 * either disables the buttons or rewires them. Running tweens live in mButtonFlyDic so
 * StopAllTween can kill them, and OnDestroy stops them before unhooking listeners.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using System.Linq;
namespace Game6
{
    public class UIGame6UserBar : MonoBehaviour
    {
        /// <summary>
        /// Local X used as the alternate button position in ShowCoinButton and UpdateCoinButton;
        /// the other position is 0, so the two layouts sit 600 units apart.
        /// </summary>
        private int mOffsetCount = 600;
        Color fulTextColor = new Color(0f, 0f, 0f, 1f);
        [SerializeField] Button[] mCardAsBetButton;
        [SerializeField] Button mCrditAsCoinButton;
        [SerializeField] Button mLogoAsBetButton;
        [SerializeField] Button mFullHouseBtn;
        [SerializeField] Button mBetButton;
        [SerializeField] Button mFoldButton;
        [SerializeField] Button mConvertButton;
        [SerializeField] Button mCoinInButton;
        [SerializeField] Button mCoinOutButton;
        [SerializeField] Button mCashRefreshButton;
        [SerializeField] Animator mBetAni;
        [SerializeField] Animator mFoldAni;
        [SerializeField] GameObject mCoinBtnRoot;
        [SerializeField] GameObject mBetFoldRoot;
        [SerializeField] GameObject mFullCahRoot;
        [SerializeField] Sprite mFULBtnSprite;
        [SerializeField] Sprite mGrayBtnSprite;
        [SerializeField] Text mCashText;
        /// <summary>
        /// Running move tweens keyed by target GameObject name, created lazily by the move methods;
        /// two targets with the same name share one entry, so starting a tween on one kills the
        /// other's.
        /// </summary>
        Dictionary<string, DG.Tweening.Tween> mButtonFlyDic;
        /// <summary>
        /// Last enable flags passed to ShowBetFoldButton; the delayed show in Update waits on
        /// IsShowBet, and the click coroutines restore the buttons from both flags.
        /// </summary>
        bool IsShowBet = true;
        bool IsShowFold = true;
        /// <summary>
        /// Real-time stamp of a pending delayed bet/fold show, or -1 when none is pending; Update
        /// fires the show one second after it.
        /// </summary>
        float WillShowBetTime = -1;
        bool IsShowSave = false;

        /// <summary>
        /// Handle of the running ENAfterClick coroutine, kept so AfterClick and StopAllTween can
        /// stop it before another starts.
        /// </summary>
        Coroutine ShowBetBtnCor;

        delegate void OnCompleteDo();
        event OnCompleteDo onCompletDo;

        /// <summary>
        /// Shared by the convert, coin-in and credit buttons (see AddButtonListener): plays the
        /// redeem sound and passes code 1 to UIGame6Root.OnCallButton.
        /// </summary>
        void HandleConvertEvent()
        {
            LMMonoSingleton<SoundManager>.GetInstance().PlaySoundByKey(PokerSound.SevenPoker_CHIPS_REDEEM);

            UIGame6Root.GetInstance().OnCallButton(1);
        }

        /// <summary>
        /// Unhooks listeners and drops the references. ChangeCardAsBetBtnClick(null) has to run
        /// before mCardAsBetButton is nulled because it loops over that array. After this, any
        /// method touching these buttons throws NullReferenceException.
        /// </summary>
        private void RemoveButtonListener()
        {
            mFullHouseBtn.onClick.RemoveListener(HandleFullHouseOpenEvent);
            mFullHouseBtn = null;
            mBetButton.onClick.RemoveAllListeners();
            mBetButton = null;
            mFoldButton.onClick.RemoveListener(HandleFlodEvent);
            mFoldButton = null;
            mConvertButton.onClick.RemoveListener(HandleConvertEvent);
            mConvertButton = null;
            mCoinInButton.onClick.RemoveListener(HandleConvertEvent);
            mCoinInButton = null;
            mCrditAsCoinButton.onClick.RemoveAllListeners();
            mCrditAsCoinButton = null;
            mCoinOutButton.onClick.RemoveListener(HandleCoinOutEvent);
            mCoinOutButton = null;
            ChangeCardAsBetBtnClick(null);
            mCardAsBetButton = null;
            mLogoAsBetButton = null;
            mCashRefreshButton.onClick.RemoveAllListeners();
            mCashRefreshButton = null;
        }

        /// <summary>
        /// Ends every tween in mButtonFlyDic and the ENAfterClick coroutine. With complete true
        /// each tween jumps to its end and runs its OnComplete; with false it stops where it is.
        /// </summary>
        private void StopAllTween(bool complete = true)
        {
            if (null != mButtonFlyDic && mButtonFlyDic.Count > 0)
            {
                // Values are copied to a list because a completing Kill runs OnComplete, which
                // removes its own entry from mButtonFlyDic and would otherwise change the
                // dictionary while it is being enumerated.
                List<DG.Tweening.Tween> tweens = mButtonFlyDic.Values.ToList();
                for (int i = 0; i < tweens.Count; i++)
                {
                    TweenExtensions.Kill(tweens[i], complete);
                }

                // Clears the entries left behind when complete is false, since no callback removes
                // them then.
                mButtonFlyDic.Clear();
            }

            if (null != ShowBetBtnCor)
            {
                StopCoroutine(ShowBetBtnCor);
                ShowBetBtnCor = null;
            }
        }

        /// <summary>
        /// Lays out the convert, coin-in and coin-out buttons by gameType. 0 hides all three. 1
        /// puts convert at X 0 and the coin pair at -600. 2 swaps that. 3 is like 2 with coin-out
        /// hidden. Any other value shows all three at X 0 without a tween; for example, gameType 4
        /// makes all three active (4 != 0) and snaps each to X 0.
        /// </summary>
        public void ShowCoinButton(bool trigger, bool doFly, int gameType)
        {
            mConvertButton.gameObject.SetActive(gameType != 0);
            mCoinInButton.gameObject.SetActive(gameType != 0);
            mCoinOutButton.gameObject.SetActive(gameType != 0);
            if (gameType == 1)
            {
                DoButtonLocalMovexX(0f, doFly, 0f, mConvertButton.gameObject);
                DoButtonLocalMovexX(-mOffsetCount, doFly, 0f, mCoinInButton.gameObject, mCoinOutButton.gameObject);
            }
            else if (gameType == 2)
            {
                DoButtonLocalMovexX(-mOffsetCount, doFly, 0f, mConvertButton.gameObject);
                DoButtonLocalMovexX(0f, doFly, 0f, mCoinInButton.gameObject, mCoinOutButton.gameObject);
            }
            else if (gameType == 3)
            {
                DoButtonLocalMovexX(-mOffsetCount, doFly, 0f, mConvertButton.gameObject);
                DoButtonLocalMovexX(0f, doFly, 0f, mCoinInButton.gameObject, mCoinOutButton.gameObject);
                // Coin-out is deactivated only after its move was set up, because
                // DoButtonLocalMovexX tweens only objects that are active at the time of the call.
                mCoinOutButton.gameObject.SetActive(false);
            }
            else
            {
                // The no-tween path is forced here whatever doFly says, so these buttons snap
                // straight to X 0.
                DoButtonLocalMovexX(0f, false, 0f, mConvertButton.gameObject, mCoinInButton.gameObject, mCoinOutButton.gameObject);
            }
        }

        /// <summary>
        /// Coin-out click: plays the click sound and passes code 2 to UIGame6Root.OnCallButton.
        /// </summary>
        void HandleCoinOutEvent()
        {
            LMMonoSingleton<SoundManager>.GetInstance().PlaySoundByKey(PokerSound.SevenPoker_CLICK);

            UIGame6Root.GetInstance().OnCallButton(2);
        }

        /// <summary>
        /// Polls the delayed show armed by MarkBetFoldButtonShow or ShowBetFoldButtonAfterSendCard;
        /// realtimeSinceStartup ignores Time.timeScale. Example: stamped at 12.3 s, the first frame
        /// at or past 13.3 s with IsShowBet true enables both buttons.
        /// </summary>
        void Update()
        {
            // If IsShowBet is false when the second has passed, the stamp stays pending and fires
            // on the first frame IsShowBet is true again.
            if (WillShowBetTime != -1 && IsShowBet && Time.realtimeSinceStartup >= WillShowBetTime + 1f)
            {
                // The stamp is reset before showing, so each stamp produces one show.
                WillShowBetTime = -1f;
                ShowBetFoldButton(false, true, true, true);
            }
        }

        /// <summary>
        /// Wires the buttons whose handler does not change. Bet, fold and card buttons are wired by
        /// ShowBetFoldButton and ChangeBetButtonEvent, and the full-house button by ShowFulButton.
        /// </summary>
        void AddButtonListener()
        {
            mConvertButton.onClick.AddListener(HandleConvertEvent);
            mCoinInButton.onClick.AddListener(HandleConvertEvent);
            // The credit button and the coin-in button share the convert handler.
            mCrditAsCoinButton.onClick.AddListener(HandleConvertEvent);
            mCoinOutButton.onClick.AddListener(HandleCoinOutEvent);
            // The logo button goes straight to HandleBetEvent, whatever mode the bet button is in.
            mLogoAsBetButton.onClick.AddListener(HandleBetEvent);
            // Binds the refresh to the UIGame6Root instance returned at this moment.
            mCashRefreshButton.onClick.AddListener(UIGame6Root.GetInstance().SendRefreshBalance);
        }

        /// <summary>
        /// Handler the bet and card buttons get in save mode (ChangeBetButtonEvent(false)): plays
        /// the click sound and calls UIGame6Root.SendSave.
        /// </summary>
        void HandleSaveEvent()
        {
            LMMonoSingleton<SoundManager>.GetInstance().PlaySoundByKey(PokerSound.SevenPoker_CLICK);

            UIGame6Root.GetInstance().SendSave();
        }

        void DestoryAnimator()
        {
            mBetAni = null;
            mFoldAni = null;
        }

        /// <summary>
        /// Fixed listeners are added once here; OnDestroy removes them.
        /// </summary>
        void Start()
        {
            AddButtonListener();
        }

        /// <summary>
        /// Tweens are killed without completing, so no OnComplete touches buttons or the dictionary
        /// during teardown. Listeners are removed next, while the button references still exist,
        /// and the root references are cleared last.
        /// </summary>
        private void OnDestroy()
        {
            StopAllTween(false);
            RemoveButtonListener();
            DestoryGameObject();
        }

        /// <summary>
        /// Replaces the listeners on every card button with action. Passing null leaves them with
        /// none, which is how the card buttons are disabled.
        /// </summary>
        void ChangeCardAsBetBtnClick(UnityEngine.Events.UnityAction action)
        {
            for (int i = 0; i < mCardAsBetButton.Length; i++)
            {
                mCardAsBetButton[i].onClick.RemoveAllListeners();
            }

            if (null != action)
            {
                for (int i = 0; i < mCardAsBetButton.Length; i++)
                {
                    mCardAsBetButton[i].onClick.AddListener(action);
                }
            }
        }

        public void Reset()
        {
        }

        //入口--状态
        public void Init(UIGame6Root.GameState state, bool cashAndBetActive = true)
        {
            // Completing running tweens first lands each button at its target before visibility
            // changes.
            StopAllTween(true);
            // Watcher hides bet, fold, the coin root and the full cash root; any other state shows
            // them.
            mBetButton.gameObject.SetActive(state != UIGame6Root.GameState.Watcher);
            mFoldButton.gameObject.SetActive(state != UIGame6Root.GameState.Watcher);
            mCoinBtnRoot.SetActive(state != UIGame6Root.GameState.Watcher);
            mFullCahRoot.SetActive(state != UIGame6Root.GameState.Watcher);
            // With cashAndBetActive false, the cash text keeps its current visibility.
            if (cashAndBetActive)
            {
                mCashText.gameObject.SetActive(state != UIGame6Root.GameState.Watcher);
            }
            // Resets the label to the localized bet text, which ShowSaveButton replaces with the
            // save text.
            mBetButton.GetComponentInChildren<Text>().text = LMMonoSingleton<LocManager>.GetInstance().GetText(LocKey.KEY_GAME6_BUTTON_BET);
        }

        /// <summary>
        /// Full-house click, wired by ShowFulButton or SetFullButton with true: plays the click
        /// sound and calls UIGame6Root.ShowEditFULPage.
        /// </summary>
        void HandleFullHouseOpenEvent()
        {
            LMMonoSingleton<SoundManager>.GetInstance().PlaySoundByKey(PokerSound.SevenPoker_CLICK);

            UIGame6Root.GetInstance().ShowEditFULPage();
        }

        /// <summary>
        /// Same teardown as StopAllTween: kills each tween from a copied list (completing it when
        /// complete is true), clears the map and stops the click coroutine.
        /// </summary>
        private void HideUserButton(bool complete = true)
        {
            if (null != mButtonFlyDic && mButtonFlyDic.Count > 0)
            {
                List<DG.Tweening.Tween> tweens = mButtonFlyDic.Values.ToList();
                for (int i = 0; i < tweens.Count; i++)
                {
                    TweenExtensions.Kill(tweens[i], complete);
                }

                mButtonFlyDic.Clear();
            }

            if (null != ShowBetBtnCor)
            {
                StopCoroutine(ShowBetBtnCor);
                ShowBetBtnCor = null;
            }
        }

        /// <summary>
        /// Returns the bet button to bet mode: localized bet label, bet enabled, fold keeping its
        /// last flag. ChangeBetButtonEvent(true) then points the bet and card buttons at
        /// HandleBetEvent.
        /// </summary>
        public void ShowBFButton()
        {
            mBetButton.GetComponentInChildren<Text>().text = LMMonoSingleton<LocManager>.GetInstance().GetText(LocKey.KEY_GAME6_BUTTON_BET);
            ShowBetFoldButton(false, true, true, IsShowFold);
            ChangeBetButtonEvent(true);
        }

        /// <summary>
        /// Fold click: if SendBetType(1) reports success, the fold sound plays; on failure, the
        /// localized no-chips tip is shown.
        /// </summary>
        void HandleFlodEvent()
        {
            if (UIGame6Root.GetInstance().SendBetType(1))
            {
                LMMonoSingleton<SoundManager>.GetInstance().PlaySoundByKey(PokerSound.SevenPoker_GAME_FOLD);
            }
            else
            {
                UIGame6Root.GetInstance().ShowTips(LMMonoSingleton<LocManager>.GetInstance().GetText(LocKey.KEY_GAME6_INFO_NOCHIPS));
            }
        }

        /// <summary>
        /// Plays the click sound and passes code 2 to UIGame6Root.OnCallButton, the same call
        /// HandleCoinOutEvent makes.
        /// </summary>
        void HandleCoinInEvent()
        {
            LMMonoSingleton<SoundManager>.GetInstance().PlaySoundByKey(PokerSound.SevenPoker_CLICK);

            UIGame6Root.GetInstance().OnCallButton(2);
        }

        /// <summary>
        /// Arms the delayed show: Update enables bet and fold one real-time second after this call,
        /// and calling again before then restarts the wait.
        /// </summary>
        public void ShowBetFoldButtonAfterSendCard()
        {
            IsShowBet = true;

            WillShowBetTime = Time.realtimeSinceStartup;
        }

        /// <summary>
        /// Disables and dims both buttons for one second of scaled time (WaitForSeconds follows
        /// Time.timeScale). It then restores them from IsShowBet and IsShowFold as they are at that
        /// moment. The first call passes the current flags back, so it leaves them unchanged.
        /// </summary>
        IEnumerator ENAfterClick()
        {
            ShowBetFoldButton(true, false, IsShowBet, IsShowFold);

            yield return new WaitForSeconds(1f);
            ShowBetFoldButton(false, false, IsShowBet, IsShowFold);
        }

        /// <summary>
        /// Same sequence as ENAfterClick: one second disabled, then restored from the flags read at
        /// that time.
        /// </summary>
        IEnumerator ENAfterClickAgain()
        {
            ShowBetFoldButton(true, false, IsShowBet, IsShowFold);

            yield return new WaitForSeconds(1f);
            ShowBetFoldButton(false, false, IsShowBet, IsShowFold);
        }

        /// <summary>
        /// Runs the same one-second check as Update and fires the same show when due. The stamp
        /// reset keeps the two from showing twice for one stamp.
        /// </summary>
        void NoneBetFoldButtonShowActive()
        {
            if (WillShowBetTime != -1 && IsShowBet && Time.realtimeSinceStartup >= WillShowBetTime + 1f)
            {
                WillShowBetTime = -1f;
                ShowBetFoldButton(false, true, true, true);
            }
        }

        /// <summary>
        /// Stops any running click coroutine before starting ENAfterClick, so only one restore is
        /// pending. Otherwise an older coroutine could re-enable the buttons while a newer one
        /// still holds them disabled.
        /// </summary>
        void AfterClick()
        {
            if (null != ShowBetBtnCor)
            {
                StopCoroutine(ShowBetBtnCor);
                ShowBetBtnCor = null;
            }

            ShowBetBtnCor = StartCoroutine(ENAfterClick());
        }

        /// <summary>
        /// Same restart as AfterClick, also starting ENAfterClick.
        /// </summary>
        void RestartAfterClick()
        {
            if (null != ShowBetBtnCor)
            {
                StopCoroutine(ShowBetBtnCor);
                ShowBetBtnCor = null;
            }

            ShowBetBtnCor = StartCoroutine(ENAfterClick());
        }

        /// <summary>
        /// Dims both buttons and leaves them without listeners. Setting IsShowBet false also holds
        /// back any pending delayed show until IsShowBet becomes true again.
        /// </summary>
        public void HideBFButton()
        {
            ShowBetFoldButton(false, false, false, false);
        }

        public void HideBetFoldButton()
        {
            ShowBetFoldButton(false, false, false, false);
        }

        /// <summary>
        /// Points the bet button and every card button at HandleBetEvent (true) or HandleSaveEvent
        /// (false). This must run after ShowBetFoldButton, which rewires the bet button to
        /// HandleBetEvent and would otherwise replace the save handler.
        /// </summary>
        void ChangeBetButtonEvent(bool isBetEvent)
        {
            mBetButton.onClick.RemoveAllListeners();
            if (isBetEvent)
            {
                mBetButton.onClick.AddListener(HandleBetEvent);
                ChangeCardAsBetBtnClick(HandleBetEvent);
            }
            else
            {
                mBetButton.onClick.AddListener(HandleSaveEvent);
                ChangeCardAsBetBtnClick(HandleSaveEvent);
            }
        }

        /// <summary>
        /// Rewires the bet and card buttons the same way ChangeBetButtonEvent does.
        /// </summary>
        void SetBetButtonEvent(bool isBetEvent)
        {
            mBetButton.onClick.RemoveAllListeners();
            if (isBetEvent)
            {
                mBetButton.onClick.AddListener(HandleBetEvent);
                ChangeCardAsBetBtnClick(HandleBetEvent);
            }
            else
            {
                mBetButton.onClick.AddListener(HandleSaveEvent);
                ChangeCardAsBetBtnClick(HandleSaveEvent);
            }
        }

        /// <summary>
        /// Same teardown as RemoveButtonListener; the card loop again needs mCardAsBetButton still
        /// set.
        /// </summary>
        void RemoveListener()
        {
            mFullHouseBtn.onClick.RemoveListener(HandleFullHouseOpenEvent);
            mFullHouseBtn = null;
            mBetButton.onClick.RemoveAllListeners();
            mBetButton = null;
            mFoldButton.onClick.RemoveListener(HandleFlodEvent);
            mFoldButton = null;
            mConvertButton.onClick.RemoveListener(HandleConvertEvent);
            mConvertButton = null;
            mCoinInButton.onClick.RemoveListener(HandleConvertEvent);
            mCoinInButton = null;
            mCrditAsCoinButton.onClick.RemoveAllListeners();
            mCrditAsCoinButton = null;
            mCoinOutButton.onClick.RemoveListener(HandleCoinOutEvent);
            mCoinOutButton = null;
            ChangeCardAsBetBtnClick(null);
            mCardAsBetButton = null;
            mLogoAsBetButton = null;
            mCashRefreshButton.onClick.RemoveAllListeners();
            mCashRefreshButton = null;
        }

        /// <summary>
        /// Same arming as ShowBetFoldButtonAfterSendCard: sets IsShowBet and stamps real time for
        /// Update.
        /// </summary>
        public void MarkBetFoldButtonShow()
        {
            IsShowBet = true;

            WillShowBetTime = Time.realtimeSinceStartup;
        }
        /// <summary>
        /// Adds the same handlers as AddButtonListener. Calling both adds each handler twice, so
        /// one click would fire it twice.
        /// </summary>
        void AddListener()
        {
            mConvertButton.onClick.AddListener(HandleConvertEvent);
            mCoinInButton.onClick.AddListener(HandleConvertEvent);
            mCrditAsCoinButton.onClick.AddListener(HandleConvertEvent);
            mCoinOutButton.onClick.AddListener(HandleCoinOutEvent);
            mLogoAsBetButton.onClick.AddListener(HandleBetEvent);
            mCashRefreshButton.onClick.AddListener(UIGame6Root.GetInstance().SendRefreshBalance);
        }
        public void HideBetButton()
        {
        }
        void DestoryConent()
        {
            mBetAni = null;
            mFoldAni = null;
        }
        /// <summary>
        /// Clears the root references; OnDestroy calls this after the listeners are removed.
        /// </summary>
        void DestoryGameObject()
        {
            mCoinBtnRoot = null;
            mBetFoldRoot = null;
            mFullCahRoot = null;
        }
        void ReleaseGameObject()
        {
            mCoinBtnRoot = null;
            mBetFoldRoot = null;
            mFullCahRoot = null;
        }

        void HandleSaveClick()
        {
            LMMonoSingleton<SoundManager>.GetInstance().PlaySoundByKey(PokerSound.SevenPoker_CLICK);

            UIGame6Root.GetInstance().SendSave();
        }

        void OnStart()
        {
            AddButtonListener();
        }

        /// <summary>
        /// Unhooks listeners and clears the root references; afterwards the button fields are null,
        /// so AddButtonListener or the Show methods would throw.
        /// </summary>
        void OnRelease()
        {
            RemoveButtonListener();
            DestoryGameObject();
        }

        /// <summary>
        /// Same as HandleConvertEvent: plays the redeem sound, then passes code 1 to OnCallButton.
        /// </summary>
        void HandleRedeemClick()
        {
            LMMonoSingleton<SoundManager>.GetInstance().PlaySoundByKey(PokerSound.SevenPoker_CHIPS_REDEEM);

            UIGame6Root.GetInstance().OnCallButton(1);
        }

        /// <summary>
        /// Same as HandleFullHouseOpenEvent: plays the click sound, then calls ShowEditFULPage.
        /// </summary>
        void HandleFullHouseClick()
        {
            LMMonoSingleton<SoundManager>.GetInstance().PlaySoundByKey(PokerSound.SevenPoker_CLICK);

            UIGame6Root.GetInstance().ShowEditFULPage();
        }

        /// <summary>
        /// Same as ChangeCardAsBetBtnClick: removes all listeners before adding, so repeated calls
        /// do not stack handlers.
        /// </summary>
        void SetCardAsBetBtnClick(UnityEngine.Events.UnityAction action)
        {
            for (int i = 0; i < mCardAsBetButton.Length; i++)
            {
                mCardAsBetButton[i].onClick.RemoveAllListeners();
            }

            if (null != action)
            {
                for (int i = 0; i < mCardAsBetButton.Length; i++)
                {
                    mCardAsBetButton[i].onClick.AddListener(action);
                }
            }
        }

        /// <summary>
        /// Same layout rules as ShowCoinButton, per gameType.
        /// </summary>
        public void UpdateCoinButton(bool trigger, bool doFly, int gameType)
        {
            mConvertButton.gameObject.SetActive(gameType != 0);
            mCoinInButton.gameObject.SetActive(gameType != 0);
            mCoinOutButton.gameObject.SetActive(gameType != 0);
            if (gameType == 1)
            {
                DoButtonLocalMovexX(0f, doFly, 0f, mConvertButton.gameObject);
                DoButtonLocalMovexX(-mOffsetCount, doFly, 0f, mCoinInButton.gameObject, mCoinOutButton.gameObject);
            }
            else if (gameType == 2)
            {
                DoButtonLocalMovexX(-mOffsetCount, doFly, 0f, mConvertButton.gameObject);
                DoButtonLocalMovexX(0f, doFly, 0f, mCoinInButton.gameObject, mCoinOutButton.gameObject);
            }
            else if (gameType == 3)
            {
                DoButtonLocalMovexX(-mOffsetCount, doFly, 0f, mConvertButton.gameObject);
                DoButtonLocalMovexX(0f, doFly, 0f, mCoinInButton.gameObject, mCoinOutButton.gameObject);
                mCoinOutButton.gameObject.SetActive(false);
            }
            else
            {
                DoButtonLocalMovexX(0f, false, 0f, mConvertButton.gameObject, mCoinInButton.gameObject, mCoinOutButton.gameObject);
            }
        }

        /// <summary>
        /// Same as Init: completes tweens, sets visibility from the Watcher check and resets the
        /// bet label.
        /// </summary>
        public void SetUserState(UIGame6Root.GameState state, bool cashAndBetActive = true)
        {
            StopAllTween(true);
            mBetButton.gameObject.SetActive(state != UIGame6Root.GameState.Watcher);
            mFoldButton.gameObject.SetActive(state != UIGame6Root.GameState.Watcher);
            mCoinBtnRoot.SetActive(state != UIGame6Root.GameState.Watcher);
            mFullCahRoot.SetActive(state != UIGame6Root.GameState.Watcher);
            if (cashAndBetActive)
            {
                mCashText.gameObject.SetActive(state != UIGame6Root.GameState.Watcher);
            }
            mBetButton.GetComponentInChildren<Text>().text = LMMonoSingleton<LocManager>.GetInstance().GetText(LocKey.KEY_GAME6_BUTTON_BET);
        }

        //跑Tween顺便在tween的回调时设置其位置，不知道并没有直接开启效果由当前数值决定
        private void DoButtonLocalMovexX(float offset, bool doTween, float delayTime, params GameObject[] targetGo)
        {
            // Creates the tween map on first use, so it exists before any lookup.
            mButtonFlyDic = null != mButtonFlyDic ? mButtonFlyDic : new Dictionary<string, DG.Tweening.Tween>();

            DG.Tweening.Tween tempTween = null;

            if (doTween)
            {
                for (int i = 0; i < targetGo.Length; i++)
                {
                    // index copies i for the OnComplete closure. A closure over the for variable
                    // would see its final value, targetGo.Length, once the loop ends and index out
                    // of range.
                    int index = i;
                    // Inactive targets are skipped when tweening, so they keep their old position;
                    // the snap branch below moves them regardless.
                    if (targetGo[i].activeSelf)
                    {
                        // A running tween on the same name is killed without completing, so its
                        // OnComplete never runs and cannot remove the entry the new tween is about
                        // to take.
                        if (mButtonFlyDic.ContainsKey(targetGo[i].name))
                        {
                            TweenExtensions.Kill(mButtonFlyDic[targetGo[i].name], false);
                            mButtonFlyDic[targetGo[i].name] = null;
                        }

                        tempTween = targetGo[i].transform.DOLocalMoveX(offset, UIGame6Config.TWEEN_BUTTON_FLY_TIME).SetDelay(delayTime)
                        .OnComplete(() =>
                        {
                            mButtonFlyDic.Remove(targetGo[index].name);
                            tempTween = null;

                            // Snaps to the exact target once the tween finishes; the two-argument
                            // Vector3 sets z to 0.
                            targetGo[index].transform.localPosition = new Vector3(offset, targetGo[index].transform.localPosition.y);
                        });

                        // timeScale 6 plays the tween six times faster than the configured
                        // duration; for example, a 0.6 s duration finishes in about 0.1 s.
                        tempTween.timeScale = 6f;

                        if (mButtonFlyDic.ContainsKey(targetGo[i].name))
                        {
                            mButtonFlyDic[targetGo[i].name] = tempTween;
                        }
                        else
                        {
                            mButtonFlyDic.Add(targetGo[index].name, tempTween);
                        }
                    }
                }
            }
            else
            {
                for (int i = 0; i < targetGo.Length; i++)
                {
                    // Without a tween the move is immediate. It also applies to inactive targets
                    // and sets z to 0.
                    targetGo[i].transform.localPosition = new Vector3(offset, targetGo[i].transform.localPosition.y);
                }
            }
        }

        /// <summary>
        /// Same logic as DoButtonLocalMovexX, but takes a plain array instead of params.
        /// </summary>
        private void DoButtonLocalMove(float offset, bool doTween, float delayTime, GameObject[] targetGo)
        {
            mButtonFlyDic = null != mButtonFlyDic ? mButtonFlyDic : new Dictionary<string, DG.Tweening.Tween>();

            DG.Tweening.Tween tempTween = null;

            if (doTween)
            {
                for (int i = 0; i < targetGo.Length; i++)
                {
                    int index = i;
                    if (targetGo[i].activeSelf)
                    {
                        if (mButtonFlyDic.ContainsKey(targetGo[i].name))
                        {
                            TweenExtensions.Kill(mButtonFlyDic[targetGo[i].name], false);
                            mButtonFlyDic[targetGo[i].name] = null;
                        }

                        tempTween = targetGo[i].transform.DOLocalMoveX(offset, UIGame6Config.TWEEN_BUTTON_FLY_TIME).SetDelay(delayTime)
                        .OnComplete(() =>
                        {
                            mButtonFlyDic.Remove(targetGo[index].name);
                            tempTween = null;

                            targetGo[index].transform.localPosition = new Vector3(offset, targetGo[index].transform.localPosition.y);
                        });

                        tempTween.timeScale = 6f;

                        if (mButtonFlyDic.ContainsKey(targetGo[i].name))
                        {
                            mButtonFlyDic[targetGo[i].name] = tempTween;
                        }
                        else
                        {
                            mButtonFlyDic.Add(targetGo[index].name, tempTween);
                        }
                    }
                }
            }
            else
            {
                for (int i = 0; i < targetGo.Length; i++)
                {
                    targetGo[i].transform.localPosition = new Vector3(offset, targetGo[i].transform.localPosition.y);
                }
            }
        }

        public void SetGameStart()
        {
        }

        public void SetGameReady()
        {
        }

        /// <summary>
        /// 设置填满按钮的显隐
        /// </summary>
        public void ShowFulButton(bool mul)
        {
            // With false, the button shows the gray sprite and loses its handler, so clicks do
            // nothing.
            if (!mul)
            {
                mFullHouseBtn.GetComponent<Image>().sprite = mGrayBtnSprite;
                mFullHouseBtn.onClick.RemoveListener(HandleFullHouseOpenEvent);
            }
            else
            {
                mFullHouseBtn.GetComponent<Image>().sprite = mFULBtnSprite;
                // Removing before adding keeps exactly one handler when this runs twice with true;
                // removing an absent listener does nothing.
                mFullHouseBtn.onClick.RemoveListener(HandleFullHouseOpenEvent);
                mFullHouseBtn.onClick.AddListener(HandleFullHouseOpenEvent);
            }

            // Coin-out visibility follows the same flag.
            mCoinOutButton.gameObject.SetActive(mul);
        }

        /// <summary>
        /// Same as ShowFulButton, including the coin-out visibility.
        /// </summary>
        public void SetFullButton(bool mul)
        {
            if (!mul)
            {
                mFullHouseBtn.GetComponent<Image>().sprite = mGrayBtnSprite;
                mFullHouseBtn.onClick.RemoveListener(HandleFullHouseOpenEvent);
            }
            else
            {
                mFullHouseBtn.GetComponent<Image>().sprite = mFULBtnSprite;
                mFullHouseBtn.onClick.RemoveListener(HandleFullHouseOpenEvent);
                mFullHouseBtn.onClick.AddListener(HandleFullHouseOpenEvent);
            }

            mCoinOutButton.gameObject.SetActive(mul);
        }

        /// <summary>
        /// With trigger true, both buttons drop to alpha 0.5 and keep no listeners. With trigger
        /// false, each button whose flag is set is rewired and gets alpha 1, and the other gets
        /// alpha 0.5.
        /// </summary>
        public void ShowBetFoldButton(bool trigger, bool doFly, bool isShowBet = true, bool isShowFold = true)
        {
            // Clearing first keeps repeated calls from stacking handlers; a button whose flag is
            // false stays without any.
            mBetButton.onClick.RemoveAllListeners();
            mFoldButton.onClick.RemoveAllListeners();
            ChangeCardAsBetBtnClick(null);

            // The flags are stored even when trigger is true, so Update and the click coroutines
            // read what this call passed.
            IsShowBet = isShowBet;
            IsShowFold = isShowFold;

            float targetOffset = 0;
            targetOffset = trigger ? mOffsetCount : 0;

            Color tempBetBack;
            Color tempBetText;

            if (trigger)
            {
                // Only alpha changes; red, green and blue come from the current colours of the
                // image and its child text.
                tempBetBack = mBetButton.GetComponent<Image>().color;
                tempBetText = mBetButton.GetComponentInChildren<Text>().color;
                mBetButton.GetComponent<Image>().color = new Color(tempBetBack.r, tempBetBack.g, tempBetBack.b, 0.5f);
                mBetButton.GetComponentInChildren<Text>().color = new Color(tempBetText.r, tempBetText.g, tempBetText.b, 0.5f);

                tempBetBack = mFoldButton.GetComponent<Image>().color;
                tempBetText = mFoldButton.GetComponentInChildren<Text>().color;
                mFoldButton.GetComponent<Image>().color = new Color(tempBetBack.r, tempBetBack.g, tempBetBack.b, 0.5f);
                mFoldButton.GetComponentInChildren<Text>().color = new Color(tempBetText.r, tempBetText.g, tempBetText.b, 0.5f);
            }
            else
            {
                if (IsShowBet)
                {
                    mBetButton.onClick.AddListener(HandleBetEvent);
                    // Card buttons follow the bet flag; fold has no card counterpart.
                    ChangeCardAsBetBtnClick(HandleBetEvent);
                }

                if (IsShowFold)
                {
                    mFoldButton.onClick.AddListener(HandleFlodEvent);
                }

                tempBetBack = mBetButton.GetComponent<Image>().color;
                tempBetText = mBetButton.GetComponentInChildren<Text>().color;

                // Example: ShowSaveButton passes bet true and fold false, giving bet alpha 1 and
                // fold alpha 0.5 with no fold listener.
                mBetButton.GetComponent<Image>().color = new Color(tempBetBack.r, tempBetBack.g, tempBetBack.b, isShowBet ? 1f : 0.5f);
                mBetButton.GetComponentInChildren<Text>().color = new Color(tempBetText.r, tempBetText.g, tempBetText.b, isShowBet ? 1f : 0.5f);

                tempBetBack = mFoldButton.GetComponent<Image>().color;
                tempBetText = mFoldButton.GetComponentInChildren<Text>().color;

                mFoldButton.GetComponent<Image>().color = new Color(tempBetBack.r, tempBetBack.g, tempBetBack.b, isShowFold ? 1f : 0.5f);
                mFoldButton.GetComponentInChildren<Text>().color = new Color(tempBetText.r, tempBetText.g, tempBetText.b, isShowFold ? 1f : 0.5f);
            }
        }

        /// <summary>
        /// Same steps as ShowBetFoldButton: clear listeners, store flags, then dim or rewire by
        /// trigger.
        /// </summary>
        public void ShowBetFoldButtonState(bool trigger, bool doFly, bool isShowBet = true, bool isShowFold = true)
        {
            mBetButton.onClick.RemoveAllListeners();
            mFoldButton.onClick.RemoveAllListeners();
            ChangeCardAsBetBtnClick(null);

            IsShowBet = isShowBet;
            IsShowFold = isShowFold;

            float targetOffset = 0;
            targetOffset = trigger ? mOffsetCount : 0;

            Color tempBetBack;
            Color tempBetText;

            if (trigger)
            {
                tempBetBack = mBetButton.GetComponent<Image>().color;
                tempBetText = mBetButton.GetComponentInChildren<Text>().color;
                mBetButton.GetComponent<Image>().color = new Color(tempBetBack.r, tempBetBack.g, tempBetBack.b, 0.5f);
                mBetButton.GetComponentInChildren<Text>().color = new Color(tempBetText.r, tempBetText.g, tempBetText.b, 0.5f);

                tempBetBack = mFoldButton.GetComponent<Image>().color;
                tempBetText = mFoldButton.GetComponentInChildren<Text>().color;
                mFoldButton.GetComponent<Image>().color = new Color(tempBetBack.r, tempBetBack.g, tempBetBack.b, 0.5f);
                mFoldButton.GetComponentInChildren<Text>().color = new Color(tempBetText.r, tempBetText.g, tempBetText.b, 0.5f);
            }
            else
            {
                if (IsShowBet)
                {
                    mBetButton.onClick.AddListener(HandleBetEvent);
                    ChangeCardAsBetBtnClick(HandleBetEvent);
                }

                if (IsShowFold)
                {
                    mFoldButton.onClick.AddListener(HandleFlodEvent);
                }

                tempBetBack = mBetButton.GetComponent<Image>().color;
                tempBetText = mBetButton.GetComponentInChildren<Text>().color;

                mBetButton.GetComponent<Image>().color = new Color(tempBetBack.r, tempBetBack.g, tempBetBack.b, isShowBet ? 1f : 0.5f);
                mBetButton.GetComponentInChildren<Text>().color = new Color(tempBetText.r, tempBetText.g, tempBetText.b, isShowBet ? 1f : 0.5f);

                tempBetBack = mFoldButton.GetComponent<Image>().color;
                tempBetText = mFoldButton.GetComponentInChildren<Text>().color;

                mFoldButton.GetComponent<Image>().color = new Color(tempBetBack.r, tempBetBack.g, tempBetBack.b, isShowFold ? 1f : 0.5f);
                mFoldButton.GetComponentInChildren<Text>().color = new Color(tempBetText.r, tempBetText.g, tempBetText.b, isShowFold ? 1f : 0.5f);
            }
        }

        /// <summary>
        /// Bet click: if SendBet(5) reports success, the bet sound plays; on failure, the localized
        /// no-chips tip is shown.
        /// </summary>
        void HandleBetEvent()
        {
            if (UIGame6Root.GetInstance().SendBet(5))
            {
                LMMonoSingleton<SoundManager>.GetInstance().PlaySoundByKey(PokerSound.SevenPoker_GAME_BET);
            }
            else
            {
                UIGame6Root.GetInstance().ShowTips(LMMonoSingleton<LocManager>.GetInstance().GetText(LocKey.KEY_GAME6_INFO_NOCHIPS));
            }
        }

        /// <summary>
        /// Puts the bet button in save mode: save label, bet enabled, fold disabled.
        /// ChangeBetButtonEvent(false) then replaces the HandleBetEvent that ShowBetFoldButton just
        /// added with HandleSaveEvent on the bet and card buttons.
        /// </summary>
        public void ShowSaveButton()
        {
            mBetButton.GetComponentInChildren<Text>().text = LMMonoSingleton<LocManager>.GetInstance().GetText(LocKey.KEY_GAME6_BUTTON_SAVE);
            ShowBetFoldButton(false, false, true, false);
            ChangeBetButtonEvent(false);
        }

        /// <summary>
        /// Same save-mode switch as ShowSaveButton, in the same order.
        /// </summary>
        public void SwitchToSaveButton()
        {
            mBetButton.GetComponentInChildren<Text>().text = LMMonoSingleton<LocManager>.GetInstance().GetText(LocKey.KEY_GAME6_BUTTON_SAVE);
            ShowBetFoldButton(false, false, true, false);
            ChangeBetButtonEvent(false);
        }


        /// <summary>
        /// Same as HandleBetEvent: SendBet(5), then the bet sound or the no-chips tip.
        /// </summary>
        void HandleBetClick()
        {
            if (UIGame6Root.GetInstance().SendBet(5))
            {
                LMMonoSingleton<SoundManager>.GetInstance().PlaySoundByKey(PokerSound.SevenPoker_GAME_BET);
            }
            else
            {
                UIGame6Root.GetInstance().ShowTips(LMMonoSingleton<LocManager>.GetInstance().GetText(LocKey.KEY_GAME6_INFO_NOCHIPS));
            }
        }

        /// <summary>
        /// Same as ShowBFButton: bet label, bet enabled, fold keeping its last flag, then the bet
        /// handlers.
        /// </summary>
        public void SwitchToBetButton()
        {
            mBetButton.GetComponentInChildren<Text>().text = LMMonoSingleton<LocManager>.GetInstance().GetText(LocKey.KEY_GAME6_BUTTON_BET);
            ShowBetFoldButton(false, true, true, IsShowFold);
            ChangeBetButtonEvent(true);
        }

        /// <summary>
        /// Same as HandleFlodEvent: SendBetType(1), then the fold sound or the no-chips tip.
        /// </summary>
        void HandleFoldClick()
        {
            if (UIGame6Root.GetInstance().SendBetType(1))
            {
                LMMonoSingleton<SoundManager>.GetInstance().PlaySoundByKey(PokerSound.SevenPoker_GAME_FOLD);
            }
            else
            {
                UIGame6Root.GetInstance().ShowTips(LMMonoSingleton<LocManager>.GetInstance().GetText(LocKey.KEY_GAME6_INFO_NOCHIPS));
            }
        }
    }
}
