/*
 * Drives one roulette-style table screen: it turns server game messages into bet bookkeeping and
 * screen updates, and turns player input into outgoing game requests. MyStart registers
 * HandleGameMessageEvent and HandleRoomRevertEvent with GlobalEventNotify, then UpdateRoom
 * rebuilds every value from the room snapshot held in LobbyManager.mEnterRes. Each incoming
 * message first passes a logic-sequence check and is then routed by its cmd number to a Process
 * method. Those methods change three dictionaries keyed by table cell index (0 to 59 for numbers,
 * 60 to 80 for outer areas) and the chip totals, then redraw the text, chip, button, result and
 * data-page sub-views. Outgoing requests are JsonUtility strings sent through
 * UIManager.SendGameMessage, and each one carries the same cmd number as the reply that answers
 * it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System;
using DG.Tweening;
using UnityEngine.UI;
using Game12;

namespace Game7
{
    /// <summary>
    /// Awake stores the component in _instance and OnDestroy clears it, so Instance returns null
    /// before Awake and after destruction.
    /// </summary>
    public class UIGame7Root : MonoBehaviour
    {
        /// <summary>
        /// Sub-views assigned in the Inspector. Most are called without a null check, so each must
        /// be set; only m_FloatingBox is tested before use.
        /// </summary>
        [SerializeField]
        private UIGame7TextInfo mTextInfoScp = null;
        [SerializeField]
        private UIGame7DataBase mDataBaseScp = null;
        [SerializeField]
        private UIGame7WhirlManager mWhirlMgScp = null;
        [SerializeField]
        private UIGame7TableChips mTableChipsScp = null;
        [SerializeField]
        private UIGame7TableButtons mTableButtonsScp = null;
        [SerializeField]
        private UIGame7Prompt mTableTipsScp = null;
        [SerializeField]
        private UIGame7Box mBoxInfoScp = null;
        [SerializeField]
        private UIGame7Resulet mResultScp = null;
        /// <summary>
        /// Receives the video address from both UpdateRoom and ProcessGameStart.
        /// </summary>
        [SerializeField]
        private UIGame7LiveStream m_LiveStream = null;
        /// <summary>
        /// Optional. Every use is guarded by Unity's object-to-bool test, so leaving it unassigned
        /// only turns off the limit popup shown while a chip cell is pressed.
        /// </summary>
        [SerializeField]
        private UIGame7FloatingBox m_FloatingBox = null;
        /// <summary>
        /// Detail panel from the Game12 namespace: MyStart calls Init(), SendHistoryDetail calls
        /// Init(periode, type) before its request, and ProcessHistoryDetail fills it with SetData.
        /// </summary>
        [SerializeField]
        private UIGame12DataHistroyItem mHistoryDetail = null;

        /// <summary>
        /// Sprite tips shown by ProcessConfirmBet, ShowChipsNotEnoughTips, ProcessGameStart and the
        /// dealing branch of SetGameStatus, in the order declared.
        /// </summary>
        [SerializeField]
        private Sprite mArtFontBetConfirmSpt = null;
        [SerializeField]
        private Sprite mArtFontChipsBugouSpt = null;
        [SerializeField]
        private Sprite mArtFontPlaceBetsSpt = null;
        [SerializeField]
        private Sprite mArtFontStartdealingSpt = null;

        /// <summary>
        /// When true, Start calls MyStart itself; otherwise code outside this class has to call
        /// MyStart before any server message can be handled.
        /// </summary>
        [SerializeField]
        private bool m_NeedLocalStart = false;

        // 桌面外围投注区域的索引（0~59 为数字区域）
        private const int INDEX_OUTER_START = 60;
        /// <summary>
        /// Outer bet areas sit right after the number cells and use the same index space as the
        /// three bet dictionaries and mTableChipsScp.SetOneBet. TransformBetTypeIndex maps a server
        /// bet to these values and TransformTypeFromIndexType maps them back.
        /// </summary>
        private const int INDEX_RED = 60;
        private const int INDEX_BLACK = 61;
        private const int INDEX_SMALL = 62;
        private const int INDEX_BIG = 63;
        private const int INDEX_EVEN = 64;
        private const int INDEX_ODD = 65;
        /// <summary>
        /// The three column cells are contiguous, so INDEX_TWOTOONE1 plus the offset from
        /// UIGame7Config.Get2To1Index picks one of them.
        /// </summary>
        private const int INDEX_TWOTOONE1 = 66;
        private const int INDEX_TWOTOONE2 = 67;
        private const int INDEX_TWOTOONE3 = 68;
        private const int INDEX_BIGEVEN = 69;
        private const int INDEX_BIGODD = 70;
        private const int INDEX_SMALLEVEN = 71;
        private const int INDEX_SMALLODD = 72;
        /// <summary>
        /// Contiguous head cells 73 to 77. SetHightLight picks one as INDEX_HEAD0 + ball / 10, so
        /// ball 37 gives 73 + 3 = 76.
        /// </summary>
        private const int INDEX_HEAD0 = 73;
        private const int INDEX_HEAD1 = 74;
        private const int INDEX_HEAD2 = 75;
        private const int INDEX_HEAD3 = 76;
        private const int INDEX_HEAD4 = 77;
        /// <summary>
        /// Contiguous dozen cells, reached as INDEX_FIRSTTWELVE plus the offset from
        /// GetDozenOrHeadIndex.
        /// </summary>
        private const int INDEX_FIRSTTWELVE = 78;
        private const int INDEX_SECONDTWELVE = 79;
        private const int INDEX_THIRDTWELVE = 80;

        /// <summary>
        /// Set once by UpdateRoom from the room type. It fixes the number-to-cell rule: on T50 the
        /// cell equals the ball and ball 50 sits in cell 0, while on other tables the cell is ball
        /// - 1.
        /// </summary>
        public enTableType CurTableType = enTableType.T50;
        public string CurUniqueId { get; private set; }        // 游戏期数ID
        public long CurTotalChips { get; private set; }        // 玩家总筹码
        public long CurTotalJotten { get; private set; }     // 玩家身上剩余的筹码数
        public long CurUnConfirmChips { get; private set; }    // 玩家未确定的筹码
        public long CurConfirmBetChips { get; private set; }   // 玩家已确定的筹码数
        /// <summary>
        /// Changed only by SetOneChips, which ignores values that are not positive, so it stays 0
        /// until a chip is selected.
        /// </summary>
        public long CurOneChips { get; private set; }   // 单次投注的筹码值
        private long BaseOneChip = 1000;
        public long CurWinLose { get; private set; }           // 玩家此次的游戏结果

        public long CurMaxBlind { get; private set; }          // 能投注的最大筹码
        public long CurMinBlind { get; private set; }   // 能投注的最小筹码

        /// <summary>
        /// blindShow array from the room snapshot, also handed to mTableButtonsScp.Init.
        /// </summary>
        public long[] CurAllBlind { get; private set; }        // 几种 赔率对应的投注区域
        /// <summary>
        /// Per-type limits indexed by the enOddsType byte value; every bet limit check reads these
        /// together with CurAllMaxBlind.
        /// </summary>
        public long[] CurAllMinBlind { get; private set; }     // 每种赔率 的最小限制值
        public long[] CurAllMaxBlind { get; private set; }     // 每种赔率 的最大限制值
        public long CurMinBlindForChips { get; private set; }

        public string CurGameId { get; private set; }       // 当前游戏ID
        public string CurRoomId { get; private set; }       // 当前房间的ID
        /// <summary>
        /// -1 means the last saved bet left its cell within limits. Otherwise it holds that bet's
        /// enOddsType value, and SendConfirmBet refuses to send while it is not -1.
        /// </summary>
        public int CurErrorOddsIndex { get; private set; }  // 玩家是否在不满足投注规则的 投注区域 投注了
        /// <summary>
        /// Last accepted server sequence number; set to -1 when a revert is requested and reloaded
        /// from the snapshot by UpdateRoom.
        /// </summary>
        public int LogicSeq { get; private set; }           // 当前操作的序列号

        /// <summary>
        /// Its jetton field is the balance baseline: ClearUnConfirmBet resets CurTotalJotten to it,
        /// and ProcessBet, ProcessGameRes and ProcessConfirmBet update it.
        /// </summary>
        private RouletteProto.ChairStatus CurPlayerInfo;                                                    // 玩家的信息
        public RouletteProto.historyBallLists BigballList { get; private set; }                          // 历史开奖号码

        /// <summary>
        /// Handle of the running SetHightLight coroutine. It is stopped before a new one starts and
        /// in ClearAllBetEvent, and the coroutine nulls it when it finishes.
        /// </summary>
        private Coroutine ShanshuoCor = null;                                                               // 用来闪烁的协程
        /// <summary>
        /// UpdateRoom sets the title, wheel and table layout only while this is true; MyStart sets
        /// it back to true.
        /// </summary>
        private bool IsFirst = true;                                                                        // 用来标记 是第一次进入游戏
        /// <summary>
        /// Odds types whose odds are 10 or more, filled in UpdateRoom. A winning bet of one of
        /// these types plays the lucky-win sound in place of the normal win sound.
        /// </summary>
        private List<enOddsType> CurTenWinType = new List<enOddsType>();                                              // 赔率 > 10 投注区域
        /// <summary>
        /// All three dictionaries map a table cell index to a chip amount. The first two hold only
        /// the local player's bets; the third holds the confirmed bets of everyone at the table.
        /// </summary>
        private Dictionary<int, long> mUnConfirmNumberDic = new Dictionary<int, long>();                    // 玩家当前未确定的投注区域的 筹码数
        private Dictionary<int, long> mConfirmBeNumberDic = new Dictionary<int, long>();                    // 玩家当前已确定的投注区域的 筹码数
        private Dictionary<int, long> mTotalCofmNumberDIc = new Dictionary<int, long>();                    // 所有玩家已确定的投注区域的 筹码数
        /// <summary>
        /// Cells lit by SetHightLight for the current result; emptied by ClearAllBetEvent.
        /// </summary>
        private List<int> mWinGameBetDIc = new List<int>();                                                 // 玩家获胜的游戏区域
        private int TotalCount = 80000;
        private int CurCount = 80000;
        private int tempBall = 1;

        /// <summary>
        /// Sends an empty clear request as cmd 4; the incoming cmd 4 reply is handled by
        /// ProcessClearBet.
        /// </summary>
        public void SendClearBet()
        {
            RouletteProto.SC_SUBS_SEND_BET_CLEAR data = new RouletteProto.SC_SUBS_SEND_BET_CLEAR();
            string JsonStr = JsonUtility.ToJson(data);
            UIManager.SendGameMessage(MessageCmd.CMD_GAME_MESSAGE, CurGameId, 4, JsonStr);
        }

        /// <summary>
        /// Runs before Start, so other components can reach Instance before MyStart has run.
        /// </summary>
        private void Awake()
        {
            _instance = this;
        }

        /// <summary>
        /// Opens the Payout page when SpecialOpen allows it, and marks the button with the key
        /// HandleDataPageShow uses for Payout. Called from MyStart in landscape and from Update
        /// after turning to landscape.
        /// </summary>
        private void HandleSpecialOpen()
        {
            if (mDataBaseScp.SpecialOpen(UIGame7DataBase.enDataPageType.Payout))
            {
                mTableButtonsScp.ShowDataClickImg("赔率");
            }
        }

        /// <summary>
        /// Applies a round result for the local player. It copies the server totals, switches to
        /// the result state, shows the result panel, plays the ball sound, adds winnings to the
        /// balance, starts the winning-cell highlight, and refreshes an open history page.
        /// </summary>
        private void ProcessGameRes(RouletteProto.SC_SUBS_GAME_RESULET info)
        {
            // Results addressed to other players are dropped here.
            if (info.nowPlayer.playerid.CompareTo(LMMonoSingleton<LoginManager>.GetInstance().mAccountBaseInfo.id) != 0)
                return;

            Debug.Log("----------> process result");
            // ball == 0 代码分配出来的，运行情况还没有确定，等了一段时间，还是失败
            if (info.ball == 0)
            {
                ShowTips(LMMonoSingleton<LocManager>.GetInstance().GetText(LocKey.KEY_GAME7_RESULT_LATER), 2);
                return;
            }

            // Server values replace the client-side totals built up during the round.
            CurPlayerInfo.playerNickName = info.nowPlayer.nickName;
            CurPlayerInfo.playerid = info.nowPlayer.playerid;
            CurConfirmBetChips = info.nowPlayer.confirmBet;
            CurTotalChips = info.nowPlayer.bet;
            CurTotalJotten = info.nowPlayer.totalJetton;
            CurWinLose = info.nowPlayer.winLose;
            BigballList = info.bigBallList;

            // The result state leaves the result panel alone, so it must be set before the panel
            // is filled and shown below.
            SetGameStatus(enGameStatus.enGameState_result, 0, 0, false);
            mResultScp.SetResult(info.nowPlayer.winLose >= 0, info.ball, info.nowPlayer.winLose, info.nowPlayer.confirmBet != 0);
            // The panel is told to show win details only when the player confirmed a bet and
            // winBet has at least one entry.
            mResultScp.Show(info.nowPlayer.confirmBet != 0 && info.winBet != null && info.winBet.Length > 0);
            mDataBaseScp.SetData(UIGame7DataBase.enDataPageType.Statistic, null);
            // Relies on ball sounds being consecutive enum values from ROULETTE_BALL1: ball 7
            // plays ROULETTE_BALL1 + 6.
            int index = (int)Gm_Res.Audio.ROULETTE_BALL1 + ((info.ball == 0 ? 50 : info.ball) - 1);
            LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName((Gm_Res.Audio)index));

            if (info.nowPlayer.confirmBet != 0)
            {
                // Winnings are added on top of the server's totalJetton: 5000 with wins of 300 and
                // 200 gives 5500. The sum then becomes the CurPlayerInfo.jetton baseline.
                if (info.winBet != null)
                {
                    for (int i = 0; i < info.winBet.Length; ++i)
                        CurTotalJotten += info.winBet[i].winJetton;
                }

                CurPlayerInfo.jetton = CurTotalJotten;
                mTextInfoScp.SetPlayerInfoText(CurPlayerInfo.playerNickName, CurTotalJotten, true, 1.0f);
                mTextInfoScp.SetWinLose(CurWinLose);

                // The first winning bet whose type is in CurTenWinType plays the lucky sound and
                // ends the search. Otherwise the normal win sound plays, and with no winning bets
                // neither sound plays.
                if (info.winBet != null && info.winBet.Length != 0)
                {
                    bool isHave = false;
                    for (int i = 0; i < info.winBet.Length; ++i)
                    {
                        if (CurTenWinType.Contains((enOddsType)info.winBet[i].betType))
                        {
                            LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(Gm_Res.Audio.ROULETTE_LUCKYWIN));
                            isHave = true;

                            break;
                        }
                    }


                    if (!isHave)
                        LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(Gm_Res.Audio.ROULETTE_BETWIN));
                }
            }
            else
            {
                mTextInfoScp.SetPlayerInfoText(CurPlayerInfo.playerNickName, CurTotalJotten, false);
            }

            // Stops any earlier highlight so two coroutines never write to mWinGameBetDIc at once.
            if (ShanshuoCor != null)
            {
                StopCoroutine(ShanshuoCor);
                ShanshuoCor = null;
            }

            ShanshuoCor = StartCoroutine(SetHightLight(info.ball));

            // 历史记录页面打开中 重新请求历史数据
            if (mDataBaseScp.CurIsHistoryPageOpen())
            {
                SendDataRequest("历史", false);
            }
        }

        /// <summary>
        /// Same sequence window as ProcessNeedRevertGame, but a gap counts only when the confirm
        /// belongs to the local player. Another player's confirm simply adopts seq as LogicSeq.
        /// With LogicSeq 10, seq 10, 11 or 12 is accepted, while 13 or 9 triggers a revert.
        /// </summary>
        private bool ProcessNeedRevertGameForConfirm(int seq, string confirmplid)
        {
            Debug.LogError("ISEQ:" + seq + ":" + this.LogicSeq);

            if (LMMonoSingleton<LoginManager>.GetInstance().mAccountBaseInfo.id.CompareTo(confirmplid) == 0
                &&this.LogicSeq!=seq&& this.LogicSeq != seq-1 && this.LogicSeq != seq - 2)
            {
                Debug.LogError("ProcessNeedRevertGame:" + seq + ":" + this.LogicSeq);
                // Marks the local state as stale, moves the heartbeat send time two seconds ahead,
                // and asks the server to revert the game. The caller then drops the message.
                LogicSeq = -1;
                NetManager.SetHeartBeatSendTime(Time.realtimeSinceStartup + 2);
                NetManager.SendRevertGame();
                return true;
            }
            else
            {
                this.LogicSeq = seq;
            }

            return false;
        }

        /// <summary>
        /// Coroutine that lights the winning number cell and then each outer area the ball wins,
        /// adding every lit index to mWinGameBetDIc with short waits between steps. A ball above
        /// the table's maximum lights nothing.
        /// </summary>
        IEnumerator SetHightLight(int ball)
        {
            if (ball > UIGame7Config.GetMaxIndex(CurTableType))
            {
                yield return null;
            }
            else
            {
                int index = 0;
                Color col;

                // On T50, ball 50 lives in cell 0, so later parity and head checks also treat it
                // as 0.
                if (CurTableType == enTableType.T50 && ball == 50)
                {
                    ball = 0;
                }

                // Matches the cell rule in TransformBetTypeIndex: T50 uses the ball itself, other
                // tables use ball - 1.
                if (CurTableType == enTableType.T50)
                {
                    mTableChipsScp.SetValueHighLight(ball);
                    yield return new WaitForSeconds(0.1f);
                }
                else
                {
                    mTableChipsScp.SetValueHighLight(ball - 1);
                    yield return new WaitForSeconds(0.1f);
                }
                mWinGameBetDIc.Add(CurTableType == enTableType.T50 ? ball : ball - 1);

                /// 红黑
                index = 0;
                // T50 has no red/black area, so this step is skipped there.
                if (CurTableType != enTableType.T50)
                {
                    col = UIGame7Config.GetNumberColor(CurTableType, ball);
                    index = col == Color.black ? INDEX_BLACK : INDEX_RED;
                    mTableChipsScp.SetValueHighLight(index);
                    mWinGameBetDIc.Add(index);
                    yield return new WaitForSeconds(0.0f);
                }

                // Balls up to the table's middle number count as small: with a middle of 18, ball
                // 18 is small and 19 is big.
                index = ball <= UIGame7Config.GetTableMidNum(CurTableType) ? INDEX_SMALL :
                    INDEX_BIG;
                mTableChipsScp.SetValueHighLight(index);
                mWinGameBetDIc.Add(index);

                yield return new WaitForSeconds(0.1f);

                // Parity uses the ball after the 50-to-0 mapping, so on T50 ball 50 counts as
                // even.
                index = ball % 2 == 0 ? INDEX_EVEN : INDEX_ODD;
                mTableChipsScp.SetValueHighLight(index);
                mWinGameBetDIc.Add(index);
                yield return new WaitForSeconds(0.0f);

                // Non-T50 tables light a 2-to-1 column; T50 lights a head cell in its place.
                if (CurTableType != enTableType.T50)
                {
                    index = INDEX_TWOTOONE1 + UIGame7Config.Get2To1Index(CurTableType, ball);
                    mTableChipsScp.SetValueHighLight(index);
                    mWinGameBetDIc.Add(index);
                    yield return new WaitForSeconds(0.0f);
                }
                else
                {
                    // The ball is already mapped, so on T50 the head is ball / 10: 37 gives HEAD0
                    // + 3 and 50 (now 0) gives HEAD0.
                    int realIndex = ball == 50 ? 0 : ball;
                    index = INDEX_HEAD0 + realIndex / 10;
                    mTableChipsScp.SetValueHighLight(index);
                    mWinGameBetDIc.Add(index);
                    yield return new WaitForSeconds(0.0f);
                }
                // Only T36 has dozen areas.
                if (CurTableType == enTableType.T36)
                {
                    index = INDEX_FIRSTTWELVE + UIGame7Config.GetDozenOrHeadIndex(CurTableType, ball);
                    mTableChipsScp.SetValueHighLight(index);
                    mWinGameBetDIc.Add(index);
                    yield return new WaitForSeconds(0.1f);
                }

                // T24 and T50 also light the combined big/small-with-parity area, split on the
                // same middle number as above.
                if (CurTableType != enTableType.T36)
                {
                    if (ball > UIGame7Config.GetTableMidNum(CurTableType))
                    {
                        index = ball % 2 == 0 ? INDEX_BIGEVEN : INDEX_BIGODD;
                        mTableChipsScp.SetValueHighLight(index);
                        mWinGameBetDIc.Add(index);
                        yield return new WaitForSeconds(0.0f);
                    }
                    else
                    {
                        index = ball % 2 == 0 ? INDEX_SMALLEVEN : INDEX_SMALLODD;
                        mTableChipsScp.SetValueHighLight(index);
                        mWinGameBetDIc.Add(index);
                        yield return new WaitForSeconds(0.0f);
                    }
                }
            }

            // Clears the handle at the end so ProcessGameRes and ClearAllBetEvent do not stop a
            // finished coroutine.
            ShanshuoCor = null;
        }

        /// <summary>
        /// While betting, the button set follows the player's state: unconfirmed chips show the mid
        /// set, only confirmed chips show the end set, and no chips show the start set. When
        /// betting is closed, the end set is shown and chip input stops.
        /// </summary>
        private void SetTableBetStatus(bool canBet)
        {
            if (canBet)
            {
                if (CurUnConfirmChips != 0)
                {
                    mTableButtonsScp.SetMidBetButtonShow();
                }
                else if (CurConfirmBetChips != 0)
                {
                    mTableButtonsScp.SetEndBetButtonShow();
                }
                else
                {
                    mTableButtonsScp.SetStartBetButtonShow();
                }
                mTableChipsScp.StartBet();
            }
            else
            {
                mTableButtonsScp.SetEndBetButtonShow();
                mTableChipsScp.StopBet();
            }
        }

        /// <summary>
        /// Sets every sub-view for one game state: table tilt, buttons, countdown, chip input,
        /// result panel and table mask. Times arrive in milliseconds and are passed on in whole
        /// seconds, so 15000 becomes 15. Any open floating box is closed first.
        /// </summary>
        private void SetGameStatus(enGameStatus status, int allTime = 0, int remainTime = 0, bool bNeedAni = true)
        {
            CloseFLoatBoxWillChipsPressUp();
            switch (status)
            {
                case enGameStatus.enGameState_noStart:
                    mTableChipsScp.TableTo3D(false, bNeedAni);
                    mTableButtonsScp.ShowButtons(false);
                    mTextInfoScp.CountForWaite(allTime / 1000, remainTime / 1000);
                    SetTableBetStatus(false);
                    mResultScp.Hide();
                    mTableChipsScp.ShowTableMask();
                    break;
                case enGameStatus.enGameState_bet:
                    mTableChipsScp.TableTo3D(false, bNeedAni);
                    mTableButtonsScp.ShowButtons(bNeedAni);
                    mTextInfoScp.CountForStart(allTime / 1000, remainTime / 1000);
                    SetTableBetStatus(true);
                    mResultScp.Hide();
                    mTableChipsScp.ShowTableMask();
                    break;
                // From here on the table is tilted to 3D and the mask is hidden.
                case enGameStatus.enGameState_waitDealing:
                    mTableChipsScp.TableTo3D(true, bNeedAni);
                    mTableButtonsScp.HideButtons(bNeedAni);
                    mTextInfoScp.StopCount();
                    SetTableBetStatus(false);
                    mResultScp.Hide();
                    mTableChipsScp.HideTableMask();
                    break;
                case enGameStatus.enGameState_dealing:
                    // Dealing always runs without animation, whatever bNeedAni says.
                    mTableChipsScp.TableTo3D(true, false);
                    mTableButtonsScp.HideButtons(false);
                    mTextInfoScp.StartDealing();
                    SetTableBetStatus(false);
                    mResultScp.Hide();
                    mTableChipsScp.HideTableMask();
                    ShowTips(mArtFontStartdealingSpt, 2f);
                    LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(Gm_Res.Audio.ROULETTE_STARTDEALING));
                    break;
                // The result state does not hide mResultScp, so ProcessGameRes can show it right
                // after.
                case enGameStatus.enGameState_result:
                    mTableChipsScp.TableTo3D(true, bNeedAni);
                    mTableButtonsScp.HideButtons(bNeedAni);
                    mTextInfoScp.HideForResult();
                    SetTableBetStatus(false);
                    mTableChipsScp.HideTableMask();
                    break;
                default:
                    Debug.LogError("Error game status.");
                    break;
            }
        }

        /// <summary>
        /// ShowDataPage reports whether the page is now showing. The button highlight is set to the
        /// Payout key or cleared to match.
        /// </summary>
        public void HandlePayoutClick()
        {
            bool ret = false;
            print("send data request about payout");
            ret = mDataBaseScp.ShowDataPage(UIGame7DataBase.enDataPageType.Payout, mWhirlMgScp.GetCurScenceStatus() == enSceneStatus.VerticalScreen);
            mTableButtonsScp.ShowDataClickImg(ret ? "赔率" : string.Empty);
        }

        public void HandleLimitClick()
        {
            bool ret = false;
            print("send data request about limit");
            ret = mDataBaseScp.ShowDataPage(UIGame7DataBase.enDataPageType.Limit, mWhirlMgScp.GetCurScenceStatus() == enSceneStatus.VerticalScreen);
            mTableButtonsScp.ShowDataClickImg(ret ? "限制" : string.Empty);
        }

        /// <summary>
        /// Only the history key sends a request (cmd 14, answered by ProcessRowHistory); the
        /// statistic key sends nothing. With bOpen false, the page is refreshed without being
        /// opened or closed.
        /// </summary>
        public void SendDataRequest(string actionData, bool bOpen = true)
        {
            if (actionData == "统计")
            {
            }
            else if (actionData == "历史")
            {
                RouletteProto.SC_SUBS_QUERY_ROW_HISTORY rowhis = new RouletteProto.SC_SUBS_QUERY_ROW_HISTORY();
                string JsonStr = JsonUtility.ToJson(rowhis);
                UIManager.SendGameMessage(MessageCmd.CMD_GAME_MESSAGE, CurGameId, 14, JsonStr);
            }

            if (bOpen)
                HandleDataPageShow(actionData);
        }

        public void ShowTips(string str, float time = 2.0f)
        {
            mTableTipsScp.Show(str, time);
        }

        /// <summary>
        /// Sprite version of the tip, shown for the given number of seconds through the same prompt
        /// view.
        /// </summary>
        public void ShowTips(Sprite spt, float time = 2.0f)
        {
            mTableTipsScp.Show(spt, time);
        }

		/// <summary>
		/// Shows the not-enough-chips sprite for two seconds and plays the no-more-bet sound.
		/// </summary>
		public void ShowChipsNotEnoughTips()
		{
			mTableTipsScp.Show(mArtFontChipsBugouSpt, 2.0f);
			LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(Gm_Res.Audio.ROULETTE_NOMOREBET));
		}

        /// <summary>
        /// Turns off best-fit and lowers the font size one step at a time until preferredWidth fits
        /// the rect width. For a 100-wide rect with 120 preferred width, the size drops until the
        /// text is 100 wide or less. The child "image_underline" is then sized to the text width
        /// and a height of 1. Any exception, such as a missing child, is only logged.
        /// </summary>
        public void AddUnderline(Text text)
        {
            try
            {
                text.resizeTextForBestFit = false;
                float maxWidth = text.rectTransform.sizeDelta.x;
                float curWidth = text.preferredWidth;
                // 文字超出宽度时 缩小字号
                while (maxWidth < curWidth)
                {
                    text.fontSize--;
                    curWidth = text.preferredWidth;
                }

                RectTransform underline = text.transform.Find("image_underline") as RectTransform;
                underline.sizeDelta = new Vector2(curWidth, 1f);
            }
            catch (Exception e)
            {
                Debug.LogError("add underline error.\n" + e.Message);
            }
        }

        /// <summary>
        /// A clear from the local player. With nothing unconfirmed it only shows a tip; otherwise
        /// it drops the unconfirmed bets and redraws the totals.
        /// </summary>
        private void ProcessClearBet(RouletteProto.SC_SUBS_SEND_BET_CLEAR info)
        {
            if (info.playerid.CompareTo(LMMonoSingleton<LoginManager>.GetInstance().mAccountBaseInfo.id) != 0)
                return;

            if (mUnConfirmNumberDic.Count == 0)
            {
                ShowTips(LMMonoSingleton<LocManager>.GetInstance().GetText(LocKey.KEY_GAME7_PROMPT_BET_CLEAR), 2f);
                return;
            }

            ClearUnConfirmBet();
            ResetPlayerInfoText();

            // ClearUnConfirmBet has just emptied the unconfirmed dictionary, so the button choice
            // depends only on whether confirmed bets remain.
            if (mUnConfirmNumberDic.Count == 0 && mConfirmBeNumberDic.Count == 0)
            {
                mTableButtonsScp.SetStartBetButtonShow();
            }
            else
            {
                mTableButtonsScp.SetEndBetButtonShow();
            }

        }

        /// <summary>
        /// A repeat-bet reply. A server error text is shown as is, and an empty list shows a tip. A
        /// list replaces all unconfirmed bets with the server's copy. The total-bet text is
        /// refreshed in every case.
        /// </summary>
        private void ProcessSameBet(RouletteProto.SC_SUBS_SEND_SAME_GAME spdata)
        {
            if (spdata.playerid.CompareTo(LMMonoSingleton<LoginManager>.GetInstance().mAccountBaseInfo.id) != 0)
                return;

            if (!string.IsNullOrEmpty(spdata.errorMsg))
            {
                mTableTipsScp.Show(spdata.errorMsg, 2);
            }
            else if (spdata.newBetLists == null || spdata.newBetLists.Length == 0)
            {
                ShowTips(LMMonoSingleton<LocManager>.GetInstance().GetText(LocKey.KEY_GAME7_PROMPT_BET_SAME), 2f);
            }
            else
            {
                ClearUnConfirmBet();
                // Each bet raises both totals, and SaveBetDicFormOneBet stores it and redraws its
                // cell.
                for (int i = 0; i < spdata.newBetLists.Length; ++i)
                {
                    CurTotalChips += spdata.newBetLists[i].betCount;
                    CurUnConfirmChips += spdata.newBetLists[i].betCount;
                    SaveBetDicFormOneBet(true, spdata.newBetLists[i]);
                }
                LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(Gm_Res.Audio.ROULETTE_CHIPADDON));
                mTableButtonsScp.SetMidBetButtonShow();
            }

            mTextInfoScp.SetTotalBetText(CurUnConfirmChips, true);
        }

        /// <summary>
        /// A double-bet reply, handled like ProcessSameBet. The chip sound plays even when the
        /// reply is an error or empty.
        /// </summary>
        private void Process2xBet(RouletteProto.SC_SUBS_SEND_BET_2X info)
        {
            if (info.playerid.CompareTo(LMMonoSingleton<LoginManager>.GetInstance().mAccountBaseInfo.id) != 0)
                return;

            if (!string.IsNullOrEmpty(info.errorMsg))
            {
                ShowTips(info.errorMsg, 2);
            }
            else if (info.newBetLists == null || info.newBetLists.Length == 0)
            {
                ShowTips(LMMonoSingleton<LocManager>.GetInstance().GetText(LocKey.KEY_GAME7_PROMPT_BET_2XBET), 2f);
            }
            else
            {
                // The server list is the full new set of unconfirmed bets, so the old set is
                // cleared first and not added to.
                ClearUnConfirmBet();
                foreach (var item in info.newBetLists)
                {
                    SaveBetDicFormOneBet(true, item);
                    CurTotalChips += item.betCount;
                    CurUnConfirmChips += item.betCount;
                }
                mTextInfoScp.SetTotalBetText(CurUnConfirmChips, true);
            }

            LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(Gm_Res.Audio.ROULETTE_CHIPADDON));
        }


        /// <summary>
        /// Removes the local unconfirmed bets from the table. Cells that also hold confirmed chips
        /// are redrawn with their confirmed amount, and the rest are zeroed. The totals then return
        /// to the confirmed baseline.
        /// </summary>
        private void ClearUnConfirmBet()
        {
            foreach (var key in mUnConfirmNumberDic)
            {
                if (mConfirmBeNumberDic.ContainsKey(key.Key))
                {
                    mTableChipsScp.SetOneBet(key.Key, -1, 0, mConfirmBeNumberDic[key.Key]);
                }
                else
                {
                    mTableChipsScp.SetOneBet(key.Key, 0, 0, 0);
                }
            }

            // The unconfirmed amount is subtracted and the result is floored at 0: a total of 300
            // with 500 unconfirmed gives 0, not -200.
            CurTotalChips -= CurUnConfirmChips;
            CurTotalChips = CurTotalChips < 0 ? 0 : CurTotalChips;
            mUnConfirmNumberDic.Clear();
            CurUnConfirmChips = 0;
            // Puts the balance back to the baseline kept in CurPlayerInfo.jetton, which is why
            // every handler that changes the real balance also updates that field.
            CurTotalJotten = CurPlayerInfo.jetton;
            CurErrorOddsIndex = -1;
        }

        private void ResetPlayerInfoText(bool bNeedAni = true, float time = 0)
        {
            print("<color=#FF0D0DFF>开始动画</color>");

            // Stops running tweens before pushing fresh balance, bet, confirmed, limit and
            // win/lose values.
            mTextInfoScp.StopTween();
            mTextInfoScp.SetPlayerInfoText(CurPlayerInfo.playerNickName, CurTotalJotten, bNeedAni, time);
            mTextInfoScp.SetTotalBetText(CurUnConfirmChips, bNeedAni, time);
            mTextInfoScp.SetConfirmBetText(CurConfirmBetChips, bNeedAni, time);
            mTextInfoScp.SetLimitText(CurMinBlind, CurMaxBlind);
            mTextInfoScp.SetWinLose(CurWinLose);
        }

        // 开始新一局游戏，将当前投注信息清零
        private void ClearAllBetEvent()
        {
            // The highlight coroutine is stopped before its cells are cleared, so it cannot light
            // a cell again after RemoveHighLight.
            if (ShanshuoCor != null)
            {
                StopCoroutine(ShanshuoCor);
                ShanshuoCor = null;
            }
            mTableChipsScp.RemoveHighLight();

            // Cells in the unconfirmed set are zeroed and dropped from the confirmed set, so the
            // next loop skips them. The third loop zeroes the table-wide totals.
            foreach (var key in mUnConfirmNumberDic)
            {
                mTableChipsScp.SetOneBet(key.Key, 0, 0, 0);
                mConfirmBeNumberDic.Remove(key.Key);
            }

            foreach (var key in mConfirmBeNumberDic)
            {
                mTableChipsScp.SetOneBet(key.Key, 0, 0, 0);
            }

            foreach (var key in mTotalCofmNumberDIc)
            {
                mTableChipsScp.SetOneBet(key.Key, 0, 0, 0);
            }

            mUnConfirmNumberDic.Clear();
            mConfirmBeNumberDic.Clear();
            mTotalCofmNumberDIc.Clear();
            mWinGameBetDIc.Clear();

            // Clears every bet total for the new round; the balance CurTotalJotten is left as it
            // is.
            CurUnConfirmChips = 0;
            CurConfirmBetChips = 0;
            CurTotalChips = 0;
            CurErrorOddsIndex = -1;
        }

        // 保存投注的数字，把数字换算成投注区域
        private void SaveBetDicFormOneBet(bool bUnConfirm, RouletteProto.oneBet neObj)
        {
            // bUnConfirm picks the dictionary that receives the bet.
            Dictionary<int, long> pDic = bUnConfirm ? mUnConfirmNumberDic : mConfirmBeNumberDic;

            // A bet the switch in TransformBetTypeIndex cannot place returns -1, and the
            // dictionary update is skipped.
            int index = TransformBetTypeIndex((enOddsType)neObj.betType, neObj.betStart);
            if (index != -1)
            {
                if (pDic.ContainsKey(index))
                {
                    pDic[index] += neObj.betCount;
                }
                else
                {
                    pDic.Add(index, neObj.betCount);
                }
            }

            // Confirmed bets also go into the table-wide totals, which the confirmed redraw at the
            // end reads for this cell.
            if (!bUnConfirm)
            {
                SaveTotalConfmFromOneBet(neObj);
            }

            // Checks the cell's combined unconfirmed and confirmed chips against this bet type's
            // limits. With limits 100 to 5000 and 50 in the cell, the check fails:
            // CurErrorOddsIndex stays at the bet type and the cell is drawn as an error. Each call
            // overwrites CurErrorOddsIndex with the result for this cell alone.
            bool bErrorOdds = true;
            CurErrorOddsIndex = neObj.betType;
            long temp = 0;

            if (mUnConfirmNumberDic.ContainsKey(index))
                temp += mUnConfirmNumberDic[index];

            if (mConfirmBeNumberDic.ContainsKey(index))
                temp += mConfirmBeNumberDic[index];

            if (CurAllMinBlind[neObj.betType] <= temp && temp <= CurAllMaxBlind[neObj.betType])
            {
                bErrorOdds = false;
                CurErrorOddsIndex = -1;
            }

            // Unconfirmed bets redraw only the player's pending amount. Confirmed bets redraw the
            // table-wide total and the confirmed amount.
            if (bUnConfirm)
            {
                mTableChipsScp.SetOneBet(index, -1, mUnConfirmNumberDic[index], -1, bErrorOdds);
            }
            else
            {
                mTableChipsScp.SetOneBet(index, mTotalCofmNumberDIc[index], -1, mConfirmBeNumberDic[index], false);
            }
        }

        /// <summary>
        /// Shows the server's bet error text; an empty text is ignored. This handler does not
        /// filter by player id.
        /// </summary>
        private void ProcessBetError(RouletteProto.SC_SUBS_BET_ERROR neObj)
        {
            if (string.IsNullOrEmpty(neObj.errorMsg))
            {
                return;
            }
            ShowTips(neObj.errorMsg, 2f);
        }

        /// <summary>
        /// Used when betting stops or dealing starts: only the unconfirmed bets are dropped, and
        /// confirmed ones stay on the table.
        /// </summary>
        private void ResetConfirmBet()
        {
            ClearUnConfirmBet();
        }

        /// <summary>
        /// One accepted chip placement for the local player. The bet is saved first so that
        /// CurErrorOddsIndex is current for the limit tip below. The server's totalJetton becomes
        /// both the baseline and the shown balance.
        /// </summary>
        private void ProcessBet(RouletteProto.SC_SUBS_SEND_BET neObj)
        {
            if (neObj.playerid.CompareTo(LMMonoSingleton<LoginManager>.GetInstance().mAccountBaseInfo.id) != 0)
                return;

            SaveBetDicFormOneBet(true, neObj.bet);

            CurPlayerInfo.jetton = neObj.totalJetton;
            CurTotalChips += neObj.bet.betCount;
            CurUnConfirmChips += neObj.bet.betCount;
            CurTotalJotten = neObj.totalJetton;

            mTextInfoScp.SetTotalBetText(CurUnConfirmChips, true);
            mTextInfoScp.SetPlayerInfoText(CurPlayerInfo.playerNickName, CurTotalJotten, true);
            mTableButtonsScp.SetMidBetButtonShow();
            LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(Gm_Res.Audio.ROULETTE_CHIPADDON));

            // The chip is already placed. The tip only warns that the cell is outside its type's
            // limits, which blocks SendConfirmBet until it is fixed.
            if (CurErrorOddsIndex != -1)
            {
                string temp = LMMonoSingleton<LocManager>.GetInstance().GetText(LocKey.KEY_GAME7_CONFIRM_ERROR);
                temp = string.Format(temp, UIGame7Config.GetShortAmount(CurAllMinBlind[CurErrorOddsIndex]), UIGame7Config.GetShortAmount(CurAllMaxBlind[CurErrorOddsIndex]));
                ShowTips(temp, 2f);
            }
        }


        /// <summary>
        /// Builds statistic data from the server's ball lists. The even and big lists are copied
        /// only when present, while the ball history is always assigned.
        /// </summary>
        private void ProcessHistory(RouletteProto.SC_SUBS_QUERY_HISTORY info)
        {
            if (CurRoomId != CurRoomId)
                return;


            StatisticData statistic;
            statistic = new StatisticData();
            if (info.bigBallList.evenLists != null)
                statistic.evenLst = info.bigBallList.evenLists;
            if (info.bigBallList.bigLists != null)
                statistic.bigLst = info.bigBallList.bigLists;
            statistic.historys = info.bigBallList.balls;
            mDataBaseScp.SetData(UIGame7DataBase.enDataPageType.Statistic, statistic);
        }

        /// <summary>
        /// Clears the page data first, so an empty reply leaves the history page empty.
        /// </summary>
        private void ProcessRowHistory(RouletteProto.SC_SUBS_QUERY_ROW_HISTORY info)
        {
            mDataBaseScp.ClearData();
            if (info.his == null || info.his.Length == 0)
                return;

            // 从最新的一条记录开始显示
            for (int i = info.his.Length - 1; i >= 0; --i)
            {
                var item = info.his[i];
                HistoryData data = new HistoryData();
                data.periode = item.periode + string.Empty;
                data.type = item.type;
                data.amount = item.amount;
                data.balance = item.finalJetton;
                data.roomId = item.historyUniqueId;
                data.isAdd = true;

                // Game ids "7", "12" and "13" get a label; any other id leaves data.game unset.
                if (item.gameId.Equals("7"))
                {
                    data.game = TransformRoomType((enRoomType)item.roomType);
                }
                else if (item.gameId.Equals("12"))
                {
                    data.game = LMMonoSingleton<LocManager>.GetInstance().GetText(LocKey.KEY_HOME_GAME12);
                }
                else if (item.gameId.Equals("13"))
                {
                    data.game = LMMonoSingleton<LocManager>.GetInstance().GetText(LocKey.KEY_GAME13_TITLE);
                }

                mDataBaseScp.SetData(UIGame7DataBase.enDataPageType.History, data);
            }
        }

        /// <summary>
        /// Returns a localized table title for the 24-, 36- and 50-ball room types, and an empty
        /// string for any other type.
        /// </summary>
        private string TransformRoomType(enRoomType type)
        {
            string title = string.Empty;
            switch (type)
            {
                case enRoomType.enRoomType_24ball:
                    title = LMMonoSingleton<LocManager>.GetInstance().GetText(LocKey.KEY_GAME7_LOBBY_TABLE_TITLE_24);
                    break;
                case enRoomType.enRoomType_36ball:
                    title = LMMonoSingleton<LocManager>.GetInstance().GetText(LocKey.KEY_GAME7_LOBBY_TABLE_TITLE_36);
                    break;
                case enRoomType.enRoomType_50ball:
                    title = LMMonoSingleton<LocManager>.GetInstance().GetText(LocKey.KEY_GAME7_LOBBY_TABLE_TITLE_50);
                    break;
                default:
                    break;
            }

            return title;
        }

        /// <summary>
        /// Works in two passes. First, each sequenced cmd checks its logicSeq, and a requested
        /// revert drops the message. Then the message is routed to its handler. Cmds 12 to 15 carry
        /// no sequence check. Only objects whose exact type is SC_MSG_GAME get through.
        /// </summary>
        private void HandleGameMessageEvent(int eventid, object orgs)
        {
            if (orgs.GetType() != typeof(SC_MSG_GAME))
                return;


            SC_MSG_GAME org = (SC_MSG_GAME)orgs;

            bool need = false;
            switch (org.cmd)
            {
                case 1://下注  
                    need = ProcessNeedRevertGame(org.betS.logicSeq);
                    break;
                case 6://2xx
                    need = ProcessNeedRevertGame(org.gameBet.logicSeq);
                    break;
                case 8://开始
                    need = ProcessNeedRevertGame(org.gameStarted.logicSeq);
                    break;
                case 5://相同
                    need = ProcessNeedRevertGame(org.betSame.logicSeq);
                    break;
                case 3://撤销
                    need = ProcessNeedRevertGame(org.betUndo.logicSeq);
                    break;
                case 7://结算
                    need = ProcessNeedRevertGame(org.gameRes.logicSeq);
                    break;
                case 4://清除
                    need = ProcessNeedRevertGame(org.betClear.logicSeq);
                    break;
                case 9://停止下注
                    need = ProcessNeedRevertGame(org.gameStop.logicSeq);
                    break;
                case 10://顺序摇奖
                    need = ProcessNeedRevertGame(org.gameDealing.logicSeq);
                    break;
                // Confirms use the player-aware check, so another player's confirm never triggers
                // a revert.
                case 2://确认下注
                    need = ProcessNeedRevertGameForConfirm(org.betConfirm.logicSeq, org.betConfirm.playerid);
                    break;
                case 16:
                    need = ProcessNeedRevertGame(org.betErrorMsg.logicSeq);
                    break;
            }

            if (need)
                return;

            // Numbers match the cmd numbers the Send methods use, such as 1 for a bet, 2 for
            // confirm, 3 for undo, 4 for clear, 5 for repeat and 6 for double.
            switch (org.cmd)
            {
                case 1://下注  
                    ProcessBet(org.betS);
                    break;
                case 6://2xx
                    Process2xBet(org.gameBet);
                    break;
                case 3://撤销下注
                    ProcessUndoBet(org.betUndo);
                    break;
                case 4://清除
                    ProcessClearBet(org.betClear);
                    break;
                case 5://相同
                    ProcessSameBet(org.betSame);
                    break;
                case 8://开始
                    ProcessGameStart(org.gameStarted);
                    break;
                case 9://停止
                    ProcessGameStopBet(org.gameStop);
                    break;
                case 10://顺序摇奖
                    ProcessGameDealing(org.gameDealing);
                    break;
                case 2://确认
                    ProcessConfirmBet(org.betConfirm);
                    break;
                case 7:
                    ProcessGameRes(org.gameRes);
                    break;
                case 13:
                    ProcessHistory(org.gameHistory);
                    break;
                case 12:
                    ProcessLeaveGame(org.gameLeave);
                    break;
                case 14:
                    ProcessRowHistory(org.gameNewHistory);
                    break;
                case 15:
                    ProcessHistoryDetail(org.gameDetailHistory);
                    break;
                case 16:
                    ProcessBetError(org.betErrorMsg);
                    break;
            }
        }

        /// <summary>
        /// On a reconnect, the rebuild is skipped when the snapshot's sequence is non-zero and
        /// equals LogicSeq, since nothing changed. Otherwise, and on every non-reconnect,
        /// UpdateRoom rebuilds the screen.
        /// </summary>
        private void HandleRoomRevertEvent(int eventid, object orgs)
        {
            ClientProto.SC_CMD_ROOM_ENTER_body nBody = LMMonoSingleton<LobbyManager>.GetInstance().mEnterRes;
            if (nBody == null)
                return;

            if (nBody.isReconnect)
            {
                ClientProto.FixRoomInfo nRoomInfo = nBody.roomInfo;

                RouletteProto.PveRoomRouletteInfo nPv = JsonUtility.FromJson<RouletteProto.PveRoomRouletteInfo>(nRoomInfo.fixRoomPrivate);

                // 进入游戏是初始化数据 而且 下注数据相同  则不需要刷新界面
                if (nPv.gameStatus.logicSeq != 0 && nPv.gameStatus.logicSeq == this.LogicSeq)
                {
                    return;
                }
            }

            UpdateRoom();
        }

        /// <summary>
        /// Rebuilds the whole screen from the room snapshot: table layout, limits, odds pages,
        /// confirmed and unconfirmed bets, totals and game state. A null roomInfo or fixRoomPrivate
        /// is only logged, and the code goes on.
        /// </summary>
        private void UpdateRoom()
        {
            ClientProto.SC_CMD_ROOM_ENTER_body nBody = LMMonoSingleton<LobbyManager>.GetInstance().mEnterRes;
            if (nBody == null)
                return;

            ClientProto.FixRoomInfo nRoomInfo = nBody.roomInfo;
            if (nRoomInfo == null)
                Debug.LogError("RoomInfo is null !!");

            string str = nRoomInfo.fixRoomPrivate;
            if (str == null)
                Debug.LogError("fixRoomPrivate is null!!");

            RouletteProto.PveRoomRouletteInfo nPv = JsonUtility.FromJson<RouletteProto.PveRoomRouletteInfo>(str);

            // Layout is set only on first entry; later rebuilds keep CurTableType.
            if (IsFirst)
            {
                IsFirst = false;
                enSceneStatus curSceneStatus = LMMonoSingleton<GameManager>.GetInstance().IsHorizontalScreen() ? enSceneStatus.HorizontalScreen
                    : enSceneStatus.VerticalScreen;

                // Room type 2 is T24, 3 is T36 and 4 is T50. Any other value leaves the default
                // T50 and skips wheel and table setup.
                switch (nRoomInfo.roomtype)
                {
                    case 2:
                        mTextInfoScp.SetTitle(LMMonoSingleton<LocManager>.GetInstance().GetText(LocKey.KEY_GAME7_LOBBY_TABLE_TITLE_24));
                        mWhirlMgScp.InitWhirl(enTableType.T24, curSceneStatus);
                        mTableChipsScp.Init(enTableType.T24);
                        CurTableType = enTableType.T24;
                        break;
                    case 3:
                        mTextInfoScp.SetTitle(LMMonoSingleton<LocManager>.GetInstance().GetText(LocKey.KEY_GAME7_LOBBY_TABLE_TITLE_36));
                        mWhirlMgScp.InitWhirl(enTableType.T36, curSceneStatus);
                        mTableChipsScp.Init(enTableType.T36);
                        CurTableType = enTableType.T36;
                        break;
                    case 4:
                        mTextInfoScp.SetTitle(LMMonoSingleton<LocManager>.GetInstance().GetText(LocKey.KEY_GAME7_LOBBY_TABLE_TITLE_50));
                        mWhirlMgScp.InitWhirl(enTableType.T50, curSceneStatus);
                        mTableChipsScp.Init(enTableType.T50);
                        CurTableType = enTableType.T50;
                        break;
                }
            }

            if (nPv.gameStatus.gameStatus == enGameStatus.enGameState_noStart)
            {
                Debug.Log("<color=#00FF41FF>---------------------------- waite game -----------------</color>");
            }

            // Limits, sequence, player record and balance all come straight from the snapshot,
            // replacing the live values.
            CurMinBlind = nPv.blindMin;
            CurMaxBlind = nPv.blindMax;
            BaseOneChip = nPv.blindMin;
            CurAllBlind = nPv.blindShow;
            this.LogicSeq = nPv.gameStatus.logicSeq;
            CurPlayerInfo = nPv.gameStatus.nowPlayer;
            CurTotalJotten = nPv.gameStatus.nowPlayer.jetton;

            CurGameId = nBody.gameid;
            CurRoomId = nBody.roomid;
            CurConfirmBetChips = 0;
            CurUnConfirmChips = 0;
            CurWinLose = 0;
            BigballList = nPv.gameStatus.bigBallList;
            mDataBaseScp.SetData(UIGame7DataBase.enDataPageType.Statistic, null);

            if (CurPlayerInfo.notSureBetList == null)
                CurPlayerInfo.notSureBetList = new RouletteProto.oneBet[0];

            if (CurPlayerInfo.confirmBetLists == null)
                CurPlayerInfo.confirmBetLists = new RouletteProto.oneBet[0];

            CurMinBlindForChips = -1;

            // Wipes all bet dictionaries and cells before they are filled again from the snapshot
            // below.
            ClearAllBetEvent();
            mTableChipsScp.RemoveAllBlueImg();

            mTableButtonsScp.Init(nPv.blindShow);
            mTextInfoScp.SetPeriodeText(nPv.gameStatus.gameUniqueId);

            // 赔率高于10为金色赔率
            for (int i = 0; i < nPv.odds.Length; ++i)
            {
                // Any odds of 10 or more mark that type as a lucky win; straight odds of 35, for
                // example, qualify.
                if (nPv.odds[i] >= 10.0f)
                {
                    CurTenWinType.Add((enOddsType)i);
                }
            }

            CurODDS = nPv.odds;

            // The Limit page is built only when both lists exist. Areas a table lacks get {0, 0}:
            // T50 has no red/black or dozen, T36 has no combined big/small parity, and only T50
            // has head.
            if (nPv.blindMinLists != null && nPv.blindMaxLists != null)
            {
                mDataBaseScp.SetData(UIGame7DataBase.enDataPageType.Limit,
                    new PayoutData
                    {
                        straight = new float[] { nPv.blindMinLists[(byte)enOddsType.enOdds_straightSingle], nPv.blindMaxLists[(byte)enOddsType.enOdds_straightSingle] },

                        redblack = CurTableType == enTableType.T50 ? new float[] { 0, 0 } :
                            new float[] { nPv.blindMinLists[(byte)enOddsType.enOdds_redBlack], nPv.blindMaxLists[(byte)enOddsType.enOdds_redBlack] },

                        smallbig = new float[] { nPv.blindMinLists[(byte)enOddsType.enOdds_smallBig], nPv.blindMaxLists[(byte)enOddsType.enOdds_smallBig] },

                        evenodd = new float[] { nPv.blindMinLists[(byte)enOddsType.enOdds_evenOdd], nPv.blindMaxLists[(byte)enOddsType.enOdds_evenOdd] },

                        dozen = CurTableType == enTableType.T50 ? new float[] { 0, 0 } :
                            new float[] { nPv.blindMinLists[(byte)enOddsType.enOdds_dozen], nPv.blindMaxLists[(byte)enOddsType.enOdds_dozen] },

                        evenoddbig = CurTableType == enTableType.T50 ? new float[] { nPv.blindMinLists[(byte)enOddsType.enOdds_bigEvenOdd], nPv.blindMaxLists[(byte)enOddsType.enOdds_bigEvenOdd] } :
                            CurTableType == enTableType.T36 ? new float[] { 0, 0 } : new float[] { nPv.blindMinLists[(byte)enOddsType.enOdds_bigEvenOdd], nPv.blindMaxLists[(byte)enOddsType.enOdds_bigEvenOdd] },

                        evenoddsmall = CurTableType == enTableType.T50 ? new float[] { nPv.blindMinLists[(byte)enOddsType.enOdds_smallEvenOdd], nPv.blindMaxLists[(byte)enOddsType.enOdds_smallEvenOdd] } :
                            CurTableType == enTableType.T36 ? new float[] { 0, 0 } : new float[] { nPv.blindMinLists[(byte)enOddsType.enOdds_smallEvenOdd], nPv.blindMaxLists[(byte)enOddsType.enOdds_smallEvenOdd] },

                        head = CurTableType == enTableType.T50 ? new float[] { nPv.blindMinLists[(byte)enOddsType.enOdds_head], nPv.blindMaxLists[(byte)enOddsType.enOdds_head] } :
                            new float[] { 0, 0 },
                    });
            }


            // Payout pairs read as 1 to the odds value, such as {1, 35}; areas a table lacks get
            // {1, 0}.
            mDataBaseScp.SetData(UIGame7DataBase.enDataPageType.Payout,
                new PayoutData
                {
                    straight = new float[] { 1, nPv.odds[(byte)enOddsType.enOdds_straightSingle] },
                    redblack = CurTableType == enTableType.T50 ? new float[] { 1, 0 } :
                        new float[] { 1, nPv.odds[(byte)enOddsType.enOdds_redBlack] },
                    smallbig = new float[] { 1, nPv.odds[(byte)enOddsType.enOdds_smallBig] },
                    evenodd = new float[] { 1, nPv.odds[(byte)enOddsType.enOdds_evenOdd] },
                    dozen = CurTableType == enTableType.T50 ? new float[] { 1, 0 } :
                        new float[] { 1, nPv.odds[(byte)enOddsType.enOdds_dozen] },

                    evenoddbig = CurTableType == enTableType.T50 ? new float[] { 1, nPv.odds[(byte)enOddsType.enOdds_bigEvenOdd] } :
                    CurTableType == enTableType.T36 ? new float[] { 1, 0 } : new float[] { 1, nPv.odds[(byte)enOddsType.enOdds_bigEvenOdd] },

                    evenoddsmall = CurTableType == enTableType.T50 ? new float[] { 1, nPv.odds[(byte)enOddsType.enOdds_smallEvenOdd] } :
                    CurTableType == enTableType.T36 ? new float[] { 1, 0 } : new float[] { 1, nPv.odds[(byte)enOddsType.enOdds_smallEvenOdd] },

                    head = CurTableType == enTableType.T50 ? new float[] { 1, nPv.odds[(byte)enOddsType.enOdds_head] } :
                    new float[] { 1, 0.0f },
                });

            mDataBaseScp.OpenDefaultPage();

            // The limit arrays must be set before the SaveBetDicFormOneBet calls below, because
            // each call indexes them.
            CurAllMaxBlind = nPv.blindMaxLists;
            CurAllMinBlind = nPv.blindMinLists;
            // Rebuilds the player's confirmed bets, adding up CurConfirmBetChips as it goes.
            foreach (var obj in CurPlayerInfo.confirmBetLists)
            {
                CurConfirmBetChips += obj.betCount;
                SaveBetDicFormOneBet(false, obj);
            }

            // Clearing here drops the amounts the confirmed loop just added to the table-wide
            // totals, which are then rebuilt only from allConfirmBetLists.
            mTotalCofmNumberDIc.Clear();
            foreach (var obj in nPv.gameStatus.allConfirmBetLists)
            {
                SaveTotalConfmFromOneBet(obj);
            }

            // Unconfirmed bets are restored only while the round is still taking bets.
            if (nPv.gameStatus.gameStatus == enGameStatus.enGameState_bet)
            {
                foreach (var obj in CurPlayerInfo.notSureBetList)
                {
                    CurUnConfirmChips += obj.betCount;
                    SaveBetDicFormOneBet(true, obj);
                }
            }

            // The balance shown excludes pending chips: a jetton of 10000 with 1500 unconfirmed
            // shows 8500.
            CurTotalChips = CurUnConfirmChips;
            CurTotalJotten -= CurUnConfirmChips;

            ResetPlayerInfoText(false);

            enGameStatus gs = nPv.gameStatus.gameStatus;
            bool bShowResult = false;
            // With a result but no lastResult for the player, the screen falls back to dealing.
            // Otherwise ProcessGameRes replays the result and sets the result state itself, so
            // SetGameStatus is skipped.
            if (nPv.gameStatus.gameStatus == enGameStatus.enGameState_result)
            {
                if (nPv.gameStatus.lastResult == null || nPv.gameStatus.lastResult.nowPlayer == null)
                {
                    gs = enGameStatus.enGameState_dealing;
                }
                else
                {
                    ProcessGameRes(nPv.gameStatus.lastResult);
                    bShowResult = true;
                }
            }

            if (!bShowResult)
                SetGameStatus(gs, nPv.gameStatus.curOpAllSce, nPv.gameStatus.curOpRemainSec, false);

            m_LiveStream.ReceiveVedioMsg(nPv.gameStatus.vedioAddress, true);
        }

        /// <summary>
        /// Betting closed: pending chips are dropped, texts are redrawn without animation, and the
        /// server's state is applied with animation before the round id is updated.
        /// </summary>
        private void ProcessGameStopBet(RouletteProto.SC_SUBS_GAME_STOP_BET info)
        {
            ResetConfirmBet();
            ResetPlayerInfoText(false);
            SetGameStatus(info.gameStatus, 0, 0, true);

            CurUniqueId = info.gameUniqueId;
            mTextInfoScp.SetPeriodeText(CurUniqueId);
        }

        /// <summary>
        /// Same steps as ProcessGameStopBet, but the state change is not animated.
        /// </summary>
        private void ProcessGameDealing(RouletteProto.SC_SUBS_GAME_DEALING info)
        {
            ResetConfirmBet();
            ResetPlayerInfoText(false);
            SetGameStatus(info.gameStatus, 0, 0, false);

            CurUniqueId = info.gameUniqueId;
            mTextInfoScp.SetPeriodeText(CurUniqueId);
        }

        /// <summary>
        /// New round: win/lose and all bets are reset, then the betting state starts with waitTime,
        /// in milliseconds, as both the total and the remaining countdown.
        /// </summary>
        private void ProcessGameStart(RouletteProto.SC_SUBS_GAME_START info)
        {
            CurWinLose = 0;
            ClearAllBetEvent();
            ResetPlayerInfoText(false);
            mResultScp.Hide();

            CurUniqueId = info.gameUniqueId;
            mTextInfoScp.SetPeriodeText(CurUniqueId);
            print("cur waite time is " + info.waitTime);
            SetGameStatus(enGameStatus.enGameState_bet, info.waitTime, info.waitTime);
            ShowTips(mArtFontPlaceBetsSpt, 2f);
            LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(Gm_Res.Audio.ROULETTE_PLACEYOURBETS));
            m_LiveStream.ReceiveVedioMsg(info.vedioAddress, true);
        }

        /// <summary>
        /// An undo from the local player. The server sends the unconfirmed bets that remain, and
        /// they replace the local set.
        /// </summary>
        private void ProcessUndoBet(RouletteProto.SC_SUBS_SEND_BET_UNDO info)
        {
            if (info.playerid.CompareTo(LMMonoSingleton<LoginManager>.GetInstance().mAccountBaseInfo.id) != 0)
                return;

            if (mUnConfirmNumberDic.Count == 0)
            {
                ShowTips(LMMonoSingleton<LocManager>.GetInstance().GetText(LocKey.KEY_GAME7_PROMPT_BET_UNDO), 2f);
                return;
            }

            ClearUnConfirmBet();

            foreach (var item in info.newBetLists)
            {
                CurTotalChips += item.betCount;
                CurUnConfirmChips += item.betCount;
                SaveBetDicFormOneBet(true, item);
            }

            mTextInfoScp.SetTotalBetText(CurUnConfirmChips, true);

            LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(Gm_Res.Audio.ROULETTE_CHIPADDON));

            // While unconfirmed bets remain, the button set is left unchanged.
            if (mUnConfirmNumberDic.Count == 0 && mConfirmBeNumberDic.Count == 0)
            {
                mTableButtonsScp.SetStartBetButtonShow();
            }
            else if (mUnConfirmNumberDic.Count == 0)
            {
                mTableButtonsScp.SetEndBetButtonShow();
            }

            // Shows a tip for the first remaining cell outside its type's limits and stops
            // checking there.
            foreach (var item in mUnConfirmNumberDic)
            {
                enOddsType index;
                TransformTypeFromIndexType(out index, item.Key);
                long minLimit = CurAllMinBlind[(byte)index];
                long maxLimit = CurAllMaxBlind[(byte)index];

                if (minLimit > item.Value || item.Value > maxLimit)
                {
                    ShowTipsOutOfRange(item.Key);
                    return;
                }
            }

        }

        public enSceneStatus GetCurScenceStatus()
        {
            return mWhirlMgScp.GetCurScenceStatus();
        }

        /// <summary>
        /// Accepts a sequence equal to LogicSeq or one or two ahead of it, and stores it. With
        /// LogicSeq 10, seq 12 is stored, while 13 or 9 sends a revert request and returns true so
        /// the message is dropped.
        /// </summary>
        private bool ProcessNeedRevertGame(int seq)
        {
            Debug.LogError("ISEQ:" + seq + ":" + this.LogicSeq);
            if (this.LogicSeq != seq && this.LogicSeq != seq - 1 && this.LogicSeq != seq - 2)
            {
                Debug.LogError("ProcessNeedRevertGame:" + seq + ":" + this.LogicSeq);
                LogicSeq = -1;
                NetManager.SetHeartBeatSendTime(Time.realtimeSinceStartup + 2);
                NetManager.SendRevertGame();
                return true;
            }
            else
            {
                this.LogicSeq = seq;
            }

            return false;
        }

        //离开游戏
        public void SendLeaveRequest()
        {
            // Asks for confirmation first; HandleLeaveRequest is passed as the box's callback.
            mBoxInfoScp.OpenBox(LMMonoSingleton<LocManager>.GetInstance().GetText(LocKey.KEY_GAME7_BOX_TITLE_LEAVE),
                LMMonoSingleton<LocManager>.GetInstance().GetText(LocKey.KEY_GAME7_BOX_CONTENT_LEAVE),
                HandleLeaveRequest);
        }

        /// <summary>
        /// Sets the page to open after leaving, then sends the back-to-lobby command straight
        /// through NetManager, not as a game message.
        /// </summary>
        private void HandleLeaveRequest()
        {
            LMMonoSingleton<GameManager>.GetInstance().SetEnterGameAction(enEnterGameAction.enFunc_NumbergamePage);
            string JsonStr = JsonUtility.ToJson(new ClientProto.CS_CMD_ROOM_BACKLOBBY { cmd = (int)MessageCmd.CMD_ROOM_BACKLOBBY });
            NetManager.Send(JsonStr, false);
        }

        /// <summary>
        /// Leave reply for the local player. On success, the coin total is updated when jetton
        /// passes the lower-bound check, the game state is left, and a leave reason is stored. On
        /// failure, the reason text is shown as a tip.
        /// </summary>
        private void ProcessLeaveGame(RouletteProto.SC_SUBS_ROOM_BACKLOBBY info)
        {
            if (info.levelPlayerId.CompareTo(LMMonoSingleton<LoginManager>.GetInstance().mAccountBaseInfo.id) != 0)
                return;

            if (info.result)
            {
                if (info.jetton > -999999999)
                {
                    LMMonoSingleton<LoginManager>.GetInstance().SetAllCoin(info.jetton);
                }

                // The home switch and reason handling run only while the state is "CStateGame".
                if (UpdateManager.CurState == "CStateGame")
                {
                    UpdateManager.ChangeState("CStateHome", false);
                    LMMonoSingleton<LobbyManager>.GetInstance().SetBackReason(string.Empty);

                    // A numeric reason is cast to a LocKey and shown as localized text, other text
                    // is stored as is, and empty or "0" leaves no reason.
                    if (!string.IsNullOrEmpty(info.reason) && info.reason != "0")
                    {
                        int errCode = 0;
                        if (int.TryParse(info.reason, out errCode))
                        {
                            LMMonoSingleton<LobbyManager>.GetInstance().SetBackReason(LMMonoSingleton<LocManager>.GetInstance().GetText((LocKey)errCode));
                        }
                        else
                        {
                            LMMonoSingleton<LobbyManager>.GetInstance().SetBackReason(info.reason);
                        }
                    }

                    Debug.LogError("backReason444:" + LMMonoSingleton<LobbyManager>.GetInstance().backReason + ":");

                    // In vertical-mode builds, the screen orientation is set to match the wheel
                    // scene being left. Landscape is forced only when the device is not held in
                    // portrait.
                    if (LoginManager.IsVerticalMode)
                    {
						if (mWhirlMgScp.GetCurScenceStatus() == enSceneStatus.HorizontalScreen)
                        {
                            LMMonoSingleton<GameManager>.GetInstance().SetHorizontalScreen(true);
                            if (Input.deviceOrientation != DeviceOrientation.Portrait &&
                                Input.deviceOrientation != DeviceOrientation.PortraitUpsideDown)
                            {
                                Screen.orientation = ScreenOrientation.Landscape;
                            }
                        }
                        else
                        {
                            LMMonoSingleton<GameManager>.GetInstance().SetHorizontalScreen(false);
                            Screen.orientation = ScreenOrientation.Portrait;
                        }

                    }
                }
            }
            else
            {
                ShowTips(info.reason, 2.0f);
            }
        }

        /// <summary>
        /// Maps the four page keys to data pages and marks the button when the page ends up
        /// showing. Any other key closes all pages and clears the mark.
        /// </summary>
        private void HandleDataPageShow(string data)
        {
            bool ret = false;
            bool bVertical = mWhirlMgScp.GetCurScenceStatus() == enSceneStatus.VerticalScreen;
            switch (data)
            {
                case "历史":
                    print("send data request about history");
                    ret = mDataBaseScp.ShowDataPage(UIGame7DataBase.enDataPageType.History, bVertical);
                    break;
                case "统计":
                    print("send data request about statistic");
                    ret = mDataBaseScp.ShowDataPage(UIGame7DataBase.enDataPageType.Statistic, bVertical);
                    break;
                case "赔率":
                    print("send data request about payout");
                    ret = mDataBaseScp.ShowDataPage(UIGame7DataBase.enDataPageType.Payout, bVertical);
                    break;
                case "限制":
                    print("send data request about payout");
                    ret = mDataBaseScp.ShowDataPage(UIGame7DataBase.enDataPageType.Limit, bVertical);
                    break;
                default:
                    mDataBaseScp.CloseAllPage();
                    break;
            }

            mTableButtonsScp.ShowDataClickImg(ret ? data : string.Empty);
        }

        /// <summary>
        /// Number cells (0 to 59) match no case in TransformTypeFromIndexType, so straight limits
        /// are used for them.
        /// </summary>
        private void ShowTipsOutOfRange(int index)
        {
            enOddsType type;
            TransformTypeFromIndexType(out type, index);
            string temp = LMMonoSingleton<LocManager>.GetInstance().GetText(LocKey.KEY_GAME7_CONFIRM_ERROR);
            temp = string.Format(temp, UIGame7Config.GetShortAmount(CurAllMinBlind[(int)type]), UIGame7Config.GetShortAmount(CurAllMaxBlind[(int)type]));
            ShowTips(temp, 2f);
        }

        #region TableChips
        /// <summary>
        /// On both table kinds the UI value minus 1 is the cell. On T50 the value sent is that
        /// cell, with cell 0 sent as 50: UI value 1 is sent as 50, and 23 as 22. On T24 and T36 the
        /// original value is sent: 5 lands in cell 4.
        /// </summary>
        public void SendNumberClickBet(int value)
        {
            Debug.LogError("CurOneChipsNow:" + CurOneChips);

            // Funds check: a balance of 1000 with 600 unconfirmed and a 500 chip gives -100, so a
            // tip is shown and nothing is sent.
            if (CurTotalJotten - CurUnConfirmChips - CurOneChips < 0)
            {
                ShowTips(LMMonoSingleton<LocManager>.GetInstance().GetText(LocKey.KEY_GAME7_PROMPT_CHIPS_NOTENOUGT), 2f);
                return;
            }

            if (CurTableType == enTableType.T50)
            {
                value = value - 1;
            }
            int realvalue = CurTableType == enTableType.T50 ? value : value - 1;

            // 以下判断 是为了知道 当前投注是否在规定 投注最大值 与 最小值之间
            long temp = 0;
            if (mUnConfirmNumberDic.ContainsKey(realvalue))
                temp += mUnConfirmNumberDic[realvalue];

            if (mConfirmBeNumberDic.ContainsKey(realvalue))
                temp += mConfirmBeNumberDic[realvalue];

            temp = CurOneChips + temp;

            // The new cell total (pending, confirmed and this chip) must sit within the
            // straight-bet limits before the request goes out.
            if (CurAllMinBlind[(byte)enOddsType.enOdds_straightSingle] > temp || temp > CurAllMaxBlind[(byte)enOddsType.enOdds_straightSingle])
            {
                ShowTipsOutOfRange(realvalue);
                return;
            }

            if (value == 0 && CurTableType == enTableType.T50)
                value = 50;

            // The bet request goes out as cmd 1, and ProcessBet applies the reply.
            RouletteProto.CS_SUBS_SEND_BET sendData = new RouletteProto.CS_SUBS_SEND_BET();
            sendData.betType = enOddsType.enOdds_straightSingle;
            sendData.betStart = value;
            sendData.betCount = CurOneChips;
            string JsonStr = JsonUtility.ToJson(sendData);
            UIManager.SendGameMessage(MessageCmd.CMD_GAME_MESSAGE, CurGameId, 1, JsonStr);
        }

        /// <summary>
        /// 处理外部下注按钮的投注
        /// </summary>
        /// <param name="value"></param>
        public void SendExternClickBet(int value)
        {
            // value is an outer cell index (60 to 80). It is turned into a bet type and the
            // server's start number, and then gets the same funds and limit checks as a number
            // bet.
            if (CurTotalJotten - CurUnConfirmChips - CurOneChips < 0)
            {
                ShowTips(LMMonoSingleton<LocManager>.GetInstance().GetText(LocKey.KEY_GAME7_PROMPT_CHIPS_NOTENOUGT), 2f);
                return;
            }

            enOddsType type = enOddsType.enOdds_straightSingle;
            int realIndex = TransformTypeFromIndexType(out type, value);

            // 以下判断 是为了知道 当前投注是否在规定 投注最大值 与 最小值之间
            long temp = 0;
            if (mUnConfirmNumberDic.ContainsKey(value))
                temp += mUnConfirmNumberDic[value];

            if (mConfirmBeNumberDic.ContainsKey(value))
                temp += mConfirmBeNumberDic[value];

            temp = CurOneChips + temp;

            if (CurAllMinBlind[(byte)type] > temp || temp > CurAllMaxBlind[(byte)type])
            {
                ShowTipsOutOfRange(value);
                return;
            }

            RouletteProto.CS_SUBS_SEND_BET sendData = new RouletteProto.CS_SUBS_SEND_BET();
            sendData.betType = type;
            sendData.betStart = realIndex;
            sendData.betCount = CurOneChips;
            string JsonStr = JsonUtility.ToJson(sendData);
            UIManager.SendGameMessage(MessageCmd.CMD_GAME_MESSAGE, CurGameId, 1, JsonStr);
        }

        /// <summary>
        /// Values of 0 or less are ignored, so the last chip stays selected.
        /// </summary>
        public void SetOneChips(long chips)
        {
            if (chips > 0)
            {
                Debug.LogError("setOneChipS:" + chips);
                CurOneChips = chips;
            }
        }

        /// <summary>
        /// Undo and repeat requests are sent empty as cmd 3 and cmd 5; ProcessUndoBet and
        /// ProcessSameBet apply the replies.
        /// </summary>
        public void SendUndoBet()
        {
            RouletteProto.SC_SUBS_SEND_BET_UNDO sendData = new RouletteProto.SC_SUBS_SEND_BET_UNDO();
            string JsonStr = JsonUtility.ToJson(sendData);
            UIManager.SendGameMessage(MessageCmd.CMD_GAME_MESSAGE, CurGameId, 3, JsonStr);
        }

        public void SendSameBet()
        {
            RouletteProto.SC_SUBS_SEND_SAME_GAME sendData = new RouletteProto.SC_SUBS_SEND_SAME_GAME();
            string JsonStr = JsonUtility.ToJson(sendData);
            UIManager.SendGameMessage(MessageCmd.CMD_GAME_MESSAGE, CurGameId, 5, JsonStr);
        }

        /// <summary>
        /// Checks every unconfirmed cell at twice its amount before sending. With limits 100 to
        /// 1000, a cell at 600 would reach 1200, so a tip is shown and nothing is sent. With no
        /// unconfirmed bets, the request is sent.
        /// </summary>
        public void Send2XBet()
        {
            foreach (var item in mUnConfirmNumberDic)
            {
                enOddsType index;
                TransformTypeFromIndexType(out index, item.Key);
                long minLimit = CurAllMinBlind[(byte)index];
                long maxLimit = CurAllMaxBlind[(byte)index];

                if (minLimit > item.Value * 2 || item.Value * 2 > maxLimit)
                {
                    ShowTipsOutOfRange(item.Key);
                    return;
                }
            }

            RouletteProto.SC_SUBS_SEND_BET_2X sendData = new RouletteProto.SC_SUBS_SEND_BET_2X();
            string JsonStr = JsonUtility.ToJson(sendData);
            UIManager.SendGameMessage(MessageCmd.CMD_GAME_MESSAGE, CurGameId, 6, JsonStr);
        }

        /// <summary>
        /// Sends cmd 2 only when the last saved bet was within limits; otherwise it shows that
        /// type's min and max.
        /// </summary>
        public void SendConfirmBet()
        {
            if (CurErrorOddsIndex == -1)
            {
                RouletteProto.SC_SUBS_SEND_BET_CONFIRM sendData = new RouletteProto.SC_SUBS_SEND_BET_CONFIRM();
                string JsonStr = JsonUtility.ToJson(sendData);
                UIManager.SendGameMessage(MessageCmd.CMD_GAME_MESSAGE, CurGameId, 2, JsonStr);
            }
            else
            {
                string temp = LMMonoSingleton<LocManager>.GetInstance().GetText(LocKey.KEY_GAME7_CONFIRM_ERROR);
                temp = string.Format(temp, UIGame7Config.GetShortAmount(CurAllMinBlind[CurErrorOddsIndex]), UIGame7Config.GetShortAmount(CurAllMaxBlind[CurErrorOddsIndex]));
                ShowTips(temp, 2f);
                return;
            }
        }

        /// <summary>
        /// Returns the config colour for the three table kinds, and blue for any other
        /// CurTableType.
        /// </summary>
        public UnityEngine.Color GetNumberColor(int index)
        {
            switch (CurTableType)
            {
                case enTableType.T24:
                    return UIGame7Config.GetNumberColor(enTableType.T24, index);
                case enTableType.T36:
                    return UIGame7Config.GetNumberColor(enTableType.T36, index);
                case enTableType.T50:
                    return UIGame7Config.GetNumberColor(enTableType.T50, index);
            }

            return Color.blue;
        }

        /// <summary>
        ///  将 mConfirmBetDic 中的储存的投注相加，得出全区的投注额
        /// </summary>
        /// <param name="RouletteProto.oneBet">客户端投注数据实例</param>
        private void SaveTotalConfmFromOneBet(RouletteProto.oneBet neObj)
        {
            // Adds the bet to the table-wide total for its cell and redraws that total, passing -1
            // for the player's own amounts.
            int index = this.TransformBetTypeIndex((enOddsType)neObj.betType, neObj.betStart);
            if (mTotalCofmNumberDIc.ContainsKey(index))
            {
                mTotalCofmNumberDIc[index] += neObj.betCount;
            }
            else
            {
                mTotalCofmNumberDIc.Add(index, neObj.betCount);
            }

            mTableChipsScp.SetOneBet(index, mTotalCofmNumberDIc[index], -1, -1, false);
        }

        // 将服务器端的投注格式转换为本地投注区域的索引
        private int TransformBetTypeIndex(enOddsType type, int num)
        {
            // Returns -1 for a bet that cannot be placed on this table.
            int index = -1;
            int r24Index = -1;

            switch (type)
            {
                case enOddsType.enOdds_straightSingle:
                    index = num;

                    // On T50, number 50 maps to cell 0 and other numbers keep their value. On
                    // other tables the cell is one lower: 17 goes to cell 16.
                    if (CurTableType == enTableType.T50)
                    {
                        index = num == 50 ? 0 : num;
                    }
                    else
                    {
                        index = num - 1;
                    }

                    break;
                case enOddsType.enOdds_redBlack:
                    // The colour of the start number picks red or black; any other colour returns
                    // -1.
                    Color uiCol = UIGame7Config.GetNumberColor(CurTableType, num);
                    if (uiCol == Color.red)
                    {
                        index = INDEX_RED;
                    }
                    else if (uiCol == Color.black)
                    {
                        index = INDEX_BLACK;
                    }
                    break;
                case enOddsType.enOdds_smallBig:
                    int mid = UIGame7Config.GetTableMidNum(CurTableType);
                    // A middle number of 0 or less means the table has no small/big area, so -1 is
                    // kept.
                    if (mid > 0)
                    {
                        index = num <= mid ? INDEX_SMALL :
                            INDEX_BIG;
                    }
                    break;
                case enOddsType.enOdds_evenOdd:
                    index = num % 2 == 0 ? INDEX_EVEN : INDEX_ODD;
                    break;
                case enOddsType.enOdds_dozen:
                    // Dozen, column and head bets use the config offset from their first cell, and
                    // an offset of -1 passes through as -1.
                    r24Index = UIGame7Config.GetDozenOrHeadIndex(CurTableType, num);
                    if (r24Index == -1)
                        break;
                    index = INDEX_FIRSTTWELVE + r24Index;
                    break;
                case enOddsType.enOdds_2to1:
                    r24Index = UIGame7Config.Get2To1Index(CurTableType, num);
                    if (r24Index == -1)
                        break;
                    index = INDEX_TWOTOONE1 + r24Index;
                    break;
                case enOddsType.enOdds_head:
                    r24Index = UIGame7Config.GetDozenOrHeadIndex(CurTableType, num);
                    if (r24Index == -1)
                        break;
                    index = INDEX_HEAD0 + r24Index;
                    break;
                case enOddsType.enOdds_bigEvenOdd:
                    index = num % 2 == 0 ? INDEX_BIGEVEN : INDEX_BIGODD;
                    break;
                case enOddsType.enOdds_smallEvenOdd:
                    index = num % 2 == 0 ? INDEX_SMALLEVEN : INDEX_SMALLODD;
                    break;
                default:
                    break;
            }

            return index;
        }

        /// <summary>
        /// Reverse of TransformBetTypeIndex for outer cells: returns the server start number and
        /// sets the bet type. Indices outside 60 to 80 return 0 with a straight type.
        /// </summary>
        private int TransformTypeFromIndexType(out enOddsType type, int index)
        {
            int realIndex = 0;
            type = enOddsType.enOdds_straightSingle;

            switch (index)
            {
                case INDEX_RED:
                    realIndex = UIGame7Config.BET_START_RED;
                    type = enOddsType.enOdds_redBlack;
                    break;
                case INDEX_BLACK:
                    realIndex = UIGame7Config.BET_START_BLACK;
                    type = enOddsType.enOdds_redBlack;
                    break;
                case INDEX_SMALL:
                    realIndex = UIGame7Config.BET_START_SMALL;
                    type = enOddsType.enOdds_smallBig;
                    break;
                case INDEX_BIG:
                    // Big, big-even and big-odd use different start numbers on T50 than on T24 and
                    // T36.
                    realIndex = CurTableType == enTableType.T50 ? UIGame7Config.BET_START_BIG_50 : UIGame7Config.BET_START_BIG_2436;
                    type = enOddsType.enOdds_smallBig;
                    break;
                case INDEX_EVEN:
                    realIndex = UIGame7Config.BET_START_EVEN;
                    type = enOddsType.enOdds_evenOdd;
                    break;
                case INDEX_ODD:
                    realIndex = UIGame7Config.BET_START_ODD;
                    type = enOddsType.enOdds_evenOdd;
                    break;
                case INDEX_TWOTOONE1:
                    realIndex = UIGame7Config.BET_START_TWOTOONE1;
                    type = enOddsType.enOdds_2to1;
                    break;
                case INDEX_TWOTOONE2:
                    realIndex = UIGame7Config.BET_START_TWOTOONE2;
                    type = enOddsType.enOdds_2to1;
                    break;
                case INDEX_TWOTOONE3:
                    realIndex = UIGame7Config.BET_START_TWOTOONE3;
                    type = enOddsType.enOdds_2to1;
                    break;
                case INDEX_BIGEVEN:
                    realIndex = CurTableType == enTableType.T50 ? UIGame7Config.BET_START_BIGEVEN_50 : UIGame7Config.BET_START_BIGEVEN_2436;
                    type = enOddsType.enOdds_bigEvenOdd;
                    break;
                case INDEX_BIGODD:
                    realIndex = CurTableType == enTableType.T50 ? UIGame7Config.BET_START_BIGODD_50 : UIGame7Config.BET_START_BIGODD_2436;
                    type = enOddsType.enOdds_bigEvenOdd;
                    break;
                case INDEX_SMALLEVEN:
                    realIndex = UIGame7Config.BET_START_SMALLEVEN;
                    type = enOddsType.enOdds_smallEvenOdd;
                    break;
                case INDEX_SMALLODD:
                    realIndex = UIGame7Config.BET_START_SMALLODD;
                    type = enOddsType.enOdds_smallEvenOdd;
                    break;
                case INDEX_HEAD0:
                    realIndex = UIGame7Config.BET_START_HEAD0;
                    type = enOddsType.enOdds_head;
                    break;
                case INDEX_HEAD1:
                    realIndex = UIGame7Config.BET_START_HEAD1;
                    type = enOddsType.enOdds_head;
                    break;
                case INDEX_HEAD2:
                    realIndex = UIGame7Config.BET_START_HEAD2;
                    type = enOddsType.enOdds_head;
                    break;
                case INDEX_HEAD3:
                    realIndex = UIGame7Config.BET_START_HEAD3;
                    type = enOddsType.enOdds_head;
                    break;
                case INDEX_HEAD4:
                    realIndex = UIGame7Config.BET_START_HEAD4;
                    type = enOddsType.enOdds_head;
                    break;
                case INDEX_FIRSTTWELVE:
                    realIndex = UIGame7Config.BET_START_FIRSTTWELVE;
                    type = enOddsType.enOdds_dozen;
                    break;
                case INDEX_SECONDTWELVE:
                    realIndex = UIGame7Config.BET_START_SECONDTWELVE;
                    type = enOddsType.enOdds_dozen;
                    break;
                case INDEX_THIRDTWELVE:
                    realIndex = UIGame7Config.BET_START_THIRDTWELVE;
                    type = enOddsType.enOdds_dozen;
                    break;
            }

            return realIndex;
        }

        #endregion

        /// <summary>
        /// Odds indexed by enOddsType. It is null until UpdateRoom runs, which is why the floating
        /// box checks it.
        /// </summary>
        public float[] CurODDS { get; private set; }               // 几种 投注对应的赔率值


        /// <summary>
        /// Starts the sub-views and music, and opens the special page in landscape. Listeners are
        /// registered before UpdateRoom builds the first state. IsFirst is set to true so the table
        /// layout is built again.
        /// </summary>
        public void MyStart()
        {
            mDataBaseScp.MyStart();
            mTableButtonsScp.MyStart();
            m_LiveStream.MyStart();
            LMMonoSingleton<SoundManager>.GetInstance().PlayMusic(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(Gm_Res.Audio.ROULETTE_BG), true);
            if (LMMonoSingleton<GameManager>.GetInstance().IsHorizontalScreen())
                HandleSpecialOpen();

            LMMonoSingleton<GlobalEventNotify>.GetInstance().AddEventListener(LobbyManager.EVENT_GAME_MESSAGE, HandleGameMessageEvent);
            LMMonoSingleton<GlobalEventNotify>.GetInstance().AddEventListener(LobbyManager.EVENT_ROOM_REVERT, HandleRoomRevertEvent);

            CurErrorOddsIndex = -1;
            IsFirst = true;
            UpdateRoom();

            // Clears the shared per-game history ball list held by LobbyManager.
            LMMonoSingleton<LobbyManager>.GetInstance().GetEachGameHistoryBalls().Clear();
            mHistoryDetail.Init();
        }

        private static Game7.UIGame7Root _instance = null;

        public static UIGame7Root Instance
        {
            get
            {
                return _instance;
            }
        }

        /// <summary>
        /// GetInstanceWithoutCreate means listeners are removed only while the notifier still
        /// exists; the references are then released.
        /// </summary>
        void OnDestroy()
        {
            if (LMMonoSingleton<GlobalEventNotify>.GetInstanceWithoutCreate())
            {
                LMMonoSingleton<GlobalEventNotify>.GetInstanceWithoutCreate().RemoveEventListener(LobbyManager.EVENT_GAME_MESSAGE, HandleGameMessageEvent);
                LMMonoSingleton<GlobalEventNotify>.GetInstanceWithoutCreate().RemoveEventListener(LobbyManager.EVENT_ROOM_REVERT, HandleRoomRevertEvent);
            }

            _instance = null;

            mTextInfoScp = null;
            mDataBaseScp = null;
            mWhirlMgScp = null;
            mTableChipsScp = null;
            mTableButtonsScp = null;
            mTableTipsScp = null;
            mBoxInfoScp = null;
            mResultScp = null;

            CurPlayerInfo = null;

            mUnConfirmNumberDic = null;
            mConfirmBeNumberDic = null;
            mTotalCofmNumberDIc = null;
            CurTenWinType = null;
            mWinGameBetDIc = null;

            mHistoryDetail = null;

            ShanshuoCor = null;

            mArtFontBetConfirmSpt = null;
            mArtFontChipsBugouSpt = null;
            m_LiveStream = null;
        }

        /// <summary>
        /// Escape opens or closes the leave box. Outside Windows, an acceleration of 0.8 or more
        /// either way on x switches to vertical, and on y to horizontal; both checks can fire in
        /// the same frame. On Windows, Q and W switch the layout.
        /// </summary>
        private void Update()
        {
            // Esc 出现关闭框
            if (Input.GetKeyDown(KeyCode.Escape))
            {
                if (mBoxInfoScp.IsOpen)
                {
                    mBoxInfoScp.CloseBox();
                }
                else
                {
                    mBoxInfoScp.OpenBox(LMMonoSingleton<LocManager>.GetInstance().GetText(LocKey.KEY_GAME7_BOX_TITLE_LEAVE),
                        LMMonoSingleton<LocManager>.GetInstance().GetText(LocKey.KEY_GAME7_BOX_CONTENT_LEAVE),
                        HandleLeaveRequest);
                }
            }

            if (Application.platform != RuntimePlatform.WindowsPlayer && Application.platform != RuntimePlatform.WindowsEditor)
            {
                if (Input.acceleration.x >= 0.8f || Input.acceleration.x <= -0.8f)
                {
                    // ChangeWhirl returns true only when the layout actually changed, so pages and
                    // the floating box are reset once per change.
                    if (mWhirlMgScp.ChangeWhirl(enSceneStatus.VerticalScreen))
                    {
						if (m_FloatingBox)
						{
							m_FloatingBox.Close();
						}

                        LMMonoSingleton<GameManager>.GetInstance().SetHorizontalScreen(false);
                        mDataBaseScp.CloseAllPage();
                        mTableButtonsScp.ShowDataClickImg(string.Empty);
                    }
                }

                if (Input.acceleration.y >= 0.8f || Input.acceleration.y <= -0.8f)
                {
                    if (mWhirlMgScp.ChangeWhirl(enSceneStatus.HorizontalScreen))
                    {
						if (m_FloatingBox)
						{
							m_FloatingBox.Close();
						}
                        LMMonoSingleton<GameManager>.GetInstance().SetHorizontalScreen(true);
                        HandleSpecialOpen();
                    }
                }

            }
            else
            {
                if (Input.GetKeyDown(KeyCode.Q))
                {
                    if (mWhirlMgScp.ChangeWhirl(enSceneStatus.VerticalScreen))
                    {
						if (m_FloatingBox)
						{
							m_FloatingBox.Close();
						}

                        mDataBaseScp.CloseAllPage();
                        mTableButtonsScp.ShowDataClickImg(string.Empty);
                    }
                }
                else if (Input.GetKeyDown(KeyCode.W))
                {
                    if (mWhirlMgScp.ChangeWhirl(enSceneStatus.HorizontalScreen))
                    {
						if (m_FloatingBox)
						{
							m_FloatingBox.Close();
						}

                        HandleSpecialOpen();
                    }
                }
            }
        }

        /// <summary>
        /// Runs MyStart only when the scene is set to start itself.
        /// </summary>
        private void Start()
        {
            if (m_NeedLocalStart)
            {
                MyStart();
            }
        }

		/// <summary>
		/// Shows the limit popup for a pressed cell. An outer index is offset by 60, so 3 becomes
		/// 63 (INDEX_BIG) and uses small/big limits. Number cells use straight limits. The odds
		/// stay at -1 while CurODDS is null.
		/// </summary>
		internal void OpenFLoatBoxWillChipsPressDown(int index, bool isExternal, bool isVertical, Vector3 pos)
		{
			if (m_FloatingBox)
			{
				long minBlind = 0;
				long maxBlind = 0;
				float odds = -1;
				if (isExternal)
				{
					index += INDEX_OUTER_START;
					enOddsType outType = enOddsType.enOdds_straightSingle;
					int realIndex = TransformTypeFromIndexType(out outType, index);

					minBlind = CurAllMinBlind[(byte)outType];
					maxBlind = CurAllMaxBlind[(byte)outType];

					if (CurODDS != null)
					{
						odds = CurODDS[(byte)outType];
					}
				}
				else
				{
					minBlind = CurAllMinBlind[(byte)enOddsType.enOdds_straightSingle];
					maxBlind = CurAllMaxBlind[(byte)enOddsType.enOdds_straightSingle];
					if (CurODDS != null)
					{
						odds = CurODDS[(byte)enOddsType.enOdds_straightSingle];
					}
				}

				m_FloatingBox.Show(pos, minBlind, maxBlind, odds, isVertical);
			}
			
		}
		internal void CloseFLoatBoxWillChipsPressUp()
		{
			if (m_FloatingBox)
				m_FloatingBox.Close();
		}
        #region HistoryDetail


        /// <summary>
        /// Prepares the detail panel, then requests the detail as cmd 15; ProcessHistoryDetail
        /// fills the panel.
        /// </summary>
        public void SendHistoryDetail(int periode, string type, int uniqueid)
        {
            mHistoryDetail.Init(periode, type);

            RouletteProto.CS_SUBS_QUERY_HISTORY_DETAIL chis = new RouletteProto.CS_SUBS_QUERY_HISTORY_DETAIL();
            chis.historyUniqueId = uniqueid;
            string JsonStr = JsonUtility.ToJson(chis);
            UIManager.SendGameMessage(MessageCmd.CMD_GAME_MESSAGE, CurGameId, 15, JsonStr);
        }


        private void ProcessHistoryDetail(RouletteProto.SC_SUBS_QUERY_HISTORY_Detail spData)
        {
            // A reply without a bet list leaves the panel as Init left it.
            if (spData.betLists == null)
                return;
            mHistoryDetail.SetData(spData.betLists, spData.ball, spData.gameId);
        }
        #endregion
        #region exit

        //退出游戏 重置 UI 相关的信息
        private void HideResult()
        {
            mResultScp.Hide();
        }



        #endregion

        #region RouletteProto

        /// <summary>
        /// Another player's confirm only raises the table-wide totals. A local confirm drops the
        /// pending set and stores the confirmed bets. It deducts them from the balance and resets
        /// the running total to 0.
        /// </summary>
        private void ProcessConfirmBet(RouletteProto.SC_SUBS_SEND_BET_CONFIRM info)
        {
            if (info.playerid.CompareTo(LMMonoSingleton<LoginManager>.GetInstance().mAccountBaseInfo.id) != 0)
            {
                foreach (var item in info.betConfirm)
                {
                    var index = TransformBetTypeIndex((enOddsType)item.betType, item.betStart);
                    SaveTotalConfmFromOneBet(item);
                }
                return;
            }

            ClearUnConfirmBet();
            foreach (var item in info.betConfirm)
            {
                CurConfirmBetChips += item.betCount;
                // CurTotalJotten starts from the baseline restored by ClearUnConfirmBet: 10000
                // with confirms of 300 and 200 gives 9500, which becomes the new baseline.
                CurTotalJotten -= item.betCount;
                SaveBetDicFormOneBet(false, item);
            }


            mTableButtonsScp.SetEndBetButtonShow();
            CurTotalChips = 0;

            CurPlayerInfo.jetton = CurTotalJotten;
            ResetPlayerInfoText();
            ShowTips(mArtFontBetConfirmSpt, 2f);
            LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(Gm_Res.Audio.ROULETTE_BETCONFIRM));

            // 历史记录信息 更改 需要重新请求历史消息
            if (mDataBaseScp.CurPageIsHistory)
            {
                SendDataRequest("历史");
            }

        }


        #endregion
    }
}
