/*
 * Drives the Game-21 table screen. It wires the board, the spin buttons and the menu to handlers,
 * sends bet, spin and free-spin requests to the game server, and applies the server's replies to
 * the view. Incoming messages arrive through the global event notifier and are checked against
 * LogicSeq; a client that is too far out of step asks the server to replay the game, and every
 * other message is dispatched by sub-command. Each spin result becomes a drop animation on the
 * board. The board's explosion and drop-over callbacks advance symbol progress, then pick the next
 * step: another spin, a level change, entering or leaving the free game, or leaving the room. New
 * stage data waits in the _will* fields until the animations finish, and UpdateCurGameInfo then
 * copies it into the _cur* fields.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using BirdsPartyProto;
using ClientProto;
using UnityEngine;


namespace Game21
{
    /// <summary>
    ///     Game-21 UI 业务逻辑控制
    /// </summary>
    class UIGame21Root : MonoBehaviour
    {
        #region UIProperty

        /// <summary>
        /// Optional: MyStart and OnDestroy only add or remove the whirl listener when this
        /// reference is assigned.
        /// </summary>
        [SerializeField]
        private UIWhirlScp m_WhrilScp;

        /// <summary>
        ///     选择水果机 界面控件界面
        /// </summary>
        [Header("Scripts")]
        [SerializeField]
        private UIGame21ForUI m_UIScp;

        /// <summary>
        ///     玩家信息界面
        /// </summary>
        [SerializeField]
        private UIGame21PlayerInfo m_PlayerInfoScp;

        /// <summary>
        ///     掉落view
        /// </summary>
        [SerializeField]
        private UIGame21MidSprite m_MidSpriteScp;

        /// <summary>
        ///     旋转按钮
        /// </summary>
        [SerializeField]
        private UIGame21SpinButton m_SpinButtonScp;

        /// <summary>
        ///     旋转按钮-v
        /// </summary>
        [SerializeField]
        private UIGame21SpinButton m_SpinButtonScpV;

        #endregion

        #region PrivateFiled

        /// <summary>
        ///     当前实例
        /// </summary>
        internal static UIGame21Root Instance { get; private set; }

        /// <summary>
        ///     本地执行的逻辑序列号
        /// </summary>
        internal int LogicSeq { get; private set; }

        /// <summary>
        ///     当前游戏id
        /// </summary>
        internal string GameId { get; private set; }

        /// <summary>
        ///     当前房间倍率
        /// </summary>
        internal long PortMoney { get; private set; }

        /// <summary>
        ///     当前房间 等级change 执行协程
        /// </summary>
        private Coroutine _levelChangeCor;

        /// <summary>
        ///     处理小游戏界面得协程
        /// </summary>
        private Coroutine _freeGameCor;

        /// <summary>
        ///     当前关卡已收集的符号数
        /// </summary>
        private int _curGameSymbolCount;

        /// <summary>
        ///     当前得游戏总对象
        /// </summary>
        private int _curGameSymbolTotal;

        /// <summary>
        ///     当前游戏系列
        /// </summary>
        private int _curGameSymbol = -1;

        /// <summary>
        ///     当前得游戏 系列等级
        /// </summary>
        private int _curGameLevel;

        /// <summary>
        ///     将要开始游戏得 系列符号
        /// </summary>
        private int _willGameSymbol = -1;

        /// <summary>
        ///     将要开始游戏得 已收集符号数
        /// </summary>
        private int _willGameSymbolCount;

        /// <summary>
        ///     将要开始游戏得小游戏现在的进度总数
        /// </summary>
        private int _willGameSymbolTotal;

        /// <summary>
        ///     将要开始游戏得大关卡
        /// </summary>
        private int _willGameLevel;

        /// <summary>
        ///     此次小游戏剩余次数
        /// </summary>
        private int _freeGameTimes;

        /// <summary>
        /// Copied from each start and free-game message, then passed to the menu UI and to the
        /// free-game start animation.
        /// </summary>
        private int _freeGameOverride;

        /// <summary>
        ///     当前的表显示数据
        /// </summary>
        private int[] _curShowData;

        /// <summary>
        ///     玩家筹码数组
        /// </summary>
        private int[] _iBetArray;

        /// <summary>
        ///     游戏当前的状态
        /// </summary>
        private EnGameStatus _curGameStatus = EnGameStatus.enGameState_Init;

        /// <summary>
        ///     玩家当前的状态
        /// </summary>
        private EnPlayerStatus _curPlayerStatus;

        /// <summary>
        ///     是否拥有小游戏   只用小游戏
        /// </summary>
        private bool _bHaveSmallGame;

        /// <summary>
        ///     是否为玩家本人操作
        /// </summary>
        private bool _bIsPlayByMyself = true;

        /// <summary>
        ///     服务器要求滚动结束后退出
        /// </summary>
        private bool _bKickedToLeaveAfterDrop;

        /// <summary>
        ///     退出原因
        /// </summary>
        private string _sKickReason = string.Empty;

        /// <summary>
        ///     当前赢取的积分---非票面币
        /// </summary>
        private long _curTotalWin;

        /// <summary>
        ///     当前押注筹码
        /// </summary>
        private int _curBetCount;

        /// <summary>
        ///     自动开始下一局的时间
        /// </summary>
        private float _fAutoNextTime;

        /// <summary>
        ///     退出弹窗
        /// </summary>
        private GameObject _exitBox;

        #endregion

        #region PublicMethed

        /// <summary>
        ///     初始化界面
        /// </summary>
        internal void MyStart()
        {
            // Every subscription made here has a matching removal in OnDestroy. Adding a handler
            // here without removing it there leaves a destroyed root attached to the board,
            // buttons or menu.
            m_MidSpriteScp.Init();
            m_MidSpriteScp.onDropOver += OnDropOver;
            m_MidSpriteScp.onSpriteExplosion += OnSpriteExplosion;
            m_MidSpriteScp.onDropStatusChange += OnDropStatusChange;
            // Both spin buttons are bound to the same short and long click handlers, so a press on
            // either one sends the same request.
            m_SpinButtonScp.Init();
            m_SpinButtonScp.onShortClick += OnSpinButtonClick;
            m_SpinButtonScp.onLongClick += OnSpinLongClick;
            m_SpinButtonScpV.Init();
            m_SpinButtonScpV.onShortClick += OnSpinButtonClick;
            m_SpinButtonScpV.onLongClick += OnSpinLongClick;
            m_UIScp.Init();
            m_UIScp.onBackEvent += OnBackEvent;
            m_UIScp.onBetChangeByMenuEvent += BetChangeByMenu;
            m_UIScp.onBetChangeBySideBtnEvent += BetChangeBySideBtn;
            // GameId has to be set before any request goes out. Every request carries it, and
            // RevertLastGame ignores a stored message whose game id differs.
            GameId = "21";
            LMMonoSingleton<LobbyManager>.GetInstance().GetGameMessageCache().Clear();
            LMMonoSingleton<GlobalEventNotify>.GetInstance().AddEventListener(LobbyManager.EVENT_GAME_MESSAGE, OnGameMessage);
            LMMonoSingleton<GlobalEventNotify>.GetInstance().AddEventListener(LobbyManager.EVENT_ROOM_REVERT, OnReconnect);
            // Builds the table from the stored enter response. If no enter response exists, it
            // returns without touching the view.
            InitRoom();
            if (m_WhrilScp != null)
                m_WhrilScp.AddWhirlListener(OnWhirlChange);
        }

        /// <summary>
        ///     退出游戏界面
        /// </summary>
        internal void ExitGame()
        {
            // Only sends the back-to-lobby command and shows the loading page. The loading page is
            // hidden again when this player's leave message reaches RecSubsResultLeaveMsg.
            LMMonoSingleton<GameManager>.GetInstance().SetEnterGameAction(enEnterGameAction.enFunc_BirdParty);
            UIManager.ShowUI(UIManager.UIPageType_Loading, false);
            var msgData = new CS_CMD_ROOM_BACKLOBBY();
            msgData.cmd = (int)MessageCmd.CMD_ROOM_BACKLOBBY;
            var sMsgData = JsonUtility.ToJson(msgData);

            NetManager.Send(sMsgData, false);
        }

        /// <summary>
        ///     显示提示
        /// </summary>
        /// <param name="tips"></param>
        internal void ShowTips(string tips)
        {
            // The tip stays up for one second. Nothing is shown if the tips page or its component
            // is missing.
            var tipsObj = UIManager.ShowUI(UIManager.GetTipsPageType(), false);
            if (tipsObj != null)
            {
                var tipsPage = tipsObj.GetComponent<UITipsPage>();
                if (tipsPage != null)
                    tipsPage.OpenTipsPage(tips, 1f);
            }
        }

        /// <summary>
        ///     显示退出弹窗
        /// </summary>
        internal void ShowExitBox()
        {
            // The local player cannot leave during a free game and gets a tip instead. When
            // _bIsPlayByMyself is false, the box opens even during a free game.
            if (_bIsPlayByMyself && _curGameStatus == EnGameStatus.enGameState_In_SmallGame)
            {
                ShowTips(LMMonoSingleton<LocManager>.GetInstance()
                    .GetText(LocKey.KEY_EVROLIA_FREEGAME_LEAVE_LIMIT));
                return;
            }

            // The box toggles: a second back press while it is open hides it. So a non-null
            // _exitBox means the box is currently shown.
            if (_exitBox != null)
            {
                UIManager.HideUI(UIManager.GetMessageBoxPageType());
                _exitBox = null;
            }
            else
            {
                _exitBox = UIManager.ShowUI(UIManager.GetMessageBoxPageType(), false);
                var messageBox = _exitBox.GetComponent<UIMessageBoxPage>();
                if (messageBox != null)
                    messageBox.InitMessageBoxPage(enMessageBoxType.enMessageBoxType_OK_CACNEL,
                        LMMonoSingleton<LocManager>.GetInstance().GetText(LocKey.KEY_NOTICE_TITLE),
                        LMMonoSingleton<LocManager>.GetInstance().GetText(LocKey.KEY_BACKPAGE_BACK_MAKESURE),
                        OnExitBoxClick);
            }
        }

        /// <summary>
        ///     请求改变筹码
        /// </summary>
        /// <param name="rank"></param>
        internal void ReqBetChange(int rank)
        {
            // Sends the bet value stored at rank, not the rank itself, so callers must range-check
            // rank against _iBetArray first. _curBetCount does not change here; it changes only
            // when the server's broadcast reaches RecChangeBetMessage.
            var msgData = new CS_SUBS_BROAD_CHANGE_BET { bet = _iBetArray[rank] };
            var sMsgData = JsonUtility.ToJson(msgData);
            var subCmd = (int)EnMessageSubId.SUBS_BROAD_CHANGE_BET;
            UIManager.SendGameMessage(MessageCmd.CMD_GAME_MESSAGE, GameId, subCmd, sMsgData);
            // Each request advances LogicSeq locally. ProcessNeedRevertGame later accepts a server
            // sequence equal to it or up to two ahead of it.
            AddLogicSeq();
        }

        /// <summary>
        ///     请求改变筹码-点击菜单
        /// </summary>
        /// <param name="rank"></param>
        private void BetChangeByMenu(int rank)
        {
            // Blocked while a drop runs, while a free game is pending, for a non-owner, or before
            // the bet array arrives. Out-of-range menu ranks send nothing.
            if (!ProcessBetClickEvent())
                return;

            if (rank < 0 || _iBetArray.Length <= rank)
                return;
            ReqBetChange(rank);
        }

        /// <summary>
        ///     请求改变筹码-点击侧边按钮
        /// </summary>
        /// <param name="direction"></param>
        private void BetChangeBySideBtn(int direction)
        {
            if (!ProcessBetClickEvent())
                return;
            // Finds the index of the current bet, moves it by direction and wraps it around the
            // array. For bets [10, 20, 50] at 10 with direction -1: 0 - 1 = -1, plus 3 gives 2, so
            // 50 is requested.
            var curBetCount = _curBetCount;
            var curBetIndex = 0;
            for (curBetIndex = 0; curBetIndex < _iBetArray.Length; curBetIndex++)
            {
                if (curBetCount == _iBetArray[curBetIndex])
                    break;
            }
            // If the current bet is not in the array, the search ends at Length. Direction +1 then
            // gives Length + 1, which wraps to index 1.
            curBetIndex = curBetIndex + direction;
            while (curBetIndex < 0)
                curBetIndex += _iBetArray.Length;
            while (curBetIndex >= _iBetArray.Length)
                curBetIndex -= _iBetArray.Length;

            ReqBetChange(curBetIndex);
        }

        /// <summary>
        ///     玩家点击了spin
        /// </summary>
        private void OnSpinButtonClick()
        {
            // A short press counts only when the board is idle, the table is not in a free game
            // and the main button is not locked. The main button's state alone decides the lock
            // for both buttons.
            if (m_MidSpriteScp.DropStatus == UIGame21MidSprite.EnDropStatus.Default &&
                _curGameStatus != EnGameStatus.enGameState_In_SmallGame &&
                m_SpinButtonScp.CurStatus != UIGame21SpinButton.EnSpinStatus.CanNotClick)
            {
                // The buttons are locked only when a request actually went out. ReqStartGame
                // refuses, and nothing is locked, when this client does not control the seat.
                if (ReqStartGame())
                {
                    LMMonoSingleton<SoundManager>.GetInstance()
                        .PlayEffect(LMMonoSingleton<LocManager>.GetInstance()
                            .GetSoundName(SoundConfigure.BIRDSPARTY_BUTTON_SPIN));
                    m_SpinButtonScp.SetStatus(UIGame21SpinButton.EnSpinStatus.CanNotClick);
                    m_SpinButtonScpV.SetStatus(UIGame21SpinButton.EnSpinStatus.CanNotClick);
                }
            }
        }

        /// <summary>
        ///     玩家长按了spin
        /// </summary>
        /// <param name="status"></param>
        private void OnSpinLongClick(UIGame21SpinButton.EnSpinBtnStatus status)
        {
            // A long press starts one spin right away, without locking the buttons. Further spins
            // come from RefreshButtonStatus setting _fAutoNextTime while the button stays in
            // LongStatus, which Update turns into ReqStartGame.
            if (_curGameStatus != EnGameStatus.enGameState_In_SmallGame)
            {
                if (status == UIGame21SpinButton.EnSpinBtnStatus.LongStatus)
                    ReqStartGame();
            }
        }

        /// <summary>
        /// Replays the last sub-message the server stored for this table, so a client entering
        /// mid-round resumes that round. The string is a whole SC_CMD_GAME_MESSAGE. Its body
        /// privatedata is parsed per sub-command and run through ExecuteMessage without the
        /// sequence check. Unknown sub-commands, and the cases that clear matched below, are not
        /// replayed. Any exception while parsing or executing is logged and the replay is
        /// abandoned.
        /// </summary>
        private void RevertLastGame(string oldValue)
        {
            if (string.IsNullOrEmpty(oldValue))
                return;

            var localCmd = JsonUtility.FromJson<SC_CMD_GAME_MESSAGE>(oldValue);
            if (!localCmd.gameid.Equals(GameId))
                return;
            try
            {
                var detail = new MessageDetail();
                detail.SubCmd = localCmd.subcmd;
                var matched = true;
                switch ((EnMessageSubId)localCmd.subcmd)
                {
                    case EnMessageSubId.SUBS_GAME_START:
                        detail.startMsg = JsonUtility.FromJson<SC_SUBS_GAME_START>(localCmd.body.privatedata);
                        if (detail.startMsg.lastStage != detail.startMsg.curStage)
                        {
                            //本次启动游戏 为 大关卡升级初始化，所以无需移除玩家的筹码信息
                            matched = false;
                        }
                        else
                        {
                            // A same-stage start restores the bet, win and money panels before the
                            // replay. The bet is shown in room money: bet 20 with PortMoney 5
                            // shows 100.
                            m_PlayerInfoScp.PlayerTotalBet(_curBetCount * PortMoney);
                            m_PlayerInfoScp.PlayerGameWin(detail.startMsg.iTotalWinScore * PortMoney);
                            //回复玩家票面币
                            m_PlayerInfoScp.SetPlayerMoney(detail.startMsg.curJetton);
                        }
                        break;
                    case EnMessageSubId.SUBS_GAME_SMALLGAME_START:
                        detail.smallGameMsg = JsonUtility.FromJson<SC_SUBS_GAME_SMALLGAME_START>(localCmd.body.privatedata);
                        m_UIScp.BetWinChange(detail.smallGameMsg.iTotalWinScore);
                        // When used times have reached the total, for example 10 of 10, the free
                        // game is over. Nothing is replayed; the level is recomputed from current
                        // progress and the table goes back to the common game.
                        if (detail.smallGameMsg.curUseFreeTimes - detail.smallGameMsg.curTotalFreeTimes >= 0)
                        {
                            detail.smallGameMsg = null;
                            matched = false;
                            CalcuLevel(ref _curGameLevel, ref _curGameSymbolCount, _curGameSymbolTotal);
                            ChangeGameStatus(EnGameStatus.enGameState_In_CommonGame);
                        }
                        else
                        {
                            m_PlayerInfoScp.PlayerGameWin(detail.smallGameMsg.iTotalWinScore * PortMoney);
                            // The panel starts at the stored total minus every win in delInfo,
                            // because the replayed drop rolls those wins back on top. A total of
                            // 500 with removals worth 120 and 80 starts the panel at 300.
                            _curTotalWin = detail.smallGameMsg.iTotalWinScore;

                            if (detail.smallGameMsg.delInfo != null)
                            {
                                for (var i = 0; i < detail.smallGameMsg.delInfo.Length; i++)
                                    _curTotalWin -= detail.smallGameMsg.delInfo[i].winScore;
                            }
                            m_UIScp.BetWinChange(_curTotalWin);
                        }
                        break;
                    case EnMessageSubId.SUBS_LEAVE:
                        detail.leaveMsg = JsonUtility.FromJson<SC_SUBS_LEAVE>(localCmd.body.privatedata);
                        break;
                    case EnMessageSubId.SUBS_BROAD_CHANGE_BET:
                        detail.changeBet = JsonUtility.FromJson<SC_SUBS_BROAD_CHANGE_BET>(localCmd.body.privatedata);
                        break;
                    default:
                        matched = false;
                        break;
                }
                if (matched)
                    ExecuteMessage(detail);
            }
            catch (Exception ex)
            {
                Debug.LogError($"reverce last command error! {ex.Message} {localCmd.subcmd}");
            }
        }

        /// <summary>
        ///     方案二：动态刷新
        /// </summary>
        /// <param name="isPressBegin"></param>
        private void RefreshButtonStatus(bool isPressBegin)
        {
            // Outside the free game, a button held in long-press mode is locked and an automatic
            // spin is scheduled. Otherwise the buttons go back to Default and no timer is set.
            // Inside the free game a timer is always scheduled, and Update turns it into the next
            // free-spin request.
            if (_curGameStatus != EnGameStatus.enGameState_In_SmallGame)
            {
                if (m_SpinButtonScp.CurSpinBtnStatus == UIGame21SpinButton.EnSpinBtnStatus.LongStatus)
                {
                    m_SpinButtonScp.SetStatus(UIGame21SpinButton.EnSpinStatus.CanNotClick);
                    m_SpinButtonScpV.SetStatus(UIGame21SpinButton.EnSpinStatus.CanNotClick);
                }
                else
                {
                    m_SpinButtonScp.SetStatus(UIGame21SpinButton.EnSpinStatus.Defalut);
                    m_SpinButtonScpV.SetStatus(UIGame21SpinButton.EnSpinStatus.Defalut);
                    return;
                }
            }

            // isPressBegin schedules for the current time, so the next Update fires. Otherwise the
            // action waits SpinBtnInterval seconds.
            if (isPressBegin)
                _fAutoNextTime = Time.time;
            else
                _fAutoNextTime = Time.time + Game21Const.SpinBtnInterval;
        }

        /// <summary>
        /// OK sends the leave request and keeps the box reference until the leave message clears
        /// it. Any other choice hides the box right away.
        /// </summary>
        private void OnExitBoxClick(enConfirmSelected type)
        {
            if (type == enConfirmSelected.enMessageBoxType_OK)
                ExitGame();
            else
            {
                UIManager.HideUI(UIManager.GetMessageBoxPageType());
                _exitBox = null;
            }
        }

        #endregion

        #region PrivateMethed

        private void Awake()
        {
            // Set in Awake so other scripts can reach the root before Start runs MyStart.
            Instance = this;
        }

        private void Start()
        {
            MyStart();
        }

        private void Update()
        {
            // A value of -1 means no timer is pending. The timer is cleared before acting, so each
            // schedule fires at most once. In the free game it requests the next free spin; in
            // long-press mode it starts another spin. Otherwise it refreshes the buttons, which
            // sets no new timer once the press has ended.
            if (_fAutoNextTime != -1f && _fAutoNextTime < Time.time)
            {
                _fAutoNextTime = -1f;
                if (_curGameStatus == EnGameStatus.enGameState_In_SmallGame)
                    ReqSmallGameStart();
                else if (m_SpinButtonScp.CurSpinBtnStatus == UIGame21SpinButton.EnSpinBtnStatus.LongStatus)
                    ReqStartGame();
                else
                    RefreshButtonStatus(false);
            }
        }

        private void OnDestroy()
        {
            m_MidSpriteScp.onDropOver -= OnDropOver;
            m_MidSpriteScp.onSpriteExplosion -= OnSpriteExplosion;
            m_MidSpriteScp.onDropStatusChange -= OnDropStatusChange;
            m_SpinButtonScp.onShortClick -= OnSpinButtonClick;
            m_SpinButtonScp.onLongClick -= OnSpinLongClick;
            m_SpinButtonScpV.onShortClick -= OnSpinButtonClick;
            m_SpinButtonScpV.onLongClick -= OnSpinLongClick;
            m_UIScp.onBackEvent -= OnBackEvent;
            m_UIScp.onBetChangeByMenuEvent -= BetChangeByMenu;
            m_UIScp.onBetChangeBySideBtnEvent -= BetChangeBySideBtn;
            // The notifier is looked up without being created and skipped when null, so teardown
            // does not depend on it still existing.
            if (LMMonoSingleton<GlobalEventNotify>.GetInstanceWithoutCreate() != null)
            {
                LMMonoSingleton<GlobalEventNotify>.GetInstanceWithoutCreate().RemoveEventListener(LobbyManager.EVENT_GAME_MESSAGE, OnGameMessage);
                LMMonoSingleton<GlobalEventNotify>.GetInstanceWithoutCreate().RemoveEventListener(LobbyManager.EVENT_ROOM_REVERT, OnReconnect);
            }
            if (m_WhrilScp != null)
                m_WhrilScp.RemoveWhirlListener(OnWhirlChange);
        }

        private void OnWhirlChange(UIWhirlScp.EnWhirlType type)
        {
        }

        /// <summary>
        ///     点击返回
        /// </summary>
        private void OnBackEvent()
        {
            ShowExitBox();
        }

        /// <summary>
        ///     设置是否为玩家本人操作
        /// </summary>
        /// <param name="isPlayByMyself"></param>
        private void SetPlayByMyself(bool isPlayByMyself)
        {
            // Control passes to the menu and player panels together, so bet menus and money
            // displays agree with whether this client may act.
            _bIsPlayByMyself = isPlayByMyself;
            m_UIScp.SetPlayByMyself(isPlayByMyself);
            m_PlayerInfoScp.SetPlayByMyself(isPlayByMyself);
        }

        /// <summary>
        ///     被踢出后返回大厅
        /// </summary>
        private void BackToHome()
        {
            // Switches state only while still in the game state, so a second call after the switch
            // does nothing. The stored kick reason is converted into the lobby's back reason.
            if (UpdateManager.CurState == "CStateGame")
            {
                UpdateManager.ChangeState("CStateHome", false);
                LMMonoSingleton<LobbyManager>.GetInstance().SetBackReason(GameManager.GetLobbyBackReason(_sKickReason));
            }
        }

        /// <summary>
        ///     根据进房数据初始化房间
        /// </summary>
        private void InitRoom()
        {
            // Rebuilds all table state from the enter response. It clears the view, reads
            // TableInfo from the room's private JSON, normalises the level, sets the game status,
            // seat owner and UI, and restores the player status. It then replays the last stored
            // message and only afterwards draws the progress. RevertLastGame relies on
            // _curBetCount and PortMoney, which are set above it.
            var enterBody = LMMonoSingleton<LobbyManager>.GetInstance().mEnterRes;
            if (enterBody == null)
                return;

            ClearGameView();
            var roomInfo = enterBody.roomInfo;
            if (roomInfo == null)
                Debug.LogError("RoomInfo is null !!");
            var roomPrivate = roomInfo.fixRoomPrivate;
            if (roomPrivate == null)
                Debug.LogError("fixRoomPrivate is null!!");

            var tableInfo = JsonUtility.FromJson<TableInfo>(roomPrivate);
            _bIsPlayByMyself = true;
            LogicSeq = tableInfo.logicSeq;
            // A room type of 0 is treated as multiplier 1; any other room type is the multiplier
            // itself.
            PortMoney = tableInfo.roomType == 0 ? 1 : tableInfo.roomType;
            _curBetCount = tableInfo.betCnt;
            _bHaveSmallGame = false;
            _curGameLevel = tableInfo.stageInfo.curStage;
            _curGameSymbol = tableInfo.stageInfo.curStageSymbol;
            _curGameSymbolCount = tableInfo.stageInfo.curStageSymbolCnt;
            _curGameSymbolTotal = tableInfo.stageInfo.curStageSymbolTotal;
            _bKickedToLeaveAfterDrop = false;
            _iBetArray = tableInfo.betArry;
            // Progress is folded into the level only outside the free game. During a free game the
            // stage stays as the server sent it.
            if (tableInfo.gameStatus != EnGameStatus.enGameState_In_SmallGame)
                CalcuLevel(ref _curGameLevel, ref _curGameSymbolCount, _curGameSymbolTotal);
            ChangeGameStatus(tableInfo.gameStatus);

            // The first member is taken as the seat's player. Control goes to this client only
            // when that member's id matches the logged-in account; with an empty member list the
            // client keeps control.
            if (enterBody.memberlist.Length > 0)
            {
                m_PlayerInfoScp.SetPlayerInfo(enterBody.memberlist[0].icon, enterBody.memberlist[0].jetton,
                    enterBody.memberlist[0].name);
                _bIsPlayByMyself = enterBody.memberlist[0].id.Equals(LMMonoSingleton<LoginManager>.GetInstance().GetAccountBaseInfo().id);
            }
            SetPlayByMyself(_bIsPlayByMyself);
            m_UIScp.SetPeriode(tableInfo.gameUniqueId);
            m_UIScp.SetRoomId(roomInfo.roomId);
            m_UIScp.SetBetCount(_curBetCount);
            m_UIScp.BetWinChange(0L);
            m_UIScp.RefreshBetMenu();
            m_UIScp.SetBetArray(tableInfo.betArry);
            m_UIScp.SetSymbolProgress(_curGameSymbolCount, _curGameSymbolTotal);
            SetPlayerStatus((EnPlayerStatus)tableInfo.playerState, tableInfo.sceneInfo);
            m_SpinButtonScp.SetStatus(UIGame21SpinButton.EnSpinStatus.Defalut);
            m_SpinButtonScpV.SetStatus(UIGame21SpinButton.EnSpinStatus.Defalut);
            // Replays after the seat, bet and status are restored, so the replayed message runs
            // against a complete table. RefreshProgress runs last so the board shows any progress
            // the replay changed.
            RevertLastGame(tableInfo.lastSubMessage);
            RefreshProgress(_curGameLevel, _curGameSymbolCount, _curGameSymbolTotal);

            var tipsObj = UIManager.ShowUI(UIManager.GetTipsPageType(), false);
            if (tipsObj != null)
            {
                var tipsPage = tipsObj.GetComponent<UITipsPage>();
                if (tipsPage != null)
                {
                    // The opening tip formats the room multiplier into the localized text and
                    // stays for two seconds.
                    var tips = string.Format(LMMonoSingleton<LocManager>.GetInstance()
                        .GetText(LocKey.KEY_EVROLIA_OPEN_ROOM_TIPS), 1, PortMoney);
                    tipsPage.OpenTipsPage(tips, 2f);
                }
            }
        }

        /// <summary>
        ///     断线重连
        /// </summary>
        private void OnReconnect(int eventId, object data)
        {
            // On a reconnect whose server sequence is non-zero and equal to LogicSeq, nothing was
            // missed and the table is kept. Every other case, including a plain enter, rebuilds
            // the table with InitRoom.
            var enterBody = LMMonoSingleton<LobbyManager>.GetInstance().mEnterRes;
            if (enterBody == null)
                return;

            if (enterBody.isReconnect)
            {
                var roomInfo = enterBody.roomInfo;
                var tableInfo = JsonUtility.FromJson<TableInfo>(roomInfo.fixRoomPrivate);
                if (tableInfo.logicSeq != 0 && tableInfo.logicSeq == LogicSeq)
                    return;
            }
            InitRoom();
        }

        /// <summary>
        ///     收到游戏消息
        /// </summary>
        private void OnGameMessage(int eventId, object data)
        {
            // Only MessageDetail payloads are handled. A message that triggers a replay request is
            // dropped rather than executed.
            if (data.GetType() != typeof(MessageDetail))
                return;

            var detail = (MessageDetail)data;
            if (IsNeedRevertGame(detail))
                return;
            ExecuteMessage(detail);
        }

        /// <summary>
        ///     检查消息序列号是否需要重放游戏
        /// </summary>
        private bool IsNeedRevertGame(MessageDetail detail)
        {
            // Only the four sub-commands that carry a logicSeq are checked. Leave messages and
            // anything else always pass through.
            var needRevert = false;
            switch ((EnMessageSubId)detail.SubCmd)
            {
                case EnMessageSubId.SUBS_GAME_START:
                    needRevert = ProcessNeedRevertGame(detail.startMsg.logicSeq);
                    break;
                case EnMessageSubId.SUBS_GAME_SMALLGAME_START:
                    needRevert = ProcessNeedRevertGame(detail.smallGameMsg.logicSeq);
                    break;
                case EnMessageSubId.SUBS_BROAD_CHANGE_BET:
                    needRevert = ProcessNeedRevertGame(detail.changeBet.logicSeq);
                    break;
                case EnMessageSubId.SUBS_REFRESH_BALANCE:
                    needRevert = ProcessNeedRevertGame(detail.refreshBalance.logicSeq);
                    break;
            }
            return needRevert;
        }

        private bool ProcessNeedRevertGame(int logicSeq)
        {
            // Accepts a server sequence equal to LogicSeq or one or two ahead of it, and adopts
            // it; local 5 accepts 5, 6 or 7. Anything else sets LogicSeq to -1 and asks the server
            // to replay, and the message is dropped. It also passes a time two seconds ahead to
            // UpdateSendTimeTogetHeartbeat. While LogicSeq is -1, sequences -1, 0 and 1 are
            // accepted.
            Debug.LogError("ISEQ:" + logicSeq + ":" + LogicSeq);
            if (LogicSeq != logicSeq && LogicSeq != logicSeq - 1 && LogicSeq != logicSeq - 2)
            {
                Debug.LogError("ProcessNeedRevertGame:" + logicSeq + ":" + LogicSeq);
                LogicSeq = -1;
                NetManager.UpdateSendTimeTogetHeartbeat(Time.realtimeSinceStartup + 2f);
                NetManager.RequestRevertGame();
                return true;
            }
            LogicSeq = logicSeq;
            return false;
        }

        private void AddLogicSeq()
        {
            LogicSeq = LogicSeq + 1;
        }

        /// <summary>
        ///     执行游戏消息
        /// </summary>
        private void ExecuteMessage(MessageDetail detail)
        {
            // Shared by live messages and RevertLastGame. Sub-commands without a case are ignored.
            switch ((EnMessageSubId)detail.SubCmd)
            {
                case EnMessageSubId.SUBS_GAME_START:
                    PlayerStartGame(detail.startMsg);
                    break;

                case EnMessageSubId.SUBS_GAME_SMALLGAME_START:
                    RecSmallGameStart(detail.smallGameMsg);
                    break;

                case EnMessageSubId.SUBS_LEAVE:
                    RecSubsResultLeaveMsg(detail.leaveMsg);
                    break;

                case EnMessageSubId.SUBS_BROAD_CHANGE_BET:
                    RecChangeBetMessage(detail.changeBet);
                    break;
                case EnMessageSubId.SUBS_REFRESH_BALANCE:
                    RecBalanceChangeMessage(detail.refreshBalance);
                    break;
            }
        }

        /// <summary>
        ///     开始游戏
        /// </summary>
        private void PlayerStartGame(SC_SUBS_GAME_START startMsg)
        {
            // Handles a spin result. New stage data goes into the _will* fields and _curGameLevel
            // becomes lastStage, so the board is drawn at the level the spin was played on; the
            // new stage is adopted only after the drop ends. _curGameLevel must be set before
            // GetShowData and FixDelSymbolPos, which both branch on it.
            Debug.Log("Game start -----------------");
            _bHaveSmallGame = startMsg.bHaveSmallGame;
            _curTotalWin = startMsg.iTotalWinScore;
            _curBetCount = startMsg.iBet;
            _curGameSymbol = startMsg.curStageSymbol;
            _willGameSymbol = startMsg.curStageSymbol;
            _willGameSymbolCount = startMsg.curStageSymbolCnt;
            _willGameSymbolTotal = startMsg.curStageSymbolTotal;
            _willGameLevel = startMsg.curStage;
            _curGameLevel = startMsg.lastStage;
            _freeGameOverride = startMsg.freeGameOverride;
            ClearGameView();
            m_UIScp.BetWinChange(0L);
            ChangeGameStatus(EnGameStatus.enGameState_In_CommonGame);
            m_UIScp.SetSymbolProgress(_curGameSymbolCount, _curGameSymbolTotal);
            m_UIScp.SetBetCount(startMsg.iBet);
            m_UIScp.SetPeriode(startMsg.periode);
            m_UIScp.SetFreeGameOverride(startMsg.freeGameOverride);
            m_PlayerInfoScp.SetPlayerMoney(startMsg.curJetton);
            m_PlayerInfoScp.PlayerTotalBet(_curBetCount * PortMoney);
            m_MidSpriteScp.SetShowData(GetShowData(startMsg.allSymbol));
            FixDelSymbolPos(startMsg.delInfo);
            // A common spin starts its win roll from zero. _curTotalWin already holds the new
            // total, which OnDropOver rolls to when the drop finishes.
            m_MidSpriteScp.StartDrop(startMsg.delInfo, startMsg.iTotalWinScore, _curGameSymbol, 0L, _curBetCount);
        }

        /// <summary>
        ///     小游戏开始
        /// </summary>
        private void RecSmallGameStart(SC_SUBS_GAME_SMALLGAME_START smallGameMsg)
        {
            // _freeGameTimes counts the spins left: a total of 10 with 3 used leaves 7. OnDropOver
            // ends the free game when this reaches 0 and no free game was added.
            _freeGameTimes = smallGameMsg.curTotalFreeTimes - smallGameMsg.curUseFreeTimes;
            _bHaveSmallGame = smallGameMsg.bAddSmallGame;
            _curGameSymbol = smallGameMsg.curStageSymbol;
            _willGameSymbol = smallGameMsg.curStageSymbol;
            _willGameSymbolCount = smallGameMsg.curStageSymbolCnt;
            _willGameSymbolTotal = smallGameMsg.curStageSymbolTotal;
            _willGameLevel = smallGameMsg.curStage;
            _freeGameOverride = smallGameMsg.freeGameOverride;
            ClearGameView();
            ChangeGameStatus(EnGameStatus.enGameState_In_SmallGame);
            m_PlayerInfoScp.SetPlayerMoney(smallGameMsg.curJetton);
            m_UIScp.SetBetCount(_curBetCount);
            m_UIScp.SetSymbolProgress(_curGameSymbolCount, _curGameSymbolTotal);
            m_UIScp.SetFreeGameTimes(smallGameMsg.curUseFreeTimes, smallGameMsg.curTotalFreeTimes);
            m_UIScp.SetFreeGameOverride(smallGameMsg.freeGameOverride);
            m_MidSpriteScp.SetShowData(GetShowData(smallGameMsg.allSymbol));
            FixDelSymbolPos(smallGameMsg.delInfo);
            // StartDrop receives the total from before this spin. Only afterwards is _curTotalWin
            // replaced by the server's new total, which OnDropOver then rolls to.
            m_MidSpriteScp.StartDrop(smallGameMsg.delInfo, smallGameMsg.iTotalWinScore, _curGameSymbol, _curTotalWin,
                _curBetCount);
            _curTotalWin = smallGameMsg.iTotalWinScore;
        }

        /// <summary>
        ///     玩家离开
        /// </summary>
        private void RecSubsResultLeaveMsg(SC_SUBS_LEAVE leaveMsg)
        {
            // When the player who left is not this account, the seat is reset to Init, the panels
            // are cleared and this client takes control of the table.
            if (leaveMsg.levelPlayerId.CompareTo(LMMonoSingleton<LoginManager>.GetInstance().GetAccountBaseInfo().id) != 0)
            {
                SetPlayerStatus(EnPlayerStatus.enPlayerState_Init, string.Empty);
                m_UIScp.BetWinChange(0L);
                m_UIScp.SetBetCount(_curBetCount);
                SetPlayByMyself(true);
                return;
            }

            // Any open exit box and the loading page from ExitGame are hidden first, whatever the
            // result.
            UIManager.HideUI(UIManager.GetMessageBoxPageType());
            _exitBox = null;
            UIManager.HideUI(UIManager.UIPageType_Loading);
            if (leaveMsg.result)
            {
                // Coins are updated only when jetton is above the threshold compared here;
                // otherwise the stored coins are left untouched.
                if (leaveMsg.jetton > -999999999L)
                    LMMonoSingleton<LoginManager>.GetInstance().SetAllCoin(leaveMsg.jetton);
                _sKickReason = leaveMsg.reason;
                // A non-owner leaves at once. During a running common-game drop, leaving is
                // deferred to OnDropOver. Otherwise bMustOut leaves at once and anything else is
                // deferred.
                if (!_bIsPlayByMyself)
                    BackToHome();
                else if (m_MidSpriteScp.DropStatus != UIGame21MidSprite.EnDropStatus.Default &&
                         _curGameStatus == EnGameStatus.enGameState_In_CommonGame)
                    _bKickedToLeaveAfterDrop = true;
                else if (leaveMsg.bMustOut)
                    BackToHome();
                else
                    _bKickedToLeaveAfterDrop = true;
            }
            else
            {
                GameManager.ShowMessageTipsWithErrorCode(leaveMsg.reason, GameManager.enTipsType.enType_Tip, string.Empty);
            }
        }

        /// <summary>
        ///     筹码改变
        /// </summary>
        private void RecChangeBetMessage(SC_SUBS_BROAD_CHANGE_BET changeBet)
        {
            // The only place _curBetCount follows a bet change made through ReqBetChange.
            LMMonoSingleton<SoundManager>.GetInstance()
                .PlayEffect(LMMonoSingleton<LocManager>.GetInstance()
                    .GetSoundName(SoundConfigure.BIRDSPARTY_BET));
            _curBetCount = changeBet.bet;
            m_UIScp.SetBetCount(_curBetCount);
            m_UIScp.RefreshBetMenu();
        }

        /// <summary>
        ///     余额刷新
        /// </summary>
        private void RecBalanceChangeMessage(SC_SUBS_REFRESH_BALANCE refreshBalance)
        {
            // The balance is applied without the animated refresh that OnDropOver uses.
            m_PlayerInfoScp.SetPlayerMoney(refreshBalance.allPacketJetton);
            m_PlayerInfoScp.RefreshPlayerMoney(false);
        }

        /// <summary>
        ///     小游戏场景信息
        /// </summary>
        private void RecFreeGameScene(string sceneInfo)
        {
            // Restores the free-game win total and spin counter when entering a table already in a
            // free game.
            var freeGameScene = JsonUtility.FromJson<FreeGame_Scene>(sceneInfo);
            m_UIScp.BetWinChange(freeGameScene.totalWin);
            m_UIScp.SetFreeGameTimes(freeGameScene.curFreeTimes, freeGameScene.TotalFreeTimes);
        }

        /// <summary>
        ///     设置玩家状态
        /// </summary>
        private void SetPlayerStatus(EnPlayerStatus status, string sceneInfo)
        {
            // Maps the player state to a game status. Init and None also clear the player panel.
            // OffLine clears it without changing game status. A free-game show state restores the
            // win and counter from sceneInfo.
            _curPlayerStatus = status;
            switch (status)
            {
                case EnPlayerStatus.enPlayerState_None:
                case EnPlayerStatus.enPlayerState_Init:
                    m_PlayerInfoScp.ClearPlayerInfo();
                    ChangeGameStatus(EnGameStatus.enGameState_In_CommonGame);
                    break;
                case EnPlayerStatus.enPlayerState_Sit:
                    ChangeGameStatus(EnGameStatus.enGameState_In_CommonGame);
                    break;
                case EnPlayerStatus.enPlayerState_Playing_CommonGame_Show:
                    ChangeGameStatus(EnGameStatus.enGameState_In_CommonGame);
                    break;
                case EnPlayerStatus.enPlayerState_Playing_Small_Game_Show:
                    ChangeGameStatus(EnGameStatus.enGameState_In_SmallGame);
                    RecFreeGameScene(sceneInfo);
                    break;
                case EnPlayerStatus.enPlayerState_OffLine:
                    m_PlayerInfoScp.ClearPlayerInfo();
                    break;
            }
        }

        /// <summary>
        ///     改变游戏状态
        /// </summary>
        private void ChangeGameStatus(EnGameStatus status)
        {
            // The buttons are hidden during the free game, which is driven by the Update timer.
            // Otherwise they are shown only if this client controls the seat. The music follows:
            // the free-game track, or a track picked by casting the current level to a
            // SoundConfigure value. Callers such as LevelChangeCor pass the current status just to
            // refresh the UI and music for a new level.
            _curGameStatus = status;
            m_UIScp.SetGameStatus(status, _curGameLevel);
            if (status == EnGameStatus.enGameState_In_SmallGame)
            {
                m_SpinButtonScp.gameObject.SetActive(false);
                m_SpinButtonScpV.gameObject.SetActive(false);
                LMMonoSingleton<SoundManager>.GetInstance()
                    .PlayMusic(LMMonoSingleton<LocManager>.GetInstance()
                        .GetSoundName(SoundConfigure.BIRDSPARTY_BG_FREE), true);
            }
            else
            {
                m_SpinButtonScp.gameObject.SetActive(_bIsPlayByMyself);
                m_SpinButtonScpV.gameObject.SetActive(_bIsPlayByMyself);
                LMMonoSingleton<SoundManager>.GetInstance()
                    .PlayMusic(LMMonoSingleton<LocManager>.GetInstance()
                        .GetSoundName((SoundConfigure)_curGameLevel), true);
            }
        }

        /// <summary>
        ///     是否可以改变筹码
        /// </summary>
        private bool ProcessBetClickEvent()
        {
            // Bet changes are refused during a drop, while a free game is pending, for a non-owner
            // and before the bet array is known.
            if (m_MidSpriteScp.DropStatus != UIGame21MidSprite.EnDropStatus.Default)
                return false;
            if (_bHaveSmallGame)
                return false;
            if (!_bIsPlayByMyself)
                return false;
            if (_iBetArray == null)
                return false;
            return true;
        }

        /// <summary>
        ///     请求开始游戏
        /// </summary>
        private bool ReqStartGame()
        {
            if (!_bIsPlayByMyself)
                return false;

            // Sends the current bet with LineCount 0 and bIsAuto false, advances LogicSeq and
            // cancels any pending timer. The next timer is set again by RefreshButtonStatus after
            // the drop ends.
            var msgData = new CS_SUBS_GAME_START { LineCount = 0, iBet = _curBetCount, bIsAuto = false };
            var subCmd = (int)EnMessageSubId.SUBS_GAME_START;
            var sMsgData = JsonUtility.ToJson(msgData);
            UIManager.SendGameMessage(MessageCmd.CMD_GAME_MESSAGE, GameId, subCmd, sMsgData);
            AddLogicSeq();
            _fAutoNextTime = -1f;
            return true;
        }

        /// <summary>
        ///     请求开始小游戏
        /// </summary>
        private void ReqSmallGameStart()
        {
            if (!_bIsPlayByMyself)
                return;

            // A free-spin request reuses an empty CS_SUBS_GAME_START body; only the sub-command
            // differs from a normal spin.
            var msgData = new CS_SUBS_GAME_START();
            var subCmd = (int)EnMessageSubId.SUBS_GAME_SMALLGAME_START;
            var sMsgData = JsonUtility.ToJson(msgData);
            UIManager.SendGameMessage(MessageCmd.CMD_GAME_MESSAGE, GameId, subCmd, sMsgData);
            AddLogicSeq();
        }

        /// <summary>
        ///     掉落状态改变
        /// </summary>
        private void OnDropStatusChange(UIGame21MidSprite.EnDropStatus status)
        {
            // Both buttons mirror the board's drop phase. Drop and Explosion share one button
            // state, and unknown phases fall back to Default.
            switch (status)
            {
                case UIGame21MidSprite.EnDropStatus.Default:
                    m_SpinButtonScp.SetStatus(UIGame21SpinButton.EnSpinStatus.Defalut);
                    m_SpinButtonScpV.SetStatus(UIGame21SpinButton.EnSpinStatus.Defalut);
                    break;
                case UIGame21MidSprite.EnDropStatus.Drop:
                case UIGame21MidSprite.EnDropStatus.Explosion:
                    m_SpinButtonScp.SetStatus(UIGame21SpinButton.EnSpinStatus.StopScroll);
                    m_SpinButtonScpV.SetStatus(UIGame21SpinButton.EnSpinStatus.StopScroll);
                    break;
                case UIGame21MidSprite.EnDropStatus.Settlement:
                    m_SpinButtonScp.SetStatus(UIGame21SpinButton.EnSpinStatus.StopSettlement);
                    m_SpinButtonScpV.SetStatus(UIGame21SpinButton.EnSpinStatus.StopSettlement);
                    break;
                default:
                    m_SpinButtonScp.SetStatus(UIGame21SpinButton.EnSpinStatus.Defalut);
                    m_SpinButtonScpV.SetStatus(UIGame21SpinButton.EnSpinStatus.Defalut);
                    break;
            }
        }

        /// <summary>
        ///     符号消除
        /// </summary>
        private void OnSpriteExplosion(long winScore, int delCount, int symbolCount)
        {
            // Always rolls the win panel. Progress moves only for removals of more than five
            // symbols, and only when the pending stage differs from the current one.
            m_UIScp.BetWinRoll(winScore);
            if (delCount <= 5)
                return;
            if (_curGameLevel == _willGameLevel && _curGameSymbolCount == _willGameSymbolCount)
                return;

            if (_curGameLevel < Game21Const.MaxLevel)
            {
                // Lights cells downward from (MaxLevel - level) * total - count - 1, one per
                // collected symbol, and stops at index 0. With level MaxLevel - 1, total 10 and
                // count 3, cells 6, 5 and 4 light for three symbols.
                for (int index = (Game21Const.MaxLevel - _curGameLevel) * _curGameSymbolTotal - _curGameSymbolCount - 1, i = 0;
                     i < symbolCount && index >= 0;
                     index--, i++)
                    m_MidSpriteScp.LightProgress(index,
                        _curGameStatus == EnGameStatus.enGameState_In_SmallGame
                            ? Game21Const.MaxLevel + 1
                            : _curGameLevel);
            }
            // The count may exceed _curGameSymbolTotal here. CalcuLevel later folds the excess
            // into the level.
            _curGameSymbolCount += symbolCount;
            m_UIScp.SetSymbolProgress(_curGameSymbolCount, _curGameSymbolTotal);
        }

        /// <summary>
        ///     掉落结束
        /// </summary>
        private void OnDropOver()
        {
            // Decides what follows a finished drop. In the common game it refreshes the money,
            // then in this order leaves if a kick was deferred, enters a won free game, runs a
            // level change if the stage moved, or adopts the pending stage and schedules the next
            // action. In the free game it ends the game when no spins remain and none were added;
            // otherwise it adopts the pending stage and schedules the next free spin.
            ClearGameView();
            RefreshProgress(_curGameLevel, _curGameSymbolCount, _curGameSymbolTotal);
            m_UIScp.BetWinRoll(_curTotalWin);
            if (_curGameStatus == EnGameStatus.enGameState_Init ||
                _curGameStatus == EnGameStatus.enGameState_In_CommonGame)
            {
                m_PlayerInfoScp.RefreshPlayerMoney(true);
                if (_curTotalWin > 0L)
                    LMMonoSingleton<SoundManager>.GetInstance()
                        .PlayEffect(LMMonoSingleton<LocManager>.GetInstance()
                            .GetSoundName(SoundConfigure.BIRDSPARTY_BET_ADD));
                if (_bKickedToLeaveAfterDrop)
                {
                    BackToHome();
                    return;
                }

                if (_bHaveSmallGame)
                {
                    StartFreeGame();
                }
                else if (_willGameLevel != _curGameLevel)
                {
                    StartLevelChange();
                }
                else
                {
                    UpdateCurGameInfo();
                    RefreshProgress(_curGameLevel, _curGameSymbolCount, _curGameSymbolTotal);
                    RefreshButtonStatus(false);
                }
            }
            else if (_curGameStatus == EnGameStatus.enGameState_In_SmallGame)
            {
                if (_freeGameTimes == 0 && !_bHaveSmallGame)
                {
                    StartFreeGameOver();
                }
                else
                {
                    UpdateCurGameInfo();
                    RefreshProgress(_curGameLevel, _curGameSymbolCount, _curGameSymbolTotal);
                    RefreshButtonStatus(false);
                }
            }
        }

        /// <summary>
        ///     将要开始的游戏信息设为当前
        /// </summary>
        private void UpdateCurGameInfo()
        {
            // Copies the pending stage into the current fields and then normalises it. Called only
            // after the animations for the old stage are done.
            _curGameLevel = _willGameLevel;
            _curGameSymbol = _willGameSymbol;
            _curGameSymbolCount = _willGameSymbolCount;
            _curGameSymbolTotal = _willGameSymbolTotal;
            CalcuLevel(ref _curGameLevel, ref _curGameSymbolCount, _curGameSymbolTotal);
        }

        /// <summary>
        ///     计算关卡等级
        /// </summary>
        private void CalcuLevel(ref int level, ref int symbolCount, int symbolTotal)
        {
            // Clamps level to 1..MaxLevel. Outside the free game, a count above the total advances
            // the level by count / total and keeps the remainder. Level 2, count 25, total 10
            // becomes level 4, count 5, if 4 is within MaxLevel. A count equal to the total does
            // not advance.
            level = Mathf.Clamp(level, 1, Game21Const.MaxLevel);
            if (_curGameStatus != EnGameStatus.enGameState_In_SmallGame && symbolCount > symbolTotal)
            {
                level = level + symbolCount / symbolTotal;
                // Past MaxLevel the level wraps as level % 4 + 1, so 5 becomes 2.
                level = level > Game21Const.MaxLevel ? level % 4 + 1 : level;
                symbolCount = symbolCount % symbolTotal;
            }
        }

        /// <summary>
        ///     刷新关卡进度
        /// </summary>
        private void RefreshProgress(int level, int symbolCount, int symbolTotal)
        {
            // Converts collected symbols into the board's progress index (MaxLevel - level - 1) *
            // total + (total - count). With level MaxLevel - 1, total 10 and count 3 the index is
            // 7. During the free game the level passed to the board is MaxLevel + 1.
            symbolCount = symbolTotal - symbolCount;
            var index = (Game21Const.MaxLevel - level - 1) * symbolTotal + symbolCount;
            if (_curGameStatus == EnGameStatus.enGameState_In_SmallGame)
                level = Game21Const.MaxLevel + 1;
            m_MidSpriteScp.SetProgress(index, level);
        }

        /// <summary>
        ///     清理界面和协程
        /// </summary>
        private void ClearGameView()
        {
            // Resets both views and stops both tracked coroutines, then nulls their handles so the
            // Start* helpers see nothing running.
            m_MidSpriteScp.ResetView();
            m_UIScp.ResetView();
            if (_freeGameCor != null)
            {
                StopCoroutine(_freeGameCor);
                _freeGameCor = null;
            }
            if (_levelChangeCor != null)
            {
                StopCoroutine(_levelChangeCor);
                _levelChangeCor = null;
            }
        }

        /// <summary>
        ///     最高关卡时 修正消除符号的列
        /// </summary>
        private void FixDelSymbolPos(DelSymbolList[] delInfo)
        {
            // At the top level the display columns are rotated left by one in GetShowData, so
            // removal positions shift the same way: column 0 wraps to 5 and every other column
            // drops by one.
            if (_curGameLevel == Game21Const.MaxLevel && delInfo != null)
            {
                foreach (var delSymbol in delInfo)
                {
                    foreach (var symbol in delSymbol.allPoint)
                    {
                        symbol.posx -= 1;
                        if (symbol.posx < 0)
                            symbol.posx = 5;
                    }
                }
            }
        }

        /// <summary>
        ///     将符号列表转为显示数据
        /// </summary>
        private int[][] GetShowData(SymbolInfo[] allSymbol)
        {
            // Turns the flat symbol list into one array per column, indexed by posy, with the
            // column count taken from the current level. Each column's length is its highest posy
            // plus one.
            var columnCount = Game21Const.GetColumnCount(_curGameLevel);
            var showData = new int[columnCount][];
            if (allSymbol != null)
            {
                // Sorting by posx and then posy keeps each column contiguous, with its largest
                // posy last, which the length calculation relies on.
                Array.Sort(allSymbol, CompareSymbol);
                SymbolInfo symbol = null;
                var column = new List<SymbolInfo> { allSymbol[0] };
                var curPosX = allSymbol[0].posx;
                for (int last = allSymbol.Length - 1, i = 1; i <= last; i++)
                {
                    symbol = allSymbol[i];
                    // The last element gets special handling. If it belongs to the current column
                    // it is added and the column is flushed inside the loop; if it starts a new
                    // column, that column is written after the loop.
                    if (symbol.posx == curPosX && i < last)
                    {
                        column.Add(symbol);
                    }
                    else
                    {
                        if (i == last && symbol.posx == curPosX)
                            column.Add(symbol);
                        showData[curPosX] = new int[column[column.Count - 1].posy + 1];
                        column.ForEach(s => showData[s.posx][s.posy] = s.symbol);
                        column.Clear();
                        column.Add(symbol);
                        curPosX = symbol.posx;
                    }
                }
                // With posx values 0, 0, 1, 2, the loop writes columns 0 and 1 and leaves 2
                // holding one symbol. This step allocates column 2 and writes it. A single-symbol
                // list never enters the loop and is handled here.
                if (showData[curPosX] == null)
                    showData[curPosX] = new int[column[column.Count - 1].posy + 1];
                column.ForEach(s => showData[s.posx][s.posy] = s.symbol);
                column.Clear();
            }

            // At the top level the columns rotate left by one: [A, B, C, D, E, F] becomes [B, C,
            // D, E, F, A]. This matches the shift applied in FixDelSymbolPos.
            if (_curGameLevel == Game21Const.MaxLevel)
            {
                var first = showData[0].Clone() as int[];
                var to = 0;
                var from = 1;
                while (from < columnCount)
                    showData[to++] = showData[from++];
                showData[columnCount - 1] = first;
            }
            return showData;
        }

        /// <summary>
        /// Orders by column, then by row, both ascending. Equal positions compare as 0.
        /// </summary>
        private static int CompareSymbol(SymbolInfo a, SymbolInfo b)
        {
            if (a.posx < b.posx)
                return -1;
            if (a.posx > b.posx)
                return 1;
            if (a.posy < b.posy)
                return -1;
            if (a.posy > b.posy)
                return 1;
            return 0;
        }

        /// <summary>
        /// Stopping the previous coroutine first keeps at most one free-game coroutine referenced
        /// by _freeGameCor.
        /// </summary>
        private void StartFreeGame()
        {
            if (_freeGameCor != null)
                StopCoroutine(_freeGameCor);
            _freeGameCor = StartCoroutine(FreeGameStartCor());
        }

        /// <summary>
        /// Uses the same handle as StartFreeGame, so starting the settlement replaces any free-game
        /// entry coroutine still running.
        /// </summary>
        private void StartFreeGameOver()
        {
            if (_freeGameCor != null)
                StopCoroutine(_freeGameCor);
            _freeGameCor = StartCoroutine(FreeGameOverCor());
        }

        /// <summary>
        /// Keeps at most one level-change coroutine referenced by _levelChangeCor.
        /// </summary>
        private void StartLevelChange()
        {
            if (_levelChangeCor != null)
                StopCoroutine(_levelChangeCor);
            _levelChangeCor = StartCoroutine(LevelChangeCor());
        }

        /// <summary>
        ///     大关卡切换
        /// </summary>
        private IEnumerator LevelChangeCor()
        {
            // Locks both buttons for the whole level change. RefreshButtonStatus at the end
            // unlocks them or schedules the next automatic spin.
            m_SpinButtonScp.SetStatus(UIGame21SpinButton.EnSpinStatus.CanNotClick);
            m_SpinButtonScpV.SetStatus(UIGame21SpinButton.EnSpinStatus.CanNotClick);
            yield return new WaitForSeconds(Game21Const.WaitTime);

            LMMonoSingleton<SoundManager>.GetInstance()
                .PlayEffect(LMMonoSingleton<LocManager>.GetInstance()
                    .GetSoundName(SoundConfigure.BIRDSPARTY_LEVEL_CHANGE));
            // The clear animation lasts one drop interval per column of the old level: 6 columns
            // at 0.1 s gives 0.6 s.
            var clearTime = m_MidSpriteScp.GetDropInterval();
            clearTime = Game21Const.GetColumnCount(_curGameLevel) * clearTime;
            yield return m_UIScp.PlayLevelClear(_curGameLevel, clearTime);

            yield return m_UIScp.PlayLevelChange(_curGameLevel, _willGameLevel);

            // The stage is adopted only after both animations, so they run with the old level.
            UpdateCurGameInfo();
            // Passing the unchanged status re-applies the UI and music for the new _curGameLevel.
            ChangeGameStatus(_curGameStatus);
            RefreshProgress(_curGameLevel, _curGameSymbolCount, _curGameSymbolTotal);
            m_UIScp.SetSymbolProgress(_curGameSymbolCount, _curGameSymbolTotal);
            // A pending level of 1 means the level wrapped back to the first, so the board plays
            // its reset before play resumes.
            if (_willGameLevel == 1)
                yield return m_MidSpriteScp.PlayResetBoard();

            RefreshButtonStatus(false);
            // The handle is cleared before ClearGameView, so that call does not stop this
            // coroutine when it was started through StartLevelChange.
            _levelChangeCor = null;
            ClearGameView();
        }

        /// <summary>
        ///     进入小游戏
        /// </summary>
        private IEnumerator FreeGameStartCor()
        {
            // Refreshes the money and resets the win roll, then hides the spin buttons before the
            // entry animation, because the free game is driven by the Update timer.
            m_PlayerInfoScp.RefreshPlayerMoney(true);
            m_UIScp.BetWinRoll(0L);
            m_SpinButtonScp.gameObject.SetActive(false);
            m_SpinButtonScpV.gameObject.SetActive(false);
            yield return new WaitForSeconds(Game21Const.WaitTime);

            LMMonoSingleton<SoundManager>.GetInstance()
                .PlayEffect(LMMonoSingleton<LocManager>.GetInstance()
                    .GetSoundName(SoundConfigure.BIRDSPARTY_WIN_FREE));
            var flyPos = m_MidSpriteScp.GetFreeGameFlyPos();
            yield return m_UIScp.PlayFreeGameStart(_freeGameOverride, flyPos.Item1, flyPos.Item2);

            m_MidSpriteScp.HideAllSymbol();
            yield return m_UIScp.PlayLevelChange(_curGameLevel, Game21Const.MaxLevel + 1);

            // The free game is entered only after the fly and level animations. The pending stage
            // is adopted first so ChangeGameStatus and RefreshProgress draw the free-game board.
            UpdateCurGameInfo();
            ChangeGameStatus(EnGameStatus.enGameState_In_SmallGame);
            RefreshProgress(_curGameLevel, _curGameSymbolCount, _curGameSymbolTotal);
            m_UIScp.SetFreeGameTimes(0, 10);
            // The win total restarts at zero, so the free game's win builds up from its own spins.
            _curTotalWin = 0L;
            RefreshButtonStatus(false);
        }

        /// <summary>
        ///     小游戏结束
        /// </summary>
        private IEnumerator FreeGameOverCor()
        {
            // Waits, plays the settlement of the accumulated free-game win, then animates back
            // from the free-game board to _curGameLevel.
            yield return new WaitForSeconds(Game21Const.WaitTime);

            LMMonoSingleton<SoundManager>.GetInstance()
                .PlayEffect(LMMonoSingleton<LocManager>.GetInstance()
                    .GetSoundName(SoundConfigure.BIRDSPARTY_COIN_RAINING));
            yield return m_UIScp.PlayFreeGameSettlement(_curTotalWin);

            // Runs while the status is still the free game, so CalcuLevel only clamps the pending
            // level here.
            CalcuLevel(ref _willGameLevel, ref _willGameSymbolCount, _willGameSymbolTotal);
            yield return m_UIScp.PlayLevelChange(Game21Const.MaxLevel + 1, _curGameLevel);

            ChangeGameStatus(EnGameStatus.enGameState_In_CommonGame);
            RefreshProgress(_curGameLevel, _curGameSymbolCount, _curGameSymbolTotal);
            m_PlayerInfoScp.RefreshPlayerMoney(true);
            if (_curTotalWin > 0L)
                LMMonoSingleton<SoundManager>.GetInstance()
                    .PlayEffect(LMMonoSingleton<LocManager>.GetInstance()
                        .GetSoundName(SoundConfigure.BIRDSPARTY_BET_ADD));
            // Runs again after the status has returned to the common game. Now extra collected
            // symbols can roll the pending level forward before it is compared with the current
            // one.
            CalcuLevel(ref _willGameLevel, ref _willGameSymbolCount, _willGameSymbolTotal);
            if (_curGameLevel != _willGameLevel)
            {
                // Yielding the enumerator runs LevelChangeCor inside this coroutine. It is
                // therefore tracked by _freeGameCor, not _levelChangeCor.
                yield return LevelChangeCor();
                yield break;
            }

            // Without a level change the pending stage is adopted directly, and the buttons are
            // refreshed so the common game can continue.
            UpdateCurGameInfo();
            RefreshProgress(_curGameLevel, _curGameSymbolCount, _curGameSymbolTotal);
            m_UIScp.SetSymbolProgress(_willGameSymbolCount, _willGameSymbolTotal);
            RefreshButtonStatus(false);
        }

        #endregion
    }
}
