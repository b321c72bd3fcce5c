/*
 * Renders one seat at a 3D table: its chair number, name, chip text, head texture, fold/not-ready
 * mask, dealer marker and head countdown ring. Seat data comes in three shapes. A live room member
 * is stored in _playerInfo and decides what a click does. A game-state chair status only updates
 * the text and mask. A history member feeds the review (roll) page. An empty seat shows either an
 * invite or a sit-down button, chosen by _playerMode. Clicking a seat opens the player's detail
 * panel, runs the invite action, or checks the account's coins against the room minimum before
 * opening the take-coin page. Methods ending in 3D forward to their plain counterparts.
 */
using UnityEngine;
using System.Text;
using UnityEngine.UI;
using DG.Tweening;

namespace PointGame
{
	internal sealed class Point3DPlayerInfo : MonoBehaviour {

        /// <summary>
        /// Seat index, zero-based; -1 until Init or a room member sets it, and passed to the
        /// take-coin page on sit-down.
        /// </summary>
        private int _chairId = -1;


        #region 场景物体
        
        [SerializeField] Material m_HeadMaterial;       //头
        [SerializeField] TextMesh m_NameText;           //玩家名字
        [SerializeField] TextMesh m_ChipText;           //玩家金币
        [SerializeField] TextMesh m_ChairText;          //玩家座位
        [SerializeField] TextMesh m_SpecialForHistoryText;

        [SerializeField] GameObject m_SitdownGo;        //坐下
        [SerializeField] GameObject m_InviteGo;         //邀请好友
        [SerializeField] GameObject m_HeadGo;           //头
        [SerializeField] GameObject m_DGo;           //庄
        [SerializeField] GameObject m_HeadBlackMaskGo;  //玩家头上的隐藏面板（ bFold==true || bReady==false ）
        [SerializeField] GameObject m_ClickInUIRootGo;  //用于UI上的点击响应

        [SerializeField] Point3DPlayerHeadMask m_HeadMaskScp;

        [SerializeField] UIPointPlayerResult m_SpecialForHisResult;//回顾里显示玩家的 特殊牌型

        #endregion


        /// <summary>
        /// Decides what an empty seat offers: Game shows the invite button, Watch the sit-down
        /// button.
        /// </summary>
        private battleplayermode _playerMode;
        /// <summary>
        /// The seated room member, or null for an empty seat; OnInfoClick branches on it and the
        /// detail panel receives it.
        /// </summary>
        private ClientProto.RoomMember _playerInfo;

        /// <summary>
        /// 每局玩家情况
        /// </summary>
        /// <param name="info"></param>
        internal void SetUIDataInRollPage(DominoProto.hisMemberInfo info)
        {
            // Clears invite, sit-down, head and both texts first, so only the parts set below
            // remain visible.
            OnEventHeadInfoHide();
         
            if (m_ChairText != null)
            {
                // Chair ids are zero-based while the label is one-based: iChairId 0 shows "1".
                m_ChairText.text = (info.iChairId + 1).ToString();
            }

            // A betState of 1 is treated as a fold: the head is darkened and the history text
            // reads FOLD.
            if(info.betState == 1)
            {
                OnEventHeadBlackMask_Show(true);
           
                if (m_SpecialForHistoryText != null)
                {
                    m_SpecialForHistoryText.text = "FOLD";
                }
                
            }
            else
            {
                OnEventHeadBlackMask_Show(false);
                if (m_SpecialForHistoryText != null)
                    m_SpecialForHistoryText.text = string.Empty;
            }

            // An empty history seat shows only the invite button and returns before the special
            // hand result is considered.
            if (!info.bIsSet)
            {
                if (m_InviteGo != null)
                {
                    m_InviteGo.SetActive(true);
                }
                return;
            }
            else
            {
                if (m_NameText != null)
                {
                    m_NameText.text = info.name;
                }

                if (m_ChipText != null)
                {
                    // Chip text is the win amount, plus a second line built from the localised fee
                    // template with {MONEY} replaced, only when the fee is positive.
                    StringBuilder sb = new StringBuilder();
                    sb.Append(GameHelper.GetMoneyStr(info.winJetton));
                    if (info.feeJetton > 0)
                    {
                        sb.Append("\n");
                        sb.Append(LMMonoSingleton<LocManager>.GetInstance().GetText(LocKey.KEY_GAME5_FEE).Replace("{MONEY}", GameHelper.GetMoneyStr(info.feeJetton)));
                    }

                    m_ChipText.text = sb.ToString();
                }

                if (m_HeadMaterial != null)
                {
                    m_HeadMaterial.mainTexture = GetHeadTexture(info.icon);
                }

                if (m_HeadGo != null)
                {
                    m_HeadGo.SetActive(true);
                }
            }


            if (m_SpecialForHisResult != null)
            {
                // The hand-level label is shown only for a positive win; otherwise the panel is
                // left as it was, so ResetSpecialResult is what clears it between rounds.
                if(info.winJetton > 0)
                {
                    string levelName = PointCard.GetCardLevelName(info.handCards);
                    m_SpecialForHisResult.SetUIInRollPage(true, levelName);
                }
            }
        }
  
        //***********************************************
        // Event
        //***********************************************

        void OnEventOnChairBtnClick()
        {
            ClientProto.SC_CMD_ROOM_ENTER_body roomData = LMMonoSingleton<LobbyManager>.GetInstance().mEnterRes;
            // Room limits come from the JSON in the room's private settings received on room
            // entry.
            DominoProto.FixRoomTexasInfo info = JsonUtility.FromJson<DominoProto.FixRoomTexasInfo>(roomData.roomInfo.fixRoomPrivate);

            // Below the room minimum, only a tip is shown and no page opens.
            if (LMMonoSingleton<LoginManager>.GetInstance().GetAccountBaseInfo().coin < info.minGold)
            {
                RootForPointGame.GetInstance().AddTopTipPage(LMMonoSingleton<LocManager>.GetInstance().GetText(LocKey.KEY_GAME5_SITDOWN_MONEY_NOT_ENOUGH));
                return;
            }

            Debug.Log("坐下:" + _chairId);
            LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(SoundConfigure.DOMINO_CLICK));

            long coin = LMMonoSingleton<LoginManager>.GetInstance().GetAccountBaseInfo().coin;
            // Opens the take-coin page seeded with the account's coins, the room's minimum and
            // maximum, and this seat's id.
            GameObject uiBankPage = UIManager.ShowUI("UITakeCoinPage", false);
            if (uiBankPage != null)
            {
                UITakeCoinPage takeCoinPage = uiBankPage.GetComponent<UITakeCoinPage>();
                if (takeCoinPage != null)
                {
                    takeCoinPage.InitCarryMoney(coin, info.minGold, info.maxGold, roomData.gameid, LMMonoSingleton<LobbyManager>.GetInstance().mEnterRes.roomid, 1, _chairId, true, 0L);
                }
            }


            //保存当前操作的SitClick位置
            if (int.TryParse(gameObject.name, out RootForPointGame.GetInstance().mCurSitNum))
            {
                // Reached only when the object name parses as an integer; on failure TryParse
                // still writes 0 into mCurSitNum.
                print("cur Click is " + RootForPointGame.GetInstance().mCurSitNum);
            }
        }

        void OnEventInfoClick()
        {
            LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(SoundConfigure.DOMINO_CLICK));

            // If the detail page is already on top it is refreshed with no argument; otherwise
            // every detail panel under the current page receives this seat's member, which may be
            // null.
            if ("UIPointInfoDetailPage".Equals(UIManager.GetCurKey()))
            {
                GameObject goPage = UIManager.GetPage("UIPointInfoDetailPage");
                if (goPage != null)
                {
                    InfoDetailForPointGame infoPanel = goPage.GetComponent<InfoDetailForPointGame>();
                    if (infoPanel != null)
                    {
                        infoPanel.SetUIData();
                    }
                }
            }
            else
            {
                GameObject goCurPop = UIManager.GetPage(UIManager.GetCurKey());
                if (goCurPop != null)
                {
                    InfoDetailForPointGame[] infoPopArr = goCurPop.GetComponentsInChildren<InfoDetailForPointGame>();
                    if (infoPopArr != null)
                    {
                        foreach (InfoDetailForPointGame infoPanel in infoPopArr)
                        {
                            if (infoPanel != null)
                            {
                                infoPanel.SetUIData(_playerInfo);
                            }
                        }
                    }
                }
            }
        }
        

        /// <summary>
        /// Makes the seat and its UI click target visible for the review view; SetUIOutRollState
        /// undoes both.
        /// </summary>
        internal void SetUIInRollState()
        {
            gameObject.SetActive(true);
         
            if (m_ClickInUIRootGo != null)
            {
                m_ClickInUIRootGo.SetActive(true);
            }
        }
        /// <summary>
        /// Re-renders with the stored member; the argument's type picks the RoomMember overload of
        /// SetUI.
        /// </summary>
        internal void SetUIMode(battleplayermode mode)
        {
            _playerMode = mode;
            SetUI(_playerInfo);
        }

        /// <summary>
        /// Resets the seat to empty under the current mode, so SetUIMode should run first if the
        /// mode is changing.
        /// </summary>
        internal void Init(int number)
        {
            _chairId = number;
            _playerInfo = null;

            OnEventHeadInfoHide();
            OnEventResetPostion();
            OnEventHeadBlackMask_Show(false);

            if (m_ChairText != null)
            {
                m_ChairText.text = (number + 1).ToString();
            }

            // Init offers nothing for modes other than Game and Watch, while OnEventSetInfo with a
            // null member falls back to sit-down.
            if (_playerMode == battleplayermode.enPlayerMode_Game)
            {
                if (m_InviteGo != null)
                {
                    m_InviteGo.SetActive(true);
                }
            }
            else if (_playerMode == battleplayermode.enPlayerMode_Watch)
            {
                if (m_SitdownGo != null)
                {
                    m_SitdownGo.SetActive(true);
                }
            }

        }

        internal void Init3D(int number)
        {
            Init(number);
        }

        internal void SetUIMode3D(battleplayermode mode)
        {
            _playerMode = mode;
            SetUI(_playerInfo);
        }

        /// <summary>
        /// Resetting the head mask stops and hides any running countdown ring.
        /// </summary>
        internal void OnEventResetPostion()
        {
            if (m_HeadMaskScp != null)
            {
                m_HeadMaskScp.OnEventReset();
            }
        }


        //***********************************************
        // UI
        //***********************************************

        void OnEventHeadInfoHide()
        {
            // Returns the seat to a blank state, with dashes in the name and chip texts.
            if (m_InviteGo != null)
            {
                m_InviteGo.SetActive(false);
            }

            if (m_SitdownGo != null)
            {
                m_SitdownGo.SetActive(false);
            }

            if (m_HeadGo != null)
            {
                m_HeadGo.SetActive(false);
            }

            if (m_NameText != null)
            {
                m_NameText.text = "-";
            }
            if (m_ChipText != null)
            {
                m_ChipText.text = "-";
            }
        }

        internal void OnEventHeadBlackMask_Show(bool show)
        {
            if (m_HeadBlackMaskGo != null)
            {
                m_HeadBlackMaskGo.SetActive(show);
            }
        }

        /// <summary>
        /// Three lines: total, "+" and the gained amount, then the fee line, which appears even
        /// when the fee is 0; for example 1000, 200, 10 gives totals, +200 and the fee text.
        /// </summary>
        internal void ChangeWinMoney(long winMoney, long diffMoney, long fee)
        {
            if (m_ChipText != null)
            {
                StringBuilder sb = new StringBuilder();
                sb.Append(GameHelper.GetMoneyStr(winMoney));
                sb.Append("\n");
                sb.Append("+");
                sb.Append(GameHelper.GetMoneyStr(diffMoney));
                sb.Append("\n");
                string feeStr = GameHelper.GetMoneyStr(fee);
                sb.Append(LMMonoSingleton<LocManager>.GetInstance().GetText(LocKey.KEY_GAME5_FEE).Replace("{MONEY}", feeStr));
                m_ChipText.text = sb.ToString();
            }
        }

        /// <summary>
        /// Same three-line layout as ChangeWinMoney.
        /// </summary>
        internal void ChangeCoinNumber(long before, long value, long fee)
        {
            if (m_ChipText != null)
            {
                StringBuilder sb = new StringBuilder();
                sb.Append(GameHelper.GetMoneyStr(before));
                sb.Append("\n");
                sb.Append("+");
                sb.Append(GameHelper.GetMoneyStr(value));
                sb.Append("\n");
                string feeStr = GameHelper.GetMoneyStr(fee);
                sb.Append(LMMonoSingleton<LocManager>.GetInstance().GetText(LocKey.KEY_GAME5_FEE).Replace("{MONEY}", feeStr));
                m_ChipText.text = sb.ToString();
            }
          
        }

        /// <summary>
        /// Updates only text and mask from game state; it leaves _playerInfo, the head and the
        /// buttons untouched.
        /// </summary>
        internal void OnEventSetInfo(DominoProto.ChairStatus info)
        {
            // A null status changes nothing.
            if (info == null)
                return;

            if (m_NameText != null)
            {
                m_NameText.text = info.bIsSet ? info.playerNickName : "-";
            }

            if (m_ChipText != null)
            {
                m_ChipText.text = info.bIsSet ? GameHelper.GetMoneyStr(info.totalJetton) : "-";
            }

            // A seated player who is not playing is darkened; for an empty chair the mask keeps
            // its previous state.
            if (info.bIsSet)
            {
                OnEventHeadBlackMask_Show(!info.isPlaying);
            }

        }

        internal void SetUI(DominoProto.ChairStatus info)
        {
            OnEventSetInfo(info);
        }

        /// <summary>
        /// Same steps as SetUIDataInRollPage, with the win check folded into one condition.
        /// </summary>
        internal void OnEventHeadShow(DominoProto.hisMemberInfo info)
        {
            OnEventHeadInfoHide();
          
            if (m_ChairText != null)
            {
                m_ChairText.text = (info.iChairId + 1).ToString();
            }

            if(info.betState == 1)
            {
                OnEventHeadBlackMask_Show(true);
                if(m_SpecialForHistoryText != null)
                {
                    m_SpecialForHistoryText.text = "FOLD";
                }
            }
            else
            {
                OnEventHeadBlackMask_Show(false);
                if (m_SpecialForHistoryText != null)
                    m_SpecialForHistoryText.text = string.Empty;
            }

            if (!info.bIsSet)
            {
                if (m_InviteGo != null)
                {
                    m_InviteGo.SetActive(true);
                }
                return;
            }
            else
            {
                if (m_NameText != null)
                {
                    m_NameText.text = info.name;
                }

                if (m_ChipText != null)
                {
                    StringBuilder sb = new StringBuilder();
                    sb.Append(GameHelper.GetMoneyStr(info.winJetton));

                    if (info.feeJetton > 0)
                    {
                        sb.Append("\n");
                        sb.Append(LMMonoSingleton<LocManager>.GetInstance().GetText(LocKey.KEY_GAME5_FEE).Replace("{MONEY}", GameHelper.GetMoneyStr(info.feeJetton)));
                    }

                    m_ChipText.text = sb.ToString();
                }

                if (m_HeadMaterial != null)
                {
                    m_HeadMaterial.mainTexture = GetHeadTexture(info.icon);
                }

                if (m_HeadGo != null)
                {
                    m_HeadGo.SetActive(true);
                }
            }

            if (m_SpecialForHisResult != null && info.winJetton > 0)
            {
                string levelName = PointCard.GetCardLevelName(info.handCards);
                m_SpecialForHisResult.SetUIInRollPage(true, levelName);
            }
        }

        /// <summary>
        /// Same effect as OnEventHeadBlackMask_Show; here true means the mask is shown.
        /// </summary>
        internal void OnEventSetHeadUI_HideHead(bool show)
        {
            if (m_HeadBlackMaskGo != null)
            {
                m_HeadBlackMaskGo.SetActive(show);
            }
        }


        /// <summary>
        /// Same clearing as OnEventHeadInfoHide.
        /// </summary>
        void OnEventHeadHide()
        {
            if (m_InviteGo != null)
            {
                m_InviteGo.SetActive(false);
            }

            if (m_SitdownGo != null)
            {
                m_SitdownGo.SetActive(false);
            }

            if (m_HeadGo != null)
            {
                m_HeadGo.SetActive(false);
            }

            if (m_NameText != null)
            {
                m_NameText.text = "-";
            }
            if (m_ChipText != null)
            {
                m_ChipText.text = "-";
            }
        }


        /// <summary>
        /// Same coin check and take-coin flow as OnEventOnChairBtnClick; OnInfoClick reaches it for
        /// an empty seat outside Game mode.
        /// </summary>
        void OnEventSitdownBtnClick()
        {
            ClientProto.SC_CMD_ROOM_ENTER_body roomData = LMMonoSingleton<LobbyManager>.GetInstance().mEnterRes;
            DominoProto.FixRoomTexasInfo info = JsonUtility.FromJson<DominoProto.FixRoomTexasInfo>(roomData.roomInfo.fixRoomPrivate);

            if (LMMonoSingleton<LoginManager>.GetInstance().GetAccountBaseInfo().coin < info.minGold)
            {
                RootForPointGame.GetInstance().AddTopTipPage(LMMonoSingleton<LocManager>.GetInstance().GetText(LocKey.KEY_GAME5_SITDOWN_MONEY_NOT_ENOUGH));
                return;
            }

            Debug.Log("坐下:" + _chairId);
            LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(SoundConfigure.DOMINO_CLICK));

            long coin = LMMonoSingleton<LoginManager>.GetInstance().GetAccountBaseInfo().coin;
            GameObject uiBankPage = UIManager.ShowUI("UITakeCoinPage", false);
            if (uiBankPage != null)
            {
                UITakeCoinPage takeCoinPage = uiBankPage.GetComponent<UITakeCoinPage>();
                if (takeCoinPage != null)
                {
                    takeCoinPage.InitCarryMoney(coin, info.minGold, info.maxGold, roomData.gameid, LMMonoSingleton<LobbyManager>.GetInstance().mEnterRes.roomid, 1, _chairId, true, 0L);
                }
            }


            //保存当前操作的SitClick位置
            if (int.TryParse(gameObject.name, out RootForPointGame.GetInstance().mCurSitNum))
            {
                print("cur Click is " + RootForPointGame.GetInstance().mCurSitNum);
            }

        }

        /// <summary>
        /// Clears the member and re-renders, so the seat shows its empty-seat button for the
        /// current mode.
        /// </summary>
        internal void OnEventResetState()
        {
            _playerInfo = null;

            SetUIMode(_playerMode);
        }

        internal void SetUI(ClientProto.RoomMember info)
        {
            OnEventSetInfo(info);
        }

        /// <summary>
        /// Stores the member before rendering, so later clicks and mode changes use it.
        /// </summary>
        internal void OnEventSetInfo(ClientProto.RoomMember info)
        {
            _playerInfo = info;
            OnEventHeadInfoHide();

            if (info != null)
            {
                // The member's own chair replaces the number given to Init.
                _chairId = info.chair;

                if (m_HeadGo != null)
                {
                    m_HeadGo.SetActive(true);
                }

                if (m_HeadMaterial != null)
                {
                    m_HeadMaterial.mainTexture = GetHeadTexture(info.icon);
                }

                if (m_NameText != null)
                {
                    m_NameText.text = info.name;
                }

                OnEventCoinNumber(info.jetton);

                // A member who is not ready is darkened.
                OnEventSetHeadUI_HideHead(!info.bReady);
            }
            else
            {
                // An empty seat in Game mode offers an invite; every other mode offers sit-down.
                if (_playerMode == battleplayermode.enPlayerMode_Game)
                {
                    if (m_InviteGo != null)
                    {
                        m_InviteGo.SetActive(true);
                    }
                }
                else if (_playerMode == battleplayermode.enPlayerMode_Watch)
                {
                    if (m_SitdownGo != null)
                    {
                        m_SitdownGo.SetActive(true);
                    }
                }
                else
                {
                    if (m_SitdownGo != null)
                    {
                        m_SitdownGo.SetActive(true);
                    }
                }

                // An empty seat never keeps the darkening mask.
                OnEventSetHeadUI_HideHead(false);
            }
        }
        internal void OnEventResetPostion3D()
        {
            if (m_HeadMaskScp != null)
            {
                m_HeadMaskScp.OnEventReset();
            }
        }

        /// <summary>
        /// Clears the hand-level label that the history methods set only on a win.
        /// </summary>
        internal void ResetSpecialResult()
        {
            if (m_SpecialForHisResult != null)
            {
                m_SpecialForHisResult.ResetUI();
            }
        }

        internal void ResetSpecialResult3D()
        {
            ResetSpecialResult();
        }

        /// <summary>
        /// Plays the click sound and logs; no invite request is made here.
        /// </summary>
        void OnEventInviteBtnClick()
        {
            LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(SoundConfigure.DOMINO_CLICK));
            Debug.Log("邀请好友");
        }

        void Start()
        {
        }

         void Update()
        {
         
        }


        /// <summary>
        /// Head texture is looked up from the member's icon string through the game root.
        /// </summary>
        private Texture GetHeadTexture(string url)
        {
            return RootForPointGame.GetInstance().GetNewPlayerHeadIconful(url);
        }

        internal void OnEventCoinNumber(long coin)
        {
            if (m_ChipText != null)
            {
                m_ChipText.text = GameHelper.GetMoneyStr(coin);
            }
        }

        internal void OnEventCoinNumber3D(long coin)
        {
            OnEventCoinNumber(coin);
        }

        /// <summary>
        /// Same steps as OnEventResetState.
        /// </summary>
        internal void OnEventResetRollState()
        {
            _playerInfo = null;

            SetUIMode(_playerMode);
        }

        /// <summary>
        /// Same routing as OnEventInfoClick.
        /// </summary>
        void OnEventInfoClick3D()
        {
            LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(SoundConfigure.DOMINO_CLICK));

            if ("UIPointInfoDetailPage".Equals(UIManager.GetCurKey()))
            {
                GameObject goPage = UIManager.GetPage("UIPointInfoDetailPage");
                if (goPage != null)
                {
                    InfoDetailForPointGame infoPanel = goPage.GetComponent<InfoDetailForPointGame>();
                    if (infoPanel != null)
                    {
                        infoPanel.SetUIData();
                    }
                }
            }
            else
            {
                GameObject goCurPop = UIManager.GetPage(UIManager.GetCurKey());
                if (goCurPop != null)
                {
                    InfoDetailForPointGame[] infoPopArr = goCurPop.GetComponentsInChildren<InfoDetailForPointGame>();
                    if (infoPopArr != null)
                    {
                        foreach (InfoDetailForPointGame infoPanel in infoPopArr)
                        {
                            if (infoPanel != null)
                            {
                                infoPanel.SetUIData(_playerInfo);
                            }
                        }
                    }
                }
            }
        }

        internal void SetUIInRollState3D()
        {
            SetUIInRollState();
        }

        internal void SetUIOutRollState()
        {
            gameObject.SetActive(false);

            if (m_ClickInUIRootGo != null)
            {
                m_ClickInUIRootGo.SetActive(false);
            }
        }

        internal void SetUIOutRollState3D()
        {
            SetUIOutRollState();
        }

        public void OnHeadClick()
        {
            OnInfoClick();
        }

        /// <summary>
        /// An occupied seat opens the detail panel; an empty seat invites in Game mode and
        /// otherwise starts sit-down.
        /// </summary>
        public void OnInfoClick()
        {
            if (_playerInfo != null)
            {
                OnEventInfoClick();
            }
            else if (_playerMode == battleplayermode.enPlayerMode_Game)
            {
                OnEventInviteBtnClick();
            }
            else
            {
                OnEventSitdownBtnClick();
            }
        }

        internal void ShowDealer(bool show)
        {
            if (m_DGo != null)
            {
                m_DGo.SetActive(show);
            }
        }

        internal void ShowDealer3D(bool show)
        {
            ShowDealer(show);
        }

        /// <summary>
        /// Vector3.zero is returned when no dealer marker is assigned, which callers cannot tell
        /// apart from a marker at the origin.
        /// </summary>
        internal Vector3 GetDealerPosition()
        {
            if (m_DGo != null)
            {
                return m_DGo.transform.position;
            }
            return Vector3.zero;
        }

        internal Vector3 GetDealerPosition3D()
        {
            return GetDealerPosition();
        }

        /// <summary>
        /// Times are in milliseconds and are handed on to the head mask, which restarts its ring
        /// from them.
        /// </summary>
        internal void SetFillAmount(int leftTime, int totalTime)
        {
            if (m_HeadMaskScp != null)
            {
                m_HeadMaskScp.OnEventIconFillAmount(leftTime, totalTime);
            }
        }

        internal void SetFillAmount3D(int leftTime, int totalTime)
        {
            SetFillAmount(leftTime, totalTime);
        }
    }
}
