/*
 * Runs the poker table screen. Server game messages arrive through the global event notifier in
 * HandleGameMessageEvent, which first checks each message's logic sequence and then sends it to a
 * handler. The handlers update the shared state properties (coins, jetton, bets, cards, logic
 * sequence) and drive the chip panel, the user bar, the result control and two poker views that
 * are always updated in pairs. A full rebuild reads the lobby's room-enter response and parses its
 * JSON room payload in RefreshGameUi. Outgoing requests are JSON-serialized and sent with numbered
 * sub-commands. Coroutine handles are kept so StopGameCor can cancel running animations before new
 * state is drawn. MyStart registers the listeners and OnDestroy removes them.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using ClientProto;
using Poker7Proto;
using Game6;

/// <summary>
/// Awake stores each instance in the static _instance, so GetInstance returns whichever table
/// screen woke last.
/// </summary>
public class UIGame6Root : MonoBehaviour
{


    /// <summary>
    /// The buttons below are wired in RegisterEvent, then unwired and set to null in
    /// UnRegisterEvent during OnDestroy.
    /// </summary>
    [SerializeField]
    Button mRulerButton;

    [SerializeField]
    Button mExitButton;

    [SerializeField]
    Button mSprotButton;

    [SerializeField]
    Button mWinEffectButton;

    [SerializeField]
    Button mCashierButton;

    [SerializeField]
    Button mStopWinButoon;

    /// <summary>
    /// Both RefreshGameUi and OnStart rewrite these labels; ClearTextRefs sets them to null on
    /// destroy.
    /// </summary>
    [SerializeField]
    Text mRoomIdText;

    [SerializeField]
    Text mPlayerNameText;

    [SerializeField]
    Text mUniqueIdText;

    /// <summary>
    /// Shown only when RefreshGameUi finds no seat holder (NoPlayer); hidden again when hands are
    /// dealt and in OnStart.
    /// </summary>
    [SerializeField]
    Text mTishiText;

    /// <summary>
    /// Shown while watching another player's seat, hidden when the seat is the local account's.
    /// </summary>
    [SerializeField]
    Text mViewModeText;

    [SerializeField]
    Animator mExitAni;

    /// <summary>
    /// Every card call goes to both views, and OnSpotButton keeps only one root active at a time.
    /// Both views must stay in step so that switching mid-hand shows the same cards.
    /// </summary>
    [SerializeField]
    UIGame6Poker mCardPoker;
    [SerializeField]
    UIGame6Poker mSprotPoker;

    [SerializeField]
    GameObject mCardPokerRoot;
    [SerializeField]
    GameObject mSprotPokerRoot;

    [SerializeField]
    UIGame6Chips mGameChips;

    [SerializeField]
    UIGame6UserBar mUserBar;

    [SerializeField]
    UIGame6ResultControl mGameResulet;

    /// <summary>
    /// GetSportModeImage indexes these arrays with indices from UIGame6Config and bounds-checks
    /// them, so an index out of range gives a null sprite rather than an exception.
    /// </summary>
    [SerializeField]
    Sprite[] mLYMNumAry;
    [SerializeField]
    Sprite[] mLYMManAry;

    /// <summary>
    /// OnSpotButton swaps these into the sport button's inner image to show which view the next
    /// click switches to.
    /// </summary>
    [SerializeField]
    Sprite mLYMBtnCardSpt;
    [SerializeField]
    Sprite mLYMBtnManSpt;

    /// <summary>
    /// Plays the hand-type clips through PlayEffectAudio. While it plays, SoundGameType pauses the
    /// background music every frame and resumes it once the clip stops.
    /// </summary>
    [SerializeField]
    AudioSource mEffectAudioSource;
    [SerializeField]
    AudioClip m4kAudioClip;
    [SerializeField]
    AudioClip m5kAudioClip;
    [SerializeField]
    AudioClip mRoyalFlushAudioClip;
    [SerializeField]
    AudioClip mStrFlushAudioClip;

    /// <summary>
    /// MyStart replaces these placeholders in the scale tip: {CASH} becomes CurChipRate and {CHIPS}
    /// becomes "1". With a rate of 100, the tip shows 100 against 1.
    /// </summary>
    readonly string INFO_CASH = "{CASH}";
    readonly string INFO_CHIPS = "{CHIPS}";



    /// <summary>
    /// OnWinEffectButton shows one of these two sprites on the button's inner image to match the
    /// mute state.
    /// </summary>
    [SerializeField]
    Sprite mWinEffectBGPlaySprite;
    [SerializeField]
    Sprite mWinEffectBGMuteSprite;


    /// <summary>
    /// Exposed read-only through AllCardsSpt.
    /// </summary>
    [SerializeField]
    Sprite[] mAllCardsSpt;

    private long mCurBonusCount;

    private int mCurState;


    #region 枚举

    /// <summary>
    /// Chosen by comparing nowPlayer.playerid with the logged-in account id: a null id gives
    /// NoPlayer, a matching id gives Player, and any other id gives Watcher.
    /// </summary>
    public enum GameState
    {
        NoPlayer = 0,
        Player,
        Watcher,
    }

    /// <summary>
    /// Which poker root is visible. CurGameType holds the value and OnSpotButton flips it between
    /// the two.
    /// </summary>
    enum GameType
    {
        CARD,
        SPROT,
    }
    #endregion

    #region 属性
    /// <summary>
    /// The last value set by ChangeFullCard, never below 1. OpenEditFULPage passes it to the edit
    /// page.
    /// </summary>
    int CurFulVal = 1;

    /// <summary>
    /// 当前现金
    /// </summary>
    public long CurCoin
    {
        // Wallet cash shown by SetCash. Call-in replies, balance refreshes, bet replies of type 5
        // and room refreshes set it; a refresh falls back to the account coin when the seat
        // reports zero.
        get;
        set;
    }

    /// <summary>
    /// 当前用户金钱
    /// </summary>
    public long CurJetton
    {
        // Credit at the table. SendBet compares it with CurMinBet, call requests send it as
        // nowCoin, and HandleResult2 adds the round's total win to it.
        get;
        set;
    }

    /// <summary>
    /// 最低赌注额
    /// </summary>
    public int CurMinBet
    {
        get;
        private set;
    }

    /// <summary>
    /// 兑换比例
    /// </summary>
    public int CurChipRate
    {
        get;
        private set;
    }

    /// <summary>
    /// 最低单次赌注额
    /// </summary>
    public int CurStartCoin
    {
        get;
        private set;
    }

    /// <summary>
    /// 当前逻辑顺序
    /// </summary>
    public int CurLogicSeq
    {
        // The sequence checked by HandleNeedRevertGame. RefreshGameUi loads it from room status,
        // OnSendBet advances it by one locally, and it is set to -1 when a revert is requested.
        get;
        private set;
    }

    /// <summary>
    /// 当前游戏独立Id
    /// </summary>
    public int CurGameUniqid
    {
        get;
        private set;
    }

    /// <summary>
    /// Copied from gameStatus.mWinGet in RefreshGameUi and handed to SetJappyValue in OnStart.
    /// </summary>
    public int[] CurWinChips
    {
        get;
        private set;
    }

    /// <summary>
    /// 当前压注
    /// </summary>
    public int[] CurBetChips
    {
        // Replaced with a fresh copy on every send-bet reply and on room refresh; if the refresh
        // has no bet list, the previous array is kept. HandleResult2 draws the chip counts from
        // it.
        get;
        private set;
    }

    public int[] CurAddCoin
    {
        get;
        private set;
    }

    /// <summary>
    /// 当前游戏Id
    /// </summary>
    public string CurGameid
    {
        get;
        private set;
    }

    /// <summary>
    /// 当前房间独立Id
    /// </summary>
    public string CurRoomid
    {
        get;
        private set;
    }

    /// <summary>
    /// 当前发的牌
    /// </summary>
    public int[] CurCard;

    /// <summary>
    /// 当前游戏状态
    /// </summary>
    public GameState mCurGameState = GameState.Player;

    public Sprite[] AllCardsSpt
    {
        get { return mAllCardsSpt; }
    }

    #endregion

    private static UIGame6Root _instance;

    public static UIGame6Root GetInstance()
    {
        return _instance;
    }

    /// <summary>
    /// True while a round is in progress. HandleCallout restores the bet/fold buttons only when it
    /// is set. Results, send-bet replies and the not-started status clear it.
    /// </summary>
    bool IsStart = true;


    /// <summary>
    /// The player's on/off choice for effect audio. SoundGameType and PlayEffectAudio use it to
    /// decide whether effects may pause the music.
    /// </summary>
    bool IsPlayBGEffectSound = true;

    /// <summary>
    /// Gates OnStopWinButton. It is set when a result has no win, or by HandleResult2; a new hand
    /// or OnStart clears it.
    /// </summary>
    bool IsCountWin;

    /// <summary>
    /// The seat holder from the latest status. OnStart and HandleGetHandCards compare its playerid
    /// without a null check, so it must be set before a hand starts.
    /// </summary>
    Poker7Proto.ChairStatus CurPlayerInfo;

    /// <summary>
    /// Seconds between frames of the idle demo animation, and also the delay before the first
    /// frame.
    /// </summary>
    float waitTime = 1f;

    /// <summary>
    /// Demo hand lengths cycled by ShowWaitAniCor: one to seven cards shown, then an empty hand,
    /// then the cycle repeats.
    /// </summary>
    int[] demoHandSizes = new int[] { 1, 2, 3, 4, 5, 6, 7, 0 };

    #region 服务器回调处理

    /// <summary>
    /// Handles the server's back-to-lobby reply. A failure hides loading and shows the error. A
    /// success only acts when the leaving player id is the local account's: it stores the returned
    /// jetton, switches from the game state to home, and restores the screen orientation.
    /// </summary>
    void HandleRoomBackLobby(Poker7Proto.SC_SUBS_ROOM_BACKLOBBY m)
    {
        if (!m.result)
        {
            UIManager.HideUI(UIManager.UIPageType_Loading);
            GameManager.ShowMessageTipsWithErrorCode(m.reason, GameManager.enTipsType.enType_Tip, string.Empty);
        }
        else
        {
            if (LMMonoSingleton<LoginManager>.GetInstance().mAccountBaseInfo.id.CompareTo(m.levelPlayerId) == 0) //自己返回
            {
                // A jetton at or below -999999999 leaves the stored coin total unchanged.
                if (m.jetton > -999999999)
                {
                    LMMonoSingleton<LoginManager>.GetInstance().SetAllCoin(m.jetton);
                }

                // Only leaves when the update state is still the game state, so a repeated reply
                // does not switch states twice.
                if (UpdateManager.CurState == "CStateGame")
                {
                    UpdateManager.ChangeState("CStateHome", false);

                    LMMonoSingleton<LobbyManager>.GetInstance().backReason = "";
                    LMMonoSingleton<LobbyManager>.GetInstance().backReason = GameManager.GetLobbyBackReason(m.reason);
                    Debug.LogError("backReason444:" + LMMonoSingleton<LobbyManager>.GetInstance().backReason + ":");
                    // In vertical mode, portrait layout hands back a portrait screen, and
                    // vertical-screen layout goes to landscape unless the device is held in
                    // portrait.
                    if (LoginManager.IsVerticalMode)
                    {
                        if (LMMonoSingleton<UIGame6PositionChange>.GetInstance().CurPositionType == UIGame6PositionChange.enPositionType.VerticalScreen)
                        {
                            if (Input.deviceOrientation != DeviceOrientation.Portrait && Input.deviceOrientation != DeviceOrientation.PortraitUpsideDown)
                            {
                                Screen.orientation = ScreenOrientation.LandscapeLeft;
                            }
                        }
                        else
                        {
                            Screen.orientation = ScreenOrientation.Portrait;
                        }
                    }

                }
                LMMonoSingleton<SoundManager>.GetInstance().PlaySoundByKey(PokerSound.SevenPoker_GAME_OUT);
            }
        }
    }

    /// <summary>
    /// Handles bet replies for both sub-commands 4 and 5. It copies the bet list, cancels running
    /// animations and the result display, resets the chip panel and marks the round as not started.
    /// </summary>
    void HandleSendBet(Poker7Proto.SC_SUBS_SEND_BET m)
    {
        CurBetChips = new int[m.betLists.Length];
        for (int i = 0; i < CurBetChips.Length; i++)
        {
            CurBetChips[i] = m.betLists[i];
        }
        StopGameCor(true);
        mCardPoker.StopCardAnimator();
        mSprotPoker.StopCardAnimator();
        mGameChips.Init(false);
        IsStart = false;
        UIManager.HideUI(UIManager.UIPageType_Loading);


        // Only bet type 5 carries new balances. Credit, cash, chip counts and prize are all
        // refreshed from the message in that case.
        if (m.betType == 5) //下押
        {
            CurJetton = m.totalJetton;
            CurCoin = m.allPacketJetton;
            mGameChips.SetTFCrditValue(m.totalJetton, true, true, false, 0f, -1f, false);
            mGameChips.SetCash(m.allPacketJetton, false);
            mGameChips.SetChipsCount((GameStateType)m.mGameState, true, m.betLists);
            mGameChips.SetChipsPrize(m.murniWinGet);
        }
    }

    /// <summary>
    /// Assigned as the result control's full-win callback in MyStart. Both views show the full-win
    /// image and the chip panel shows amount a.
    /// </summary>
    void HandleFulGold(long a)
    {
        LMMonoSingleton<SoundManager>.GetInstance().PlaySoundByKey(PokerSound.SevenPoker_FUL_GOLD);
        mCardPoker.ShowFulWin();
        mSprotPoker.ShowFulWin();
        mGameChips.SetFullWin(a);
    }

    /// <summary>
    /// 发牌
    /// </summary>
    public void ShowSendCard(float time, params int[] cardShow)
    {
        // Stores the cards, cancels any deal animation still running, and starts a fresh one on
        // each view with the same duration.
        CurCard = cardShow;
        if (null != ShowCardCor)
        {
            StopCoroutine(ShowCardCor);
        }
        ShowCardCor = null;

        if (null != ShowCardCor2)
        {
            StopCoroutine(ShowCardCor2);
        }
        ShowCardCor2 = null;

        // A hand shorter than seven cards leaves betting open, so the bet/fold buttons appear at
        // once instead of after the animation.
        if (cardShow.Length != 7)
        {
            mUserBar.ShowBetFoldButtonAfterSendCard();
        }
        // When seven cards arrive, each view's completion callback sets the full hand and reveals
        // the last three cards only after its own animation ends.
        ShowCardCor = StartCoroutine(mCardPoker.ShowCardAni(cardShow, time, () =>
        {
            if (cardShow.Length == 7)
            {
                mCardPoker.SetHandCard(cardShow);
                mCardPoker.ShowLastThreeCard(true);
            }

        }));

        ShowCardCor2 = StartCoroutine(mSprotPoker.ShowCardAni(cardShow, time, () =>
        {
            if (cardShow.Length == 7)
            {
                mSprotPoker.SetHandCard(cardShow);
                mSprotPoker.ShowLastThreeCard(true);
            }
        }));

    }


    /// <summary>
    /// Handles to running coroutines. StopGameCor and ClearGameCor stop them and set them to null,
    /// so a new animation never overlaps an old one on the same view.
    /// </summary>
    Coroutine WaitAniCor;
    Coroutine ShowCardCor;
    Coroutine ShowCardCor2;
    Coroutine SelecCardCor;
    Coroutine SelecCardCor2;
    Coroutine EndWinCor;


    /// <summary>
    /// An empty call uses a fixed seven-card demo hand. ShowWaitAniCor copies prefixes up to seven
    /// cards long, so any hand passed in must hold at least seven cards or Array.Copy throws.
    /// </summary>
    void ShowWaitAni(params int[] cardShow)
    {
        if (cardShow.Length == 0)
        {
            cardShow = new int[7] { 66, 1, 65, 2, 13, 61, 45 };
        }
        WaitAniCor = StartCoroutine(ShowWaitAniCor(cardShow));
    }

    /// <summary>
    /// Loops until stopped, each waitTime showing a prefix of the demo hand whose length comes from
    /// demoHandSizes. Trace: start 0 gives length 1 and start becomes 1; at index 7 the length is 0
    /// and start becomes 8 % 8 = 0, so the cycle restarts.
    /// </summary>
    IEnumerator ShowWaitAniCor(int[] cardShow)
    {
        int[] CurRandIndex = null;
        int start = 0;
        yield return new WaitForSeconds(waitTime);
        while (true)
        {
            int length = demoHandSizes[start++];
            start = start % demoHandSizes.Length;
            CurRandIndex = new int[length];
            System.Array.Copy(cardShow, CurRandIndex, length);
            mCardPoker.ShowPokerAni(CurRandIndex);
            mSprotPoker.ShowPokerAni(CurRandIndex);
            yield return new WaitForSeconds(waitTime);
        }
    }

    /// <summary>
    /// Cancels every tracked coroutine and clears the shadow bonus display. Passing false keeps the
    /// result control running, which AddShowCardFun needs because the result control itself calls
    /// it.
    /// </summary>
    void StopGameCor(bool stopResult = true)
    {
        if (null != mGameResulet && stopResult)
        {
            mGameResulet.Stop();
        }

        if (null != WaitAniCor)
        {
            StopCoroutine(WaitAniCor);
            WaitAniCor = null;
        }

        if (null != ShowCardCor)
        {
            StopCoroutine(ShowCardCor);
            ShowCardCor = null;
        }

        if (null != ShowCardCor2)
        {
            StopCoroutine(ShowCardCor2);
            ShowCardCor2 = null;
        }

        if (null != SelecCardCor)
        {
            StopCoroutine(SelecCardCor);
            SelecCardCor = null;
        }

        if (null != SelecCardCor2)
        {
            StopCoroutine(SelecCardCor2);
            SelecCardCor2 = null;
        }

        if (null != EndWinCor)
        {
            StopCoroutine(EndWinCor);
            EndWinCor = null;
        }

        if (null != mGameChips)
        {
            mGameChips.SetShadowBonusValue(0);
        }
    }

    /// <summary>
    /// Used at destroy: stops every coroutine and sets all handles to null without touching the
    /// result control or chip panel.
    /// </summary>
    void ClearGameCor()
    {
        mExitAni = null;

        if (null != WaitAniCor)
        {
            StopCoroutine(WaitAniCor);
        }
        WaitAniCor = null;

        if (null != ShowCardCor)
        {
            StopCoroutine(ShowCardCor);
        }
        ShowCardCor = null;

        if (null != ShowCardCor2)
        {
            StopCoroutine(ShowCardCor2);
        }
        ShowCardCor2 = null;

        if (null != SelecCardCor)
        {
            StopCoroutine(SelecCardCor);
        }
        SelecCardCor = null;

        if (null != SelecCardCor2)
        {
            StopCoroutine(SelecCardCor2);
        }
        SelecCardCor2 = null;

        if (null != EndWinCor)
        {
            StopCoroutine(EndWinCor);
        }
        EndWinCor = null;
    }

    /// <summary>
    /// Full redraw: cancels animations and results, hides overlay pages, then rebuilds everything
    /// from the stored room-enter response.
    /// </summary>
    void ShowGameUi()
    {
        StopGameCor(true);
        CloseAllPage();
        RefreshGameUi();
    }

    /// <summary>
    /// Rebuilds the table from LobbyManager's room-enter response. It returns quietly when there is
    /// no response. Otherwise it parses fixRoomPrivate JSON into the room info, loads rates, the
    /// logic sequence, the seat holder and the round id, and then sets the buttons by game status.
    /// </summary>
    void RefreshGameUi()
    {
        ClientProto.SC_CMD_ROOM_ENTER_body res = LMMonoSingleton<LobbyManager>.GetInstance().mEnterRes;
        if (res == null)
        {
            return;
        }
        ClientProto.FixRoomInfo mWorldRoomInfo = res.roomInfo;
        if (mWorldRoomInfo == null)
        {
            Debug.LogError("RoomInfo is null !!");
        }
        string info = mWorldRoomInfo.fixRoomPrivate;
        if (info == null)
        {
            Debug.LogError("fixRoomPrivate is null !!");
        }

        // Everything below reads from this parsed payload, so CurLogicSeq is reset here to the
        // server's value, which ends any pending revert.
        Poker7Proto.PveRoomPoker7Info pp = JsonUtility.FromJson<Poker7Proto.PveRoomPoker7Info>(info);
        CurMinBet = pp.blind;
        CurChipRate = pp.coinToCash;
        CurStartCoin = pp.callInCoin;
        CurLogicSeq = pp.gameStatus.logicSeq;
        CurPlayerInfo = pp.gameStatus.nowPlayer;
        CurGameUniqid = pp.gameStatus.gameUniqueId;
        CurGameid = res.gameid;
        CurRoomid = res.roomid;

        CurCard = CurPlayerInfo.holeCards;
        CurJetton = CurPlayerInfo.totalJetton;

        // A seat reporting zero packet cash shows the account's own coin total instead.
        if (CurPlayerInfo.allPacketJetton == 0)
        {
            CurCoin = LMMonoSingleton<LoginManager>.GetInstance().mAccountBaseInfo.coin;
        }
        else
        {
            CurCoin = CurPlayerInfo.allPacketJetton;
        }

        CurWinChips = new int[pp.gameStatus.mWinGet.Length];
        for (int i = 0; i < pp.gameStatus.mWinGet.Length; i++)
        {
            CurWinChips[i] = pp.gameStatus.mWinGet[i];
        }

        if (pp.gameStatus.nowPlayer.betLists != null)
        {
            CurBetChips = new int[pp.gameStatus.nowPlayer.betLists.Length];
            for (int i = 0; i < CurBetChips.Length; i++)
            {
                CurBetChips[i] = pp.gameStatus.nowPlayer.betLists[i];
            }
        }

        mStopWinButoon.gameObject.SetActive(false);
        mTishiText.gameObject.SetActive(false);
        mViewModeText.gameObject.SetActive(false);

        mRoomIdText.text = LMMonoSingleton<LocManager>.GetInstance().GetText(LocKey.KEY_GAME6_INFO_ROOM) + " " + CurRoomid;
        mPlayerNameText.text = CurPlayerInfo.playerNickName;
        mUniqueIdText.text = UIGame6Config.GetPeriodeStr(CurGameUniqid);


        // The seat holder decides the view mode: the local player sees cash, an empty seat shows
        // the hint text, and anyone else watches with cash hidden.
        if (CurPlayerInfo.playerid != null && CurPlayerInfo.playerid.CompareTo(LMMonoSingleton<LoginManager>.GetInstance().mAccountBaseInfo.id) == 0) //自己
        {
            mCurGameState = GameState.Player;
            mGameChips.ShowCash();
        }
        else if (CurPlayerInfo.playerid == null) // 当前无玩家
        {
            mCurGameState = GameState.NoPlayer;
            mTishiText.gameObject.SetActive(true);
            mGameChips.HideCash();
        }
        else // 旁观者
        {
            mGameChips.HideCash();
            mCurGameState = GameState.Watcher;
            mViewModeText.gameObject.SetActive(true);
            ShowTips(LMMonoSingleton<LocManager>.GetInstance().GetText(LocKey.KEY_GAME6_INFO_PALYING));
        }

        mCardPoker.Init(CurPlayerInfo.holeCards, false);
        mSprotPoker.Init(CurPlayerInfo.holeCards, false);
        mGameChips.Init(true);
        mGameChips.SetChipsInfo(pp.gameStatus);

        mGameChips.SetTFBetValue(CurChipRate.ToString());
        mUserBar.Init(mCurGameState, true);


        // Restores the buttons for the round's stage. Not started plays the demo loop. The first
        // wait-bet stage re-enables the second bet. The two compare stages replay the stored
        // result. Any other stage re-enables bet/fold.
        if (pp.gameStatus.gameStatus == GameStateType.enGameState_Null) //未开始
        {
            IsStart = false;
            ShowWaitAni();
            mGameChips.HideCash();
            mUserBar.ShowCoinButton(false, false, 1);
            mUserBar.ShowBetFoldButton(true, false, false, false);
            mUserBar.ShowFulButton(false);
        }
        else if (pp.gameStatus.gameStatus == GameStateType.enGameState_waitBet_1) //等待下第二次押注
        {
            IsStart = true;
            mUserBar.ShowCoinButton(false, true, 2);
            mUserBar.ShowBetFoldButton(false, true, true, false);
            mUserBar.ShowFulButton(true);
            mCardPoker.ShowLogo(true);
            mSprotPoker.ShowLogo(true);
        }
        else if (pp.gameStatus.gameStatus == GameStateType.enGameState_CompareCard) //比赛
        {
            // The compare stage replays the stored result through the result control with isShow
            // true, after loading chip counts and credit from the result.
            CurCard = pp.gameStatus.gameResult.cardList;
            CurJetton = pp.gameStatus.gameResult.nowPlayer.totalJetton;
            mUserBar.ShowCoinButton(false, false, 3);

            Poker7Proto.SC_SUBS_GAME_STATUS a = pp.gameStatus;
            mGameChips.SetChipsCount(GameStateType.enGameState_waitBet_3, false, a.nowPlayer.betLists);
            mGameChips.SetTFCrditValue(a.gameResult.nowPlayer.totalJetton, false, true, false, 0f, -1f, false);
            HandleResult(a.gameResult, true);
        }
        else if (pp.gameStatus.gameStatus == GameStateType.enGameState_CompareCard_2) //下一次比赛
        {
            CurCard = pp.gameStatus.gameResult.cardList;
            CurJetton = pp.gameStatus.gameResult.nowPlayer.totalJetton;
            mUserBar.ShowCoinButton(false, false, 3);

            Poker7Proto.SC_SUBS_GAME_STATUS a = pp.gameStatus;
            mGameChips.SetChipsCount(GameStateType.enGameState_waitBet_3, false, a.nowPlayer.betLists);
            mGameChips.SetTFCrditValue(a.gameResult.nowPlayer.totalJetton, false, true, false, 0f, -1f, false);
            HandleResult2(a.gameResult);
        }
        else
        {
            IsStart = true;
            mUserBar.ShowCoinButton(false, false, 3);
            mUserBar.ShowBFButton();
            mUserBar.ShowFulButton(false);
        }

        // The reconnect flag is cleared after the tip is shown, so a later refresh does not repeat
        // it.
        if (res.isReconnect)
        {
            ShowTips(LMMonoSingleton<LocManager>.GetInstance().GetText(LocKey.KEY_GAME6_REVERT_OVER));
            res.isReconnect = false;
        }

        // With no seat holder, the full value comes from room status; otherwise it comes from the
        // player's own setting.
        if (CurPlayerInfo.playerid == null)
        {
            ChangeFullCard(pp.gameStatus.fullSet);
        }
        else
        {
            ChangeFullCard(CurPlayerInfo.fullSet);
        }
    }

    /// <summary>
    /// Handles the set-full reply: closes loading and the edit page, then shows the new full card.
    /// </summary>
    void HandleSetFull(Poker7Proto.SC_SUBS_SET_FULL msg)
    {
        UIManager.HideUI(UIManager.UIPageType_Loading);
        UIManager.HideUI(UIGame6Config.S_GAME6_EDITFULPAGE);
        ChangeFullCard(msg.card);
    }

    /// <summary>
    /// Starts a round by stage. Not started resets to the demo loop with zero credit. The first
    /// wait-bet stage opens the second bet. Any other stage does a full redraw.
    /// </summary>
    void HandleGameStart(Poker7Proto.SC_SUBS_GAME_START a)
    {
        CurPlayerInfo = a.nowPlayer;
        CurJetton = a.nowPlayer.totalJetton;

        CurGameUniqid = a.gameUniqueId;
        mGameChips.SetChipsPrize(a.murniWinGet);

        if (a.gameStatus == GameStateType.enGameState_Null)
        {
            StartGame();
            mGameChips.SetTFCrditValue(0, false, true, false, 0f, -1f, false);
        }
        else if (a.gameStatus == GameStateType.enGameState_waitBet_1)
        {
            IsStart = true;
            ShowGameStart();
        }
        else
        {
            IsStart = true;
            CurPlayerInfo = a.nowPlayer;
            ShowGameUi();
        }
    }

    /// <summary>
    /// Handles a dealt hand: cancels animations and pages and decides Player or Watcher. It then
    /// starts the deal animation, so betting buttons follow ShowSendCard's seven-card rule.
    /// </summary>
    void HandleGetHandCards(Poker7Proto.SC_SUBS_SEND_HAND_CARD a)
    {
        StopGameCor(true);
        mCardPoker.StopCardAnimator();
        mSprotPoker.StopCardAnimator();
        CloseAllPage();
        IsCountWin = false;
        mTishiText.gameObject.SetActive(false);
        CurCard = a.cardList;
        if (CurPlayerInfo.playerid.CompareTo(LMMonoSingleton<LoginManager>.GetInstance().mAccountBaseInfo.id) == 0)
        {
            mCurGameState = GameState.Player;
        }
        else
        {
            mCurGameState = GameState.Watcher;
        }

        IsStart = true;
        // The deal animation runs for 6.5 seconds on both views.
        ShowSendCard(6.5f, a.cardList);
        mUserBar.ShowFulButton(false);
    }

    /// <summary>
    /// Called right after each bet request is sent. CurLogicSeq advances by one so the server's
    /// matching reply passes HandleNeedRevertGame, and the heartbeat timer restarts from now.
    /// </summary>
    void OnSendBet()
    {
        mUserBar.HideBFButton();
        CurLogicSeq = CurLogicSeq + 1;
        NetManager.SetHeartBeatSendTime(Time.realtimeSinceStartup);
    }

    /// <summary>
    /// Handles call-in and call-out replies. A zero balance plays the take-out sound. A nonzero
    /// balance during a round brings back the bet/fold buttons. Both cases store the new credit and
    /// cash.
    /// </summary>
    void HandleCallout(Poker7Proto.SC_SUBS_CALL_IN a)
    {

        if (a.nowCoin == 0)
        {
            LMMonoSingleton<SoundManager>.GetInstance().PlaySoundByKey(PokerSound.SevenPoker_CHIPS_TAKEOUT);
        }
        else
        {
            if (IsStart)
            {
                mUserBar.ShowBFButton();
            }
        }
        UIManager.HideUI(UIManager.UIPageType_Loading);
        CurJetton = a.nowCoin;
        CurCoin = a.allPacketJetton;
        mGameChips.SetTFCrditValue(a.nowCoin, true, true, false, 0f, -1f, false);
        mGameChips.SetCash(a.allPacketJetton, true);
    }

    /// <summary>
    /// Shows a comparison result: ends the round, resets both views to CurCard and hands the data
    /// to the result control. isShow true comes from RefreshGameUi replaying a stored result.
    /// </summary>
    void HandleResult(Poker7Proto.SC_SUBS_COMP_CARDS_RES a, bool isShow = false)
    {
        StopGameCor(true);
        CloseAllPage();
        mUserBar.ShowFulButton(false);
        IsStart = false;

        // Total win is the sum of five parts. For example, jpWin 0, murniWin 0, winJetton 500,
        // fullWin 0 and shadowWin 0 give 500.
        long sendValue = a.nowPlayer.jpWin + a.nowPlayer.murniWin + a.nowPlayer.winJetton + a.nowPlayer.fullWin + a.nowPlayer.shadowWin;

        CurJetton = a.nowPlayer.totalJetton;
        IsCountWin = false;
        mCardPoker.Init(CurCard, false);
        mSprotPoker.Init(CurCard, false);
        mGameChips.Init(false);
        mUserBar.ShowBetFoldButton(false, false, false, false);
        // A total of zero or less counts as a loss, which enables the stop-win request right away.
        if (sendValue <= 0) //没赢
        {
            IsCountWin = true;
            mUserBar.ShowBetFoldButton(false, false, false, false);
        }

        mGameResulet.SetResultData(a, this, isShow);
    }

    /// <summary>
    /// Shows a second comparison result directly, without the result control. It adds the total win
    /// to CurJetton, highlights the winning cards on both views, sets each bonus display, plays the
    /// win sound and runs DrawGame for the staged count-up.
    /// </summary>
    void HandleResult2(Poker7Proto.SC_SUBS_COMP_CARDS_RES a)
    {
        if (mCurGameState == GameState.Player)
        {
            mStopWinButoon.gameObject.SetActive(true);
        }
        StopGameCor(true);
        CloseAllPage();
        LMMonoSingleton<SoundManager>.GetInstance().StopAllSounds();
        mUserBar.ShowFulButton(false);
        IsStart = false;
        long sendValue = a.nowPlayer.jpWin + a.nowPlayer.murniWin + a.nowPlayer.winJetton + a.nowPlayer.fullWin + a.nowPlayer.shadowWin;
        CurJetton += sendValue;
        IsCountWin = true;
        mGameChips.Init(false);
        mGameChips.SetChipsCount(GameStateType.enGameState_sendCard_4, false, CurBetChips);
        mUserBar.Init(GameState.Watcher, false);
        mCardPoker.StopCardAnimator();
        mSprotPoker.StopCardAnimator();
        mCardPoker.ShowLastThreeCard(false);
        mSprotPoker.ShowLastThreeCard(false);
        OnSelectWinCard(a.ShowKeyCard);
        mUserBar.ShowBetFoldButton(false, false, false, false);

        // The jackpot row index is 10 - cardType, the same index OnlyWin uses to choose sounds.
        // For example, cardType 8 gives 2, which OnlyWin pairs with the straight-flush sound.
        if (a.nowPlayer.jpWin > 0)
        {
            mGameChips.SetJappyValue((10 - a.cardType));
        }

        if (a.nowPlayer.shadowWin > 0)
        {
            mGameChips.SetShadowBonusValue(a.nowPlayer.shadowWin);
        }



        if (a.nowPlayer.murniWin > 0)
        {
            mGameChips.SetMurniWin(a.nowPlayer.murniWin, a.cardType, a.nowPlayer.winJetton);
        }

        if (a.nowPlayer.winJetton > 0)
        {
            mGameChips.SetValueRed(10 - a.cardType, a.nowPlayer.winJetton);
        }
        LMMonoSingleton<SoundManager>.GetInstance().StopAllSounds();
        PlayWinSound(sendValue);
        // DrawGame's handle is kept as EndWinCor so the next StopGameCor can cut the count-up
        // short.
        EndWinCor = StartCoroutine(DrawGame(a));

    }
    #endregion

    /// <summary>
    /// Registers the singleton and fixes the orientation on wake. A device held upright still gets
    /// autorotation limited to landscape.
    /// </summary>
    void Awake()
    {
        _instance = this;
        if (Input.deviceOrientation != DeviceOrientation.Portrait && Input.deviceOrientation != DeviceOrientation.PortraitUpsideDown)
        {
            Screen.orientation = ScreenOrientation.LandscapeLeft;
        }
        else
        {
            Screen.orientation = ScreenOrientation.AutoRotation;
            Screen.autorotateToPortrait = false;
            Screen.autorotateToLandscapeLeft = true;
            Screen.autorotateToLandscapeRight = true;
            Screen.autorotateToPortraitUpsideDown = false;
        }
    }

    void Start()
    {
        MyStart();
    }

    /// <summary>
    /// Start calls this, and it is public so it can be re-run. It loads game sounds, subscribes to
    /// room and game events, wires buttons and result callbacks, and builds the table. Event
    /// handlers must be subscribed before server messages arrive, and OnDestroy removes exactly
    /// these three.
    /// </summary>
    public void MyStart()
    {
        IsPlayBGEffectSound = true;
        Screen.orientation = ScreenOrientation.AutoRotation;
        Screen.autorotateToPortrait = false;
        Screen.autorotateToLandscapeLeft = true;
        Screen.autorotateToLandscapeRight = true;
        Screen.autorotateToPortraitUpsideDown = false;

        LMMonoSingleton<SoundManager>.GetInstance().LoadSounds(PrefsKey.SoundGroup.Game, typeof(PokerSound));
        LMMonoSingleton<SoundManager>.GetInstance().PlayMusicByKey(PokerSound.SevenPoker_BG, true);
        LMMonoSingleton<SoundManager>.GetInstance().PlaySoundByKey(PokerSound.SevenPoker_GAME_IN);

        LMMonoSingleton<GlobalEventNotify>.GetInstance().AddEventListener(LobbyManager.EVENT_ROOM_ENTER, HandleRoomEnterEvent);
        LMMonoSingleton<GlobalEventNotify>.GetInstance().AddEventListener(LobbyManager.EVENT_GAME_MESSAGE, HandleGameMessageEvent);
        LMMonoSingleton<GlobalEventNotify>.GetInstance().AddEventListener(LobbyManager.EVENT_ROOM_REVERT, HandleRoomRevertEvent);

        RegisterEvent();


        // The result control reports each win kind through these callbacks so sounds and chip
        // effects stay here.
        mGameResulet.mMurniWin = MurniWin;
        mGameResulet.mJpWin = JpWin;
        mGameResulet.mFullWin = HandleFulGold;
        mGameResulet.mOnlyWin = OnlyWin;
        mGameResulet.OnShowCard = AddShowCardFun;
        mGameResulet.mShadowWin = ShadowWin;

        mCashierButton.gameObject.SetActive(LMMonoSingleton<LoginManager>.GetInstance().IsShowCashier());

        if (LMMonoSingleton<LoginManager>.GetInstance().IsChips)
        {
            mCashierButton.gameObject.SetActive(false);
        }

        // The table is built before the scale tip because the tip reads CurChipRate.
        RefreshGameUi();

        LMMonoSingleton<LobbyManager>.GetInstance().SendCenterEnterList.Clear();
        ShowTips(LMMonoSingleton<LocManager>.GetInstance().GetText(LocKey.KEY_GAME6_INFO_SCALE).Replace(INFO_CASH, CurChipRate.ToString()).Replace(INFO_CHIPS, "1"));
        // Set to SPROT so that the toggle below flips it, which leaves the card view visible on
        // entry.
        CurGameType = GameType.SPROT;
        OnSpotButton();
    }

    /// <summary>
    /// Escape asks to leave the table. Off Windows, a strong tilt on the x axis switches to the
    /// vertical layout and one on the y axis to the horizontal layout. A shake strong on both axes
    /// applies the horizontal layout last.
    /// </summary>
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            OnExitButton();
        }

        if (Application.platform != RuntimePlatform.WindowsPlayer && Application.platform != RuntimePlatform.WindowsEditor)
        {
            if (Input.acceleration.x >= 0.8f || Input.acceleration.x <= -0.8f)
            {
                LMMonoSingleton<UIGame6PositionChange>.GetInstance().UIPositionChange(UIGame6PositionChange.enPositionType.VerticalScreen);
            }
            if (Input.acceleration.y >= 0.8f || Input.acceleration.y <= -0.8f)
            {
                LMMonoSingleton<UIGame6PositionChange>.GetInstance().UIPositionChange(UIGame6PositionChange.enPositionType.HorizontalScreen);
            }
        }

        SoundGameType();
    }

    /// <summary>
    /// Undoes MyStart: resumes music, removes the three event listeners if the notifier still
    /// exists, unwires buttons and stops coroutines.
    /// </summary>
    void OnDestroy()
    {
        if (LMMonoSingleton<SoundManager>.GetInstanceWithoutCreate() != null)
        {
            LMMonoSingleton<SoundManager>.GetInstance().ResumeMusic();
        }
        if (LMMonoSingleton<GlobalEventNotify>.GetInstanceWithoutCreate() != null)
        {
            LMMonoSingleton<GlobalEventNotify>.GetInstance().RemoveEventListener(LobbyManager.EVENT_ROOM_ENTER, HandleRoomEnterEvent);
            LMMonoSingleton<GlobalEventNotify>.GetInstance().RemoveEventListener(LobbyManager.EVENT_GAME_MESSAGE, HandleGameMessageEvent);
            LMMonoSingleton<GlobalEventNotify>.GetInstance().RemoveEventListener(LobbyManager.EVENT_ROOM_REVERT, HandleRoomRevertEvent);
        }
        UnRegisterEvent();
        ClearTextRefs();
        ClearGameCor();
    }

    /// <summary>
    /// Runs every frame to keep music and effect audio from overlapping. With effects on, music
    /// pauses while a clip plays and resumes afterwards. With effects off, music is resumed
    /// whenever it has stopped.
    /// </summary>
    void SoundGameType()
    {
        if (null == mEffectAudioSource)
        {
            return;
        }
        if (IsPlayBGEffectSound)
        {
            if (mEffectAudioSource.isPlaying)
            {
                if (LMMonoSingleton<SoundManager>.GetInstance().IsMusicPlaying())
                {
                    LMMonoSingleton<SoundManager>.GetInstance().PauseMusic();
                }
            }
            else
            {
                if (!LMMonoSingleton<SoundManager>.GetInstance().IsMusicPlaying())
                {
                    LMMonoSingleton<SoundManager>.GetInstance().ResumeMusic();
                }
            }
        }
        else
        {
            if (!LMMonoSingleton<SoundManager>.GetInstance().IsMusicPlaying())
            {
                LMMonoSingleton<SoundManager>.GetInstance().ResumeMusic();
            }
        }
    }
    /// <summary>
    /// 关闭页面
    /// </summary>
    void CloseAllPage()
    {
        UIManager.HideUI(UIGame6Config.S_GAME6_TIPSPAGE);
        UIManager.HideUI(UIGame6Config.S_GAME6_EDITFULPAGE);
        UIManager.HideUI(UIGame6Config.S_GAME6_CHIPSPAGE);
        UIManager.HideUI(UIManager.UIPageType_Loading);
    }

    void ClearTextRefs()
    {
        mRoomIdText = null;
        mPlayerNameText = null;
        mUniqueIdText = null;
    }

    #region 界面设置

    /// <summary>
    /// 发下一把牌
    /// </summary>
    void StartGame()
    {
        // Resets for the next round and loops the demo hand until cards are dealt; only the first
        // bet button is enabled.
        LMMonoSingleton<SoundManager>.GetInstance().StopAllSounds();
        OnStart();
        ShowWaitAni();
        mUserBar.ShowCoinButton(false, false, 1);
        mUserBar.ShowBetFoldButton(true, false, false, false);
        mUserBar.ShowFulButton(false);
    }

    /// <summary>
    /// 开始准备游戏
    /// </summary>
    void OnStart()
    {
        // Shared reset for StartGame and ShowGameStart. It cancels animations and pages, rewrites
        // labels, decides Player or Watcher from CurPlayerInfo, and resets the views to the seat's
        // hole cards.
        StopGameCor(true);
        CloseAllPage();
        mStopWinButoon.gameObject.SetActive(false);
        IsCountWin = false;
        mTishiText.gameObject.SetActive(false);

        CurCard = CurPlayerInfo.holeCards;

        mRoomIdText.text = LMMonoSingleton<LocManager>.GetInstance().GetText(LocKey.KEY_GAME6_INFO_ROOM) + " " + CurRoomid;
        mPlayerNameText.text = CurPlayerInfo.playerNickName;
        mUniqueIdText.text = UIGame6Config.GetPeriodeStr(CurGameUniqid);


        if (CurPlayerInfo.playerid.CompareTo(LMMonoSingleton<LoginManager>.GetInstance().mAccountBaseInfo.id) == 0) //自己的游戏
        {
            mCurGameState = GameState.Player;
            mViewModeText.gameObject.SetActive(false);
        }
        else
        {
            mCurGameState = GameState.Watcher;
            mViewModeText.gameObject.SetActive(true);
        }

        mGameChips.SetJappyValue(CurWinChips);

        mCardPoker.Init(CurPlayerInfo.holeCards, false);
        mSprotPoker.Init(CurPlayerInfo.holeCards, false);
        mGameChips.Init(true);
        mUserBar.Init(mCurGameState, true);

        ChangeFullCard(CurPlayerInfo.fullSet);
    }
    void OnEnterChip(params int[] chips)
    {
    }

    /// <summary>
    /// 展示3张
    /// </summary>
    void OnShowLastThreeCard(params int[] cardList)
    {
        // Reveals the server's three cards on both views and opens the later bet/fold choices.
        StopGameCor(true);
        mCardPoker.GetPokerFromServer(cardList, true);
        mSprotPoker.GetPokerFromServer(cardList, true);
        mUserBar.ShowBetFoldButton(false, true, true, true);
        mUserBar.ShowFulButton(false);
    }
    /// <summary>
    /// 开始游戏
    /// </summary>
    void ShowGameStart()
    {
        // Prepares the second betting stage: resets, shows the current credit, and enables the
        // second bet and the full button.
        LMMonoSingleton<SoundManager>.GetInstance().StopAllSounds();
        OnStart();
        mGameChips.SetTFCrditValue(CurJetton, false, true, false, 0f, -1f, false);
        mUserBar.SetGameStart();
        mUserBar.ShowCoinButton(false, true, 2);
        mUserBar.ShowBetFoldButton(false, true, true, false);
        mUserBar.ShowFulButton(true);
        mCardPoker.ShowLogo(true);
        mSprotPoker.ShowLogo(true);
        mGameChips.SetShadowBonusValue(0);
    }

    /// <summary>
    /// Both highlight coroutines are stored so StopGameCor can cancel them.
    /// </summary>
    void OnSelectWinCard(params int[] cards)
    {
        SelecCardCor = StartCoroutine(mCardPoker.SelectWinCard(cards));
        SelecCardCor2 = StartCoroutine(mSprotPoker.SelectWinCard(cards));
    }

    /// <summary>
    /// The result control calls this through OnShowCard. StopGameCor(false) cancels animations
    /// without stopping that same control mid-run.
    /// </summary>
    void AddShowCardFun(int[] cardList, int[] winCards)
    {
        StopGameCor(false);
        mCardPoker.GetPokerFromServer(cardList, false);
        mSprotPoker.GetPokerFromServer(cardList, false);
        mCardPoker.ShowLastThreeCard(true);
        mSprotPoker.ShowLastThreeCard(true);
        OnSelectWinCard(winCards);
    }

    void OnExitCard()
    {
        mCardPoker = null;
        mSprotPoker = null;
        mGameChips = null;
    }

    public void ShowSaveButton()
    {
        mUserBar.ShowSaveButton();
    }

    // The jackpot's lights have run: the player may save the win.
    public void SetRestartMask()
    {
        if (mCurGameState == GameState.Player)
        {
            ShowSaveButton();
        }
    }

    public int GetLogicSeq()
    {
        return CurLogicSeq;
    }

    /// <summary>
    /// Looks up the sport-mode number and figure sprites for a value. Both outputs stay null when
    /// UIGame6Config returns an index outside the arrays; the color comes from UIGame6Config.
    /// </summary>
    public void GetSportModeImage(int value, out Sprite manSprite, out Sprite numSprite, out Color color)
    {
        manSprite = null;
        numSprite = null;
        int numIndex, manIndex;
        UIGame6Config.GetSportModeImage(value, out numIndex, out manIndex, out color);
        if (0 <= numIndex && numIndex < mLYMNumAry.Length)
        {
            numSprite = mLYMNumAry[numIndex];
        }
        if (0 <= manIndex && manIndex < mLYMManAry.Length)
        {
            manSprite = mLYMManAry[manIndex];
        }
    }

    /// <summary>
    /// Loads a card face from Resources/Poker by number and suit letter. Codes 1–13, 17–29, 33–45
    /// and 49–61 map to D, H, C and S with ranks 1–13. Any other code returns null.
    /// </summary>
    public static Sprite GetPokerSprite(int card)
    {
        Sprite sprite = null;
        int num = 0;
        string suit = string.Empty;
        // For example, card 20 falls in 17–29, so num = 4 and suit = H, which loads "Poker/4H".
        if (card >= 1 && card <= 13)
        {
            num = card;
            suit = "D";
        }
        else if (card >= 17 && card <= 29)
        {
            num = card - 16;
            suit = "H";
        }
        else if (card >= 33 && card <= 45)
        {
            num = card - 32;
            suit = "C";
        }
        else if (card >= 49 && card <= 61)
        {
            num = card - 48;
            suit = "S";
        }
        if (num == 0 || suit.Length == 0)
        {
            return null;
        }
        sprite = Resources.Load("Poker/" + num + suit, typeof(Sprite)) as Sprite;
        return sprite;
    }
    #endregion

    /// <summary>
    /// UnRegisterEvent must mirror this list so OnDestroy removes every listener added here.
    /// </summary>
    void RegisterEvent()
    {
        mRulerButton.onClick.AddListener(OnRulerButton);
        mSprotButton.onClick.AddListener(OnSpotButton);
        mWinEffectButton.onClick.AddListener(OnWinEffectButton);
        mExitButton.onClick.AddListener(OnExitButton);
        mCashierButton.onClick.AddListener(OnCashierButton);
        mStopWinButoon.onClick.AddListener(OnStopWinButton);
    }

    void UnRegisterEvent()
    {
        mRulerButton.onClick.RemoveListener(OnRulerButton);
        mRulerButton = null;
        mSprotButton.onClick.RemoveListener(OnSpotButton);
        mSprotButton = null;
        mWinEffectButton.onClick.RemoveListener(OnWinEffectButton);
        mWinEffectButton = null;
        mExitButton.onClick.RemoveListener(OnExitButton);
        mExitButton = null;
        mCashierButton.onClick.RemoveListener(OnCashierButton);
        mCashierButton = null;
        mStopWinButoon.onClick.RemoveListener(OnStopWinButton);
        mStopWinButoon = null;
    }

    public void ShowEditFULPage()
    {
        OpenEditFULPage();
    }
    /// <summary>
    /// Opens the full-value editor preset to CurFulVal; nothing happens if the page or its
    /// component is missing.
    /// </summary>
    void OpenEditFULPage()
    {
        GameObject newItemobj = UIManager.ShowUI(UIGame6Config.S_GAME6_EDITFULPAGE, false);
        if (newItemobj != null)
        {
            UIGame6EditFULPage page = newItemobj.GetComponent<UIGame6EditFULPage>();
            if (page != null)
            {
                page.OpenEditFULPage(CurFulVal);
            }
        }
    }

    /// <summary>
    /// Hides the tips page first so each call reopens it fresh with the new text.
    /// </summary>
    public void ShowTips(string tips)
    {
        UIManager.HideUI(UIGame6Config.S_GAME6_TIPSPAGE);
        GameObject newItemobj = UIManager.ShowUI(UIGame6Config.S_GAME6_TIPSPAGE, false);
        if (newItemobj != null)
        {
            UIGame6TipsPage page = newItemobj.GetComponent<UIGame6TipsPage>();
            if (page != null)
            {
                page.OpenTipsPage(tips);
            }
        }
    }

    /// <summary>
    /// Confirming the exit box shows loading and sends the back-lobby request; the reply arrives as
    /// sub-command 13 in HandleRoomBackLobby.
    /// </summary>
    void OnShowMessageTips(enConfirmSelected type)
    {
        UIManager.HideUI(UIGame6Config.S_GAME6_TISHIPAGE);
        if (type == enConfirmSelected.enMessageBoxType_OK)
        {
            LMMonoSingleton<GameManager>.GetInstance().SetEnterGameAction(enEnterGameAction.enFunc_SevenPage);
            LMMonoSingleton<GameManager>.GetInstance().SetEnterGameId(CurGameid);
            UIManager.ShowUI(UIManager.UIPageType_Loading, false);
            string str = JsonUtility.ToJson(new ClientProto.CS_CMD_ROOM_BACKLOBBY()
            {
                cmd = 32
            });
            NetManager.Send(str, false);
        }
    }

    /// <summary>
    /// Confirming sends a call-out for one unit.
    /// </summary>
    void OnCallinCallback(enConfirmSelected type)
    {
        UIManager.HideUI(UIGame6Config.S_GAME6_TISHIPAGE);
        if (type == enConfirmSelected.enMessageBoxType_OK)
        {
            SendCallOut(1);
        }
    }

    void OnShowMessageBox(enMessageBoxType theId, string title, string content, OnConfirmSelectedDelegate callBack)
    {
        GameObject newItemobj = UIManager.ShowUI(UIGame6Config.S_GAME6_TISHIPAGE, false);
        UIGame6TishiPage page = newItemobj.GetComponent<UIGame6TishiPage>();
        if (page != null)
        {
            page.OpenMessageBox(theId, title, content, callBack);
        }
    }

    #region 按键点击
    void OnRulerButton()
    {
        UIManager.ShowUI(UIGame6Config.S_GAME6_RULERPAGE, false);
    }

    /// <summary>
    /// Sends the stop-win request only to the seat's own player, and only once IsCountWin allows
    /// it.
    /// </summary>
    void OnStopWinButton()
    {
        if (IsCountWin && mCurGameState == GameState.Player)
        {
            Poker7Proto.CS_SUBS_SET_FULL a = new Poker7Proto.CS_SUBS_SET_FULL();
            string str = JsonUtility.ToJson(a);
            UIManager.SendGameMessage(MessageCmd.CMD_GAME_MESSAGE, CurGameid, 14, str);
        }
    }

    /// <summary>
    /// Flips between the two poker roots. Because every card update goes to both views, the hidden
    /// one is already current when shown.
    /// </summary>
    void OnSpotButton()
    {
        if (CurGameType == GameType.CARD)
        {
            mSprotPokerRoot.SetActive(true);
            mCardPokerRoot.SetActive(false);
            CurGameType = GameType.SPROT;
            // GetComponentsInChildren includes the button's own Image first, so index 1 is the
            // first Image beneath it.
            mSprotButton.transform.GetComponentsInChildren<Image>()[1].sprite = mLYMBtnCardSpt;
        }
        else if (CurGameType == GameType.SPROT)
        {

            mSprotPokerRoot.SetActive(false);
            mCardPokerRoot.SetActive(true);
            CurGameType = GameType.CARD;
            mSprotButton.transform.GetComponentsInChildren<Image>()[1].sprite = mLYMBtnManSpt;
        }
    }

    GameType CurGameType;

    /// <summary>
    /// Toggles effect audio. Muting while a clip plays resumes the music, and unmuting while one
    /// plays pauses it again, matching what SoundGameType enforces.
    /// </summary>
    void OnWinEffectButton()
    {
        if (IsPlayBGEffectSound)
        {
            IsPlayBGEffectSound = false;
            mWinEffectButton.GetComponentsInChildren<Image>()[1].sprite = mWinEffectBGMuteSprite;
            mEffectAudioSource.mute = true;
            if (mEffectAudioSource.isPlaying)
            {
                LMMonoSingleton<SoundManager>.GetInstance().ResumeMusic();
            }
        }
        else
        {
            IsPlayBGEffectSound = true;
            mWinEffectButton.GetComponentsInChildren<Image>()[1].sprite = mWinEffectBGPlaySprite;
            mEffectAudioSource.mute = false;
            if (mEffectAudioSource.isPlaying)
            {
                LMMonoSingleton<SoundManager>.GetInstance().PauseMusic();
            }
        }


    }
    /// <summary>
    /// Records the game to return to and asks for confirmation; OnShowMessageTips sends the actual
    /// request.
    /// </summary>
    void OnExitButton()
    {
        LMMonoSingleton<SoundManager>.GetInstance().PlaySoundByKey(PokerSound.SevenPoker_CLICK);

        LMMonoSingleton<GameManager>.GetInstance().SetEnterGameAction(enEnterGameAction.enFunc_SevenPage);
        LMMonoSingleton<GameManager>.GetInstance().SetEnterGameId(CurGameid);
        OnShowMessageBox(enMessageBoxType.enMessageBoxType_OK_CACNEL, LMMonoSingleton<LocManager>.GetInstance().GetText(LocKey.KEY_NOTICE_TITLE), LMMonoSingleton<LocManager>.GetInstance().GetText(LocKey.KEY_ESCAPE_TABLE), OnShowMessageTips);
    }

    /// <summary>
    /// Opens the bank page for the current room; every branch passes the same arguments.
    /// </summary>
    void OnCashierButton()
    {
        LMMonoSingleton<SoundManager>.GetInstance().PlaySoundByKey(PokerSound.SevenPoker_CLICK);
        print("cashier button click");
        if (Application.identifier != LoginManager.NORMAL_APP_LIVE_ID
            || Application.platform == RuntimePlatform.WindowsPlayer)
        {
            GameObject dlgPrefab = UIManager.ShowUI("UIBankGartaroPage", false);
            if (dlgPrefab != null)
            {
                if (LoginManager.IsBankRequireRule)
                {
                    UIBankGartaroPage page = dlgPrefab.GetComponent<UIBankGartaroPage>();
                    if (page != null)
                    {
                        page.OpenBankPage(true, false, CurRoomid);
                    }
                }
                else
                {
                    UIBankGartaroPage page = dlgPrefab.GetComponent<UIBankGartaroPage>();
                    if (page != null)
                    {
                        page.OpenBankPage(true, false, CurRoomid);
                    }
                }
            }
        }
        else
        {
            GameObject dlgPrefab = UIManager.ShowUI("UIBankGartaroPage", false);
            if (dlgPrefab != null)
            {
                UIBankGartaroPage page = dlgPrefab.GetComponent<UIBankGartaroPage>();
                if (page != null)
                {
                    page.OpenBankPage(true, false, CurRoomid);
                }
            }
        }

    }

    #endregion


    #region 服务器请求

    /// <summary>
    /// Sends the chosen full value as sub-command 3; the reply comes back to HandleSetFull.
    /// </summary>
    public void SendFullCard(int card)
    {
        Poker7Proto.CS_SUBS_SET_FULL a = new Poker7Proto.CS_SUBS_SET_FULL() { card = card };
        string str = JsonUtility.ToJson(a);
        UIManager.SendGameMessage(MessageCmd.CMD_GAME_MESSAGE, CurGameid, 3, str);
    }

    /// <summary>
    /// Call-out and call-in send the same payload and differ only in sub-command, 2 or 1. Both
    /// replies reach HandleCallout.
    /// </summary>
    public void SendCallOut(int count)
    {
        Poker7Proto.CS_SUBS_CALL_IN a = new Poker7Proto.CS_SUBS_CALL_IN() { nowCoin = CurJetton, callCoinCount = count };
        string str = JsonUtility.ToJson(a);
        UIManager.SendGameMessage(MessageCmd.CMD_GAME_MESSAGE, CurGameid, 2, str);
        print("call out + " + str);
    }

    public void SendCallIn(int count)
    {
        Poker7Proto.CS_SUBS_CALL_IN a = new Poker7Proto.CS_SUBS_CALL_IN() { nowCoin = CurJetton, callCoinCount = count };
        string str = JsonUtility.ToJson(a);
        UIManager.SendGameMessage(MessageCmd.CMD_GAME_MESSAGE, CurGameid, 1, str);
        print("call in + " + str);
    }

    /// <summary>
    /// Unlike SendBet, this sends without checking credit against the minimum bet.
    /// </summary>
    public bool SendBetType(int betType)
    {
        Poker7Proto.CS_SUBS_SEND_BET a = new Poker7Proto.CS_SUBS_SEND_BET() { betType = betType };
        string str = JsonUtility.ToJson(a);
        UIManager.SendGameMessage(MessageCmd.CMD_GAME_MESSAGE, CurGameid, 4, str);
        OnSendBet();
        return true;
    }

    /// <summary>
    /// Refuses, and returns false, when credit is below CurMinBet. Otherwise it sends the bet as
    /// sub-command 4 and advances the local logic sequence.
    /// </summary>
    public bool SendBet(int betType)
    {
        if (CurJetton < CurMinBet)
        {
            return false;
        }
        print(System.DateTime.Now.Second + ":" + System.DateTime.Now.Millisecond + ":-----------------------send bet----------------------------------");
        Poker7Proto.CS_SUBS_SEND_BET a = new Poker7Proto.CS_SUBS_SEND_BET() { betType = betType };
        string str = JsonUtility.ToJson(a);
        UIManager.SendGameMessage(MessageCmd.CMD_GAME_MESSAGE, CurGameid, 4, str);
        OnSendBet();
        return true;
    }

    /// <summary>
    /// Sends an empty bet payload under sub-command 8.
    /// </summary>
    public void SendSave()
    {
        print("----------------------------send save-----------------------------");
        Poker7Proto.CS_SUBS_SEND_BET a = new Poker7Proto.CS_SUBS_SEND_BET();
        string str = JsonUtility.ToJson(a);
        UIManager.SendGameMessage(MessageCmd.CMD_GAME_MESSAGE, CurGameid, 8, str);
    }

    /// <summary>
    /// Shows loading until HandlePushCashResponse closes it on the sub-command 15 reply.
    /// </summary>
    public void SendRefreshBalance()
    {
        UIManager.ShowUI(UIManager.UIPageType_Loading, false);
        Poker7Proto.SC_SUBS_REFRESH_BALANCE a = new Poker7Proto.SC_SUBS_REFRESH_BALANCE();
        string str = JsonUtility.ToJson(a);
        UIManager.SendGameMessage(MessageCmd.CMD_GAME_MESSAGE, CurGameid, 15, str);
    }

    /// <summary>
    /// Type 2 draws on table credit for a call-out; any other type uses wallet cash for a call-in.
    /// Only the type affects what SendCall sends.
    /// </summary>
    public void OnCallButton(int type)
    {
        if (type == 2)
        {
            SendCall(CurChipRate, CurStartCoin, CurJetton, type);
        }
        else
        {
            SendCall(CurChipRate, CurStartCoin, CurCoin, type);
        }
    }

    void SendCall(int chipRate, int startCoin, long coin, int type)
    {
        if (type == 2)
        {
            SendCallOut(1);
        }
        else
        {
            SendCallIn(1);
        }
    }

    /// <summary>
    /// Handles a game message in two passes. First, sequence-carrying commands go through
    /// HandleNeedRevertGame, and a mismatch drops the message because a revert has been requested.
    /// Then the command is dispatched to its handler.
    /// </summary>
    void HandleGameMessageEvent(int message_id, object data)
    {
        GameMessageData res = (GameMessageData)data;

        bool needRevert = false;
        // Sub-commands 2, 5 and 13 are not sequence-checked here, so they are always dispatched.
        switch (res.cmd)
        {
            case 1:
                needRevert = HandleNeedRevertGame(res.callIn.logicSeq);
                break;
            case 3:
                needRevert = HandleNeedRevertGame(res.setFull.logicSeq);
                break;
            case 4:
                needRevert = HandleNeedRevertGame(res.sendBet.logicSeq);
                break;
            case 6:
                needRevert = HandleNeedRevertGame(res.handCard.logicSeq);
                break;
            case 7:
                needRevert = HandleNeedRevertGame(res.compCards.logicSeq);
                break;
            case 9:
                needRevert = HandleNeedRevertGame(res.gameStart.logicSeq);
                break;
            case 10:
                needRevert = HandleNeedRevertGame(res.gameStatus.logicSeq);
                break;
            case 8:
                needRevert = HandleNeedRevertGame(res.compCards2.logicSeq);
                break;
            case 15:
                needRevert = HandleNeedRevertGame(res.refreshBalance.logicSeq);
                break;
        }

        if (needRevert)
        {
            return;
        }

        #region  游戏服务器消息处理

        // Cases 1 and 2 share HandleCallout, and cases 4 and 5 share HandleSendBet; other command
        // numbers are ignored.
        switch (res.cmd)
        {
            case 1:
                HandleCallout(res.callIn);
                break;
            case 2:
                HandleCallout(res.callIn);
                break;
            case 3:
                HandleSetFull(res.setFull);
                break;
            case 4:
                HandleSendBet(res.sendBet);
                break;
            case 5:
                HandleSendBet(res.sendBet);
                break;
            case 6:
                HandleGetHandCards(res.handCard);
                break;
            case 7:
                HandleResult(res.compCards, false);
                break;
            case 9:
                HandleGameStart(res.gameStart);
                break;
            case 13:
                HandleRoomBackLobby(res.backLobby);
                break;
            case 8:
                HandleResult2(res.compCards2);
                break;
            case 15:
                HandlePushCashResponse(res.refreshBalance);
                break;

        }
        #endregion
    }

    /// <summary>
    /// A room-enter event always triggers a full redraw.
    /// </summary>
    void HandleRoomEnterEvent(int message_id, object data)
    {
        UnityEngine.Debug.Log("==========HandleUpdateRoomDataEvent=========");
        ShowGameUi();
    }

    /// <summary>
    /// Handles a room revert: redraws from the stored enter response unless a reconnect reports a
    /// nonzero logic sequence equal to the current one, in which case the table is already in step.
    /// </summary>
    void HandleRoomRevertEvent(int message_id, object data)
    {
        ClientProto.SC_CMD_ROOM_ENTER_body res = LMMonoSingleton<LobbyManager>.GetInstance().mEnterRes;
        if (res == null)
        {
            return;
        }

        if (res.isReconnect)
        {
            ClientProto.FixRoomInfo mWorldRoomInfo = res.roomInfo;
            Poker7Proto.PveRoomPoker7Info info = JsonUtility.FromJson<Poker7Proto.PveRoomPoker7Info>(mWorldRoomInfo.fixRoomPrivate);
            if (info.gameStatus.logicSeq != 0 && info.gameStatus.logicSeq == CurLogicSeq)
            {
                return;
            }
        }

        ShowGameUi();
    }

    void HandlePushCashResponse(Poker7Proto.SC_SUBS_REFRESH_BALANCE a)
    {
        UIManager.HideUI(UIManager.UIPageType_Loading);
        CurCoin = a.allPacketJetton;
        mGameChips.SetCash(a.allPacketJetton, false);
    }

    /// <summary>
    /// 是否进入还原场景
    /// </summary>
    bool HandleNeedRevertGame(int logicSeq)
    {
        // Accepts a message whose sequence equals CurLogicSeq or is one or two ahead of it, and
        // stores that sequence. For example, with CurLogicSeq 5, sequence 7 is accepted and
        // becomes current, while 8 or 4 triggers a revert.
        UnityEngine.Debug.LogError("ISEQ:" + logicSeq + ":" + CurLogicSeq);
        if (CurLogicSeq != logicSeq &&
            CurLogicSeq != logicSeq - 1 &&
            CurLogicSeq != logicSeq - 2)
        {
            UnityEngine.Debug.LogError("ProcessNeedRevertGame:" + logicSeq + ":" + CurLogicSeq);
            // Setting -1 means only sequences -1, 0 and 1 match until RefreshGameUi reloads the
            // sequence from the reverted room. The heartbeat is pushed two seconds ahead during
            // the revert.
            CurLogicSeq = -1;
            NetManager.SetHeartBeatSendTime(Time.realtimeSinceStartup + 2f);
            NetManager.SendRevertGame();
            return true;
        }
        CurLogicSeq = logicSeq;
        return false;
    }
    #endregion

    /// <summary>
    /// 展示大赢小赢
    /// </summary>
    /// <param name="mValue"></param>
    void PlayWinSound(long mValue)
    {
        // The threshold is strict: a win of 100000 plays the normal sound, and 100001 plays the
        // big-win sound.
        bool isBig = mValue > 100000;
        if (isBig)
        {
            LMMonoSingleton<SoundManager>.GetInstance().PlaySoundByKey(PokerSound.SevenPoker_GAME_WIN_BIG);
        }
        else
        {
            LMMonoSingleton<SoundManager>.GetInstance().PlaySoundByKey(PokerSound.SevenPoker_GAME_WIN);
        }
    }

    /// <summary>
    /// Plays PokerSound entries one every five seconds, from GAME_IN up to JIPPY_LOOP, by stepping
    /// the enum value. It depends on JIPPY_LOOP coming after GAME_IN in the enum.
    /// </summary>
    IEnumerator PlayStartSoundCor()
    {
        PokerSound item = PokerSound.SevenPoker_GAME_IN;
        while (true)
        {
            string sound = item.ToString();
            LMMonoSingleton<SoundManager>.GetInstance().PlaySound(sound);
            print("cur sound is " + sound);
            yield return new WaitForSeconds(5f);
            if (item == PokerSound.SevenPoker_JIPPY_LOOP)
            {
                break;
            }
            item = item + 1;
        }
        Debug.LogError("sound end");
    }

    void PlayMJSound()
    {

    }

    #region 中奖展示

    /// <summary>
    /// Result-control callback: marks the win on both views and shows the amount on the chip panel.
    /// </summary>
    void MurniWin(long murniWin, int cardType, long winJetton)
    {
        mCardPoker.ShowWinImg();
        mSprotPoker.ShowWinImg();
        mGameChips.SetMurniWin(murniWin, cardType, winJetton);
    }

    /// <summary>
    /// Result-control callback: starts the jackpot animation from the hand's row to the jackpot
    /// row. PlayJoppyEffect runs when the chip panel invokes the completion callback.
    /// </summary>
    void JpWin(int cardType, int jpCardType, long value)
    {
        mCardPoker.ShowWinImg();
        mSprotPoker.ShowWinImg();
        print("jppy win");
        // A cardType of 0 counts as 1, so the start row is 9 rather than 10.
        cardType = cardType == 0 ? 1 : cardType;
        UIGame6Chips.enJoppyType type = (UIGame6Chips.enJoppyType)(10 - cardType);
        UIGame6Chips.enJoppyType end = (UIGame6Chips.enJoppyType)(10 - jpCardType);
        mGameChips.PlayJappyBonus(type, end, value, () => PlayJoppyEffect(end));
    }

    /// <summary>
    /// Picks a hand-type sound from 10 - cardType: 0 royal flush, 1 five of a kind, 2 straight
    /// flush, 3 four of a kind, and no sound otherwise. It then plays the matching effect clip.
    /// </summary>
    void OnlyWin(long value, int cardType)
    {
        if (10 - cardType == 0)
        {
            LMMonoSingleton<SoundManager>.GetInstance().PlaySoundByKey(PokerSound.SevenPoker_CARDTYPE_ROYALFLUSH);
        }
        else if (10 - cardType == 1)
        {
            LMMonoSingleton<SoundManager>.GetInstance().PlaySoundByKey(PokerSound.SevenPoker_CARDTYPE_5OFKIND);
        }
        else if (10 - cardType == 2)
        {
            LMMonoSingleton<SoundManager>.GetInstance().PlaySoundByKey(PokerSound.SevenPoker_CARDTYPE_STRAIGHTFLUSH);
        }
        else if (10 - cardType == 3)
        {
            LMMonoSingleton<SoundManager>.GetInstance().PlaySoundByKey(PokerSound.SevenPoker_CARDTYPE_4OFKIND);
        }
        PlayJoppyEffect((UIGame6Chips.enJoppyType)(10 - cardType));
        mGameChips.SetOnlyWin(value, cardType);
    }

    void ShadowWin(long value)
    {
        mGameChips.SetShadowWin(value);
    }

    /// <summary>
    /// Only these four jackpot types have effect clips; any other type plays nothing.
    /// </summary>
    void PlayJoppyEffect(UIGame6Chips.enJoppyType type)
    {
        if (type == UIGame6Chips.enJoppyType.RoyalFlush)
        {
            PlayEffectAudio(mRoyalFlushAudioClip);
        }
        else if (type == UIGame6Chips.enJoppyType.FiveOfKind)
        {
            PlayEffectAudio(m5kAudioClip);
        }
        else if (type == UIGame6Chips.enJoppyType.StraightFlush)
        {
            PlayEffectAudio(mStrFlushAudioClip);
        }
        else if (type == UIGame6Chips.enJoppyType.FourOfKind)
        {
            PlayEffectAudio(m4kAudioClip);
        }
    }

    /// <summary>
    /// Maps hand-type names, with or without the listed "m" prefix or "f" suffix, to effect clips.
    /// An empty name or one not listed plays nothing.
    /// </summary>
    internal void PlayCardTypeSound(string cardType)
    {
        if (string.IsNullOrEmpty(cardType))
        {
            return;
        }
        if (cardType.CompareTo("mROYAL") == 0 || cardType.CompareTo("mROYALf") == 0 || cardType.CompareTo("ROYAL") == 0 || cardType.CompareTo("ROYALf") == 0)
        {
            PlayJoppyEffect(UIGame6Chips.enJoppyType.RoyalFlush);
        }
        else if (cardType.CompareTo("5K") == 0 || cardType.CompareTo("5Kf") == 0)
        {
            PlayJoppyEffect(UIGame6Chips.enJoppyType.FiveOfKind);
        }
        else if (cardType.CompareTo("mSTR") == 0 || cardType.CompareTo("mSTRf") == 0 || cardType.CompareTo("STR") == 0 || cardType.CompareTo("STRf") == 0)
        {
            PlayJoppyEffect(UIGame6Chips.enJoppyType.StraightFlush);
        }
        else if (cardType.CompareTo("m4K") == 0 || cardType.CompareTo("m4Kf") == 0 || cardType.CompareTo("4K") == 0 || cardType.CompareTo("4Kf") == 0)
        {
            PlayJoppyEffect(UIGame6Chips.enJoppyType.FourOfKind);
        }
    }

    /// <summary>
    /// Pauses music only when effect audio is enabled; the clip still plays on a muted source
    /// otherwise.
    /// </summary>
    void PlayEffectAudio(AudioClip clip)
    {
        if (IsPlayBGEffectSound)
        {
            LMMonoSingleton<SoundManager>.GetInstance().PauseMusic();
        }
        mEffectAudioSource.clip = clip;
        mEffectAudioSource.Play();
    }

    void StopEffectAudio()
    {
        LMMonoSingleton<SoundManager>.GetInstance().ResumeMusic();
        mEffectAudioSource.Stop();
        mEffectAudioSource.clip = null;
    }

    /// <summary>
    /// Counts up each win kind in turn: jackpot, full, murni, shadow, then the plain win. It waits
    /// for the duration each chip-panel call returns, so each stage finishes before the next
    /// begins.
    /// </summary>
    IEnumerator DrawGame(Poker7Proto.SC_SUBS_COMP_CARDS_RES a)
    {
        if (a.nowPlayer.jpWin > 0)
        {
            print("jppy win");
            a.cardType = a.cardType == 0 ? 1 : a.cardType;
            UIGame6Chips.enJoppyType type = (UIGame6Chips.enJoppyType)(10 - a.cardType);
            UIGame6Chips.enJoppyType end = (UIGame6Chips.enJoppyType)(10 - a.jPCardType);
            float jpTime = mGameChips.EndJappyWin(type, end, a.nowPlayer.jpWin + a.nowPlayer.winJetton);
            // The jackpot count already includes winJetton, so it is zeroed on the message. The
            // later plain-win stage is skipped and murni receives 0.
            a.nowPlayer.winJetton = 0;
            yield return new WaitForSeconds(jpTime);
        }

        if (a.nowPlayer.fullWin > 0)
        {
            mCardPoker.ShowFulWin();
            mSprotPoker.ShowFulWin();
            float fullTime = mGameChips.EndFullWin(a.nowPlayer.fullWin);
            yield return new WaitForSeconds(fullTime);
        }

        if (a.nowPlayer.murniWin > 0)
        {
            mCardPoker.ShowWinImg();
            mSprotPoker.ShowWinImg();
            float murniTime = mGameChips.EndMurniWin(a.nowPlayer.murniWin, a.cardType, a.nowPlayer.winJetton);
            yield return new WaitForSeconds(murniTime);
        }

        if (a.nowPlayer.shadowWin > 0)
        {
            float shadowTime = mGameChips.EndShadowWin(a.nowPlayer.shadowWin);
            yield return new WaitForSeconds(shadowTime);
        }

        if (a.nowPlayer.winJetton > 0)
        {
            float onlyTime = mGameChips.EndOnlyWin(a.nowPlayer.winJetton, a.cardType);
            yield return new WaitForSeconds(onlyTime);
        }

        yield return null;
    }
    #endregion

    #region 主面板展示方法

    /// <summary>
    /// 改变FULL值
    /// </summary>
    /// <param name="value"></param>
    void ChangeFullCard(int value)
    {
        // A value of 0 is stored and shown as 1, so CurFulVal never drops below 1.
        value = value == 0 ? 1 : value;
        CurFulVal = value;
        mGameChips.SetFulShow(value);
    }

    /// <summary>
    /// Opens the later bet/fold choices.
    /// </summary>
    void BeginTing()
    {
        mUserBar.ShowBetFoldButton(false, true, true, true);
    }
    #endregion
}
