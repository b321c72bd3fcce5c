/*
 * Drives one seat on the point-game table. It holds the seat's identity, its running turn bet, and
 * its playing and fold flags, and it routes nearly every display call to one of two poker views:
 * the game view or the watch view, chosen by mMode. SetMode picks the mode and clears the
 * identity. SetUserInfo then resets both views and either fills the mode's view from a room member
 * or shows the invite or sit-down controls, while SetUIPosition places the seat for a 5- or 7-seat
 * table. During a hand, SetPlayerBet adds to mTurnAllChip and pushes the total to the view;
 * SetPlayerExit turns the seat back into an empty one. Clicking sit-down checks the account's coin
 * against the room's minimum before it opens the take-coin page.
 */
using DG.Tweening;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace PointGame
{
    /// <summary>
    /// Many members come in pairs with different names and identical bodies, such as GetMyChip and
    /// GetPlayerChip or SetFold and SetFoldState. Callers may use either name, so a change to one
    /// body usually needs the same change in its pair.
    /// </summary>
    public class UIPointPlayer : MonoBehaviour
    {

        #region 模式字段
        /// <summary>
        /// Poker view used while mMode is enPlayerMode_Game. It may reference the same object as
        /// mUIGame4PlayerPokerWatch, and Refresh, SetPlayerExit, HasWatchPoker and the chat methods
        /// compare the two fields to detect that.
        /// </summary>
        [SerializeField]
        private UIPointPlayerPoker mUIGame4PlayerPokerGame;         //游戏玩家

        /// <summary>
        /// Poker view used while mMode is enPlayerMode_Watch. For an occupied seat SetUserInfo
        /// activates only the current mode's view; for an empty seat it hides both.
        /// </summary>
        [SerializeField]
        private UIPointPlayerPoker mUIGame4PlayerPokerWatch;        //旁观玩家

        /// <summary>
        /// Root of the occupied-seat display. SetUserInfo with a member and occupied history
        /// entries turn it on. An empty seat, SetPlayerExit and PlayerLeave turn it off.
        /// </summary>
        [SerializeField]
        private GameObject mPokerRootObj;

        /// <summary>
        /// For an empty seat in Game mode this root is shown; in Watch mode the sit-down root is
        /// shown instead. After SetUserInfo at most one of the two is active, and neither is active
        /// for an occupied seat.
        /// </summary>
        [SerializeField]
        private GameObject mInviteRootObj;                      //邀请按钮根节点

        [SerializeField]
        private GameObject mSitdownRootObj;                     //坐下按钮根节点

        /// <summary>
        /// OnEnable subscribes InviteFriendButtonHandle to this button and OnDisable removes it
        /// again.
        /// </summary>
        [SerializeField]
        private Button mInviteButton;                           //邀请按钮

        /// <summary>
        /// Clicks run SitDownHandle while the seat object is enabled. ShowSitdown sets this
        /// button's enabled flag to true.
        /// </summary>
        [SerializeField]
        private Button mSitdownButton;                          //坐下按钮

        /// <summary>
        /// Chat bubble component. Speak and ShowTalk call it directly, so it has to be assigned in
        /// the scene before any chat arrives.
        /// </summary>
        [SerializeField]
        private UIPointTalk mTalk;                            //玩家聊天信息

        [SerializeField]
        private UIPointPlayerChip mPlayerStartUpChip;                   //玩家上一次跟随的筹码

        /// <summary>
        /// Selects which poker view the mode-dependent methods use, and is changed by SetMode or
        /// ChangeMode. With a value other than Game or Watch, those methods do nothing or return 0
        /// or null.
        /// </summary>
        [SerializeField]
        private battleplayermode mMode;                           //玩家模式

        /// <summary>
        /// Server chair id. It is -1 until SetUserInfo or UpdateUserInfo assigns one, and ResetData
        /// and ResetChairID put it back to -1. SitDownHandle passes it to the take-coin page.
        /// </summary>
        private int mChairID = -1;
        /// <summary>
        /// Member id and name are copied from the room member in SetUserInfo and set to empty by
        /// ClearUserInfo.
        /// </summary>
        private string mID = string.Empty;
        private string mName = string.Empty;
        /// <summary>
        /// Table size and seat index from the last SetUIPosition or SetPosition call. Both are -1
        /// before the first call; an index of -1 means the default anchor was used.
        /// </summary>
        private int mCurRoomCount = -1;
        private int mCurPosition = -1;
        /// <summary>
        /// Room id stored by SetUserInfo and handed to the take-coin page on sit-down.
        /// </summary>
        private string mRoomID;
        /// <summary>
        /// Chips this seat has put in during the current turn. SetPlayerBet adds to it and
        /// SetTurnAllChip overwrites it. ResetBet, SetPlayerAllBet and ClearUserInfo set it to 0.
        /// </summary>
        private long mTurnAllChip;
        /// <summary>
        /// Last bet state. It holds the integer value of eTPBetState from SetPlayerBet, or a raw
        /// value from SetBetActive(int). SetBetActive() and ResetBetState set it to 0.
        /// </summary>
        private int mBetState = 0;

        [SerializeField]
        private bool mIsPlaying = false;

        [SerializeField]
        private bool isPlayerFold = false;

        [SerializeField]
        private Transform playerFivePosition;

        [SerializeField]
        private Transform playerSevenPosition;
        /// <summary>
        /// Coroutine handle that Refresh stops when it is not null.
        /// </summary>
        private Coroutine mPlayerMoveCor;
        private float PLAYER_MOVE_TIME = 0.5f;
        #endregion

        /// <summary>
        /// 是否弃牌
        /// </summary>
        public bool IsPlayerFold
        {
            get { return isPlayerFold; }
            set { isPlayerFold = value; }
        }

        /// <summary>
        /// Second name for IsPlayerFold; it reads and writes the same field.
        /// </summary>
        public bool HasFolded
        {
            get { return isPlayerFold; }
            set { isPlayerFold = value; }
        }

        public int ChairID
        {
            get { return mChairID; }
        }

        /// <summary>
        /// Returns the same chair id as ChairID; -1 means no chair is assigned.
        /// </summary>
        public int ChairIndex
        {
            get { return mChairID; }
        }

        public bool IsSelf
        {
            // The seat counts as the local player only in Game mode and only when its object is
            // named exactly "PlayerInfo_0 (0)". Renaming that object in the scene makes this false
            // for every seat.
            get { return (mMode == battleplayermode.enPlayerMode_Game && this.gameObject.name == "PlayerInfo_0 (0)"); }
        }

        public bool IsSelfPlayer
        {
            // Same test as IsSelf.
            get { return (mMode == battleplayermode.enPlayerMode_Game && this.gameObject.name == "PlayerInfo_0 (0)"); }
        }

        /// <summary>
        /// 接收下注信息
        /// </summary>
        public void Receive_state_change(long amount, long pos, long chip)
        {
        }

        /// <summary>
        /// 还原玩家初始化
        /// </summary>
        private void ResetData()
        {
            // Resets only the chair id. Identity, turn total and playing flag are cleared by
            // ClearUserInfo instead.
            mChairID = -1;
        }

        private void ResetChairID()
        {
            // Same single reset as ResetData.
            mChairID = -1;
        }

        /// <summary>
        /// 玩家操作。（头像全部熄灭）
        /// </summary>
        public void OnShowPlayerActionBg(long amount, long bet_amount, long chip)
        {

        }

        /// <summary>
        /// Clears the id, name, turn total and playing flag. Chair id, room id, fold flag and bet
        /// state keep their values. SetMode, SetPlayerExit and PlayerLeave run this.
        /// </summary>
        private void ClearUserInfo()
        {
            mID = string.Empty;
            mName = string.Empty;
            mTurnAllChip = 0;
            this.mIsPlaying = false;
        }

        /// <summary>
        /// Same reset as ClearUserInfo.
        /// </summary>
        private void ResetUserInfo()
        {
            mID = string.Empty;
            mName = string.Empty;
            mTurnAllChip = 0;
            this.mIsPlaying = false;
        }


        /// <summary>
        /// 获取玩家身上的筹码
        /// </summary>
        public long GetMyChip()
        {
            // Reads the chip count from the current mode's view. If that view is null, or the mode
            // is neither Game nor Watch, the result is 0, so a 0 does not prove the player holds
            // no chips.
            if (mMode == battleplayermode.enPlayerMode_Game)
            {
                if (mUIGame4PlayerPokerGame != null)
                {
                    return mUIGame4PlayerPokerGame.GetMyChip();
                }
            }
            else if (mMode == battleplayermode.enPlayerMode_Watch)
            {
                if (mUIGame4PlayerPokerWatch != null)
                {
                    return mUIGame4PlayerPokerWatch.GetMyChip();
                }
            }
            return 0;
        }

        /// <summary>
        /// Same lookup as GetMyChip.
        /// </summary>
        public long GetPlayerChip()
        {
            if (mMode == battleplayermode.enPlayerMode_Game)
            {
                if (mUIGame4PlayerPokerGame != null)
                {
                    return mUIGame4PlayerPokerGame.GetMyChip();
                }
            }
            else if (mMode == battleplayermode.enPlayerMode_Watch)
            {
                if (mUIGame4PlayerPokerWatch != null)
                {
                    return mUIGame4PlayerPokerWatch.GetMyChip();
                }
            }
            return 0;
        }

        void CheckBet()
        {
        }

        /// <summary>
        /// 获取是否弃牌
        /// </summary>
        /// <returns></returns>
        public bool isFolded()
        {
            return false;
        }

        void Start()
        {
        }

        void OnDestroy()
        {
            mUIGame4PlayerPokerGame = null;
            mUIGame4PlayerPokerWatch = null;
            mPokerRootObj = null;
            mInviteRootObj = null;
            mSitdownRootObj = null;
            mInviteButton = null;
            mSitdownButton = null;
            mPlayerMoveCor = null;
        }

        private void ReleaseReferences()
        {
            mUIGame4PlayerPokerGame = null;
            mUIGame4PlayerPokerWatch = null;
            mPokerRootObj = null;
            mInviteRootObj = null;
            mSitdownRootObj = null;
            mInviteButton = null;
            mSitdownButton = null;
            mPlayerMoveCor = null;
        }

        /// <summary>
        /// 获取玩家ID
        /// </summary>
        public string GetUserID()
        {
            // Empty string until SetUserInfo receives a member, and empty again after
            // ClearUserInfo.
            return mID;
        }

        public string GetID()
        {
            // Same value as GetUserID.
            return mID;
        }

        /// <summary>
        /// 获取玩家名字
        /// </summary>
        public string GetUserName()
        {
            // Empty string until a member is set, and empty again after ClearUserInfo.
            return mName;
        }

        public string GetName()
        {
            // Same value as GetUserName.
            return mName;
        }

        public void SetChipAmount(long chipAmount, bool isNewCircle = false)
        {
            // Forwards the amount together with the current mIsPlaying value, so the view receives
            // whatever playing state SetPlayingState or ClearUserInfo last left. Nothing happens
            // if the mode's view is null.
            if (mMode == battleplayermode.enPlayerMode_Game)
            {
                if (mUIGame4PlayerPokerGame != null)
                {
                    mUIGame4PlayerPokerGame.SetMyChip(chipAmount, mIsPlaying, isNewCircle);
                }
            }
            else if (mMode == battleplayermode.enPlayerMode_Watch)
            {
                if (mUIGame4PlayerPokerWatch != null)
                {
                    mUIGame4PlayerPokerWatch.SetMyChip(chipAmount, mIsPlaying, isNewCircle);
                }
            }


        }

        public void SetBetState(UIPointPlayerChip.ChipType pChipType)
        {
            // Forwards to AddBet as a raise only once this seat has a nonzero turn total. While
            // mTurnAllChip is 0 the chip type is ignored.
            if (mTurnAllChip != 0)
            {
                AddBet(pChipType, true);
            }
        }

        /// <summary>
        /// 设置弃牌
        /// </summary>
        public void SetFold()
        {
            // Shows the fold marker on the current mode's view and sets the fold flag. If that
            // view is null, the flag stays unchanged.
            if (mMode == battleplayermode.enPlayerMode_Game)
            {
                if (mUIGame4PlayerPokerGame != null)
                {
                    mUIGame4PlayerPokerGame.SetFoldActive(true);
                    IsPlayerFold = true;
                }
            }
            else if (mMode == battleplayermode.enPlayerMode_Watch)
            {
                if (mUIGame4PlayerPokerWatch != null)
                {
                    mUIGame4PlayerPokerWatch.SetFoldActive(true);
                    IsPlayerFold = true;
                }
            }
        }

        /// <summary>
        /// Same as SetFold.
        /// </summary>
        public void SetFoldState()
        {
            if (mMode == battleplayermode.enPlayerMode_Game)
            {
                if (mUIGame4PlayerPokerGame != null)
                {
                    mUIGame4PlayerPokerGame.SetFoldActive(true);
                    IsPlayerFold = true;
                }
            }
            else if (mMode == battleplayermode.enPlayerMode_Watch)
            {
                if (mUIGame4PlayerPokerWatch != null)
                {
                    mUIGame4PlayerPokerWatch.SetFoldActive(true);
                    IsPlayerFold = true;
                }
            }
        }

        public void ResetBet()
        {
            // Zeroes the turn total, so the next SetPlayerBet starts counting from its own chip
            // amount. Bet state and views are left alone.
            mTurnAllChip = 0;
        }

        public void CheckRaiseButton()
        {

        }

        public void AllInBet()
        {
            // Sends the all-in display to the current mode's view only.
            if (mMode == battleplayermode.enPlayerMode_Game)
            {
                if (mUIGame4PlayerPokerGame != null)
                {
                    mUIGame4PlayerPokerGame.AllInBet();
                }
            }
            else if (mMode == battleplayermode.enPlayerMode_Watch)
            {
                if (mUIGame4PlayerPokerWatch != null)
                {
                    mUIGame4PlayerPokerWatch.AllInBet();
                }
            }
        }

        /// <summary>
        /// Same as AllInBet.
        /// </summary>
        public void AllIn()
        {
            if (mMode == battleplayermode.enPlayerMode_Game)
            {
                if (mUIGame4PlayerPokerGame != null)
                {
                    mUIGame4PlayerPokerGame.AllInBet();
                }
            }
            else if (mMode == battleplayermode.enPlayerMode_Watch)
            {
                if (mUIGame4PlayerPokerWatch != null)
                {
                    mUIGame4PlayerPokerWatch.AllInBet();
                }
            }
        }

        public void SetBetActive()
        {
            // Sets the stored bet state to 0 without touching the turn total. The overload
            // SetBetActive(int) stores the given value instead.
            mBetState = 0;
        }

        public void ResetBetState()
        {
            // Same as SetBetActive().
            mBetState = 0;
        }

        /// <summary>
        /// 设置玩家聊天信息
        /// </summary>
        public void SetChatMsg(string broadcastMsg, float lastTime = -1)
        {
            // Chat text goes to the game view only when the two view fields are different objects
            // and the mode is Game. In Watch mode the message is dropped.
            if (mUIGame4PlayerPokerGame != mUIGame4PlayerPokerWatch)
            {
                if (mMode == battleplayermode.enPlayerMode_Game)
                {
                    mUIGame4PlayerPokerGame.SetChatMsg(broadcastMsg, lastTime);
                }
            }
        }

        /// <summary>
        /// Same as SetChatMsg.
        /// </summary>
        public void ShowChatMsg(string broadcastMsg, float lastTime = -1)
        {
            if (mUIGame4PlayerPokerGame != mUIGame4PlayerPokerWatch)
            {
                if (mMode == battleplayermode.enPlayerMode_Game)
                {
                    mUIGame4PlayerPokerGame.SetChatMsg(broadcastMsg, lastTime);
                }
            }
        }

        public bool GetResultEffectState()
        {
            return false;
        }

        #region Invite
        /// <summary>
        /// 显示玩家邀请按钮面板
        /// </summary>
        public void ShowInvite(bool isShow)
        {
            // Swaps the empty-seat controls. True hides an active invite root and shows sit-down
            // through ShowSitdown; false hides an active sit-down root and shows invite. If the
            // root to hide is already inactive nothing changes, so repeating a call with the same
            // value has no effect.
            if (isShow)
            {
                if (mInviteRootObj != null && mInviteRootObj.gameObject.activeSelf)
                {
                    mInviteRootObj.gameObject.SetActive(false);

                    if (mSitdownRootObj != null)
                    {
                        ShowSitdown();
                    }
                }
            }
            else
            {
                if (mSitdownRootObj != null && mSitdownRootObj.gameObject.activeSelf)
                {
                    mSitdownRootObj.gameObject.SetActive(false);

                    if (mInviteRootObj != null)
                    {
                        mInviteRootObj.gameObject.SetActive(true);
                    }
                }
            }
        }
        #endregion
        /// <summary>
        /// 设置说话
        /// </summary>
        public void Speak(bool right, string chat, Sprite[] emotions)
        {
            // Passes the side flag, text and emoji sprites straight to the chat component.
            mTalk.CreateChat(right, chat, emotions);
        }

        public void ShowTalk(bool right, string chat, Sprite[] emotions)
        {
            // Same as Speak.
            mTalk.CreateChat(right, chat, emotions);
        }

        void InviteFriendButtonHandle()
        {
            // Plays the shared click sound, looking up its name through the localization manager,
            // then logs the click.
            LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(SoundConfigure.DOMINO_CLICK));
            Debug.Log("邀请好友");
        }

        private void OnInviteButton()
        {
            LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(SoundConfigure.DOMINO_CLICK));
            // Same sound and log as InviteFriendButtonHandle.
            Debug.Log("邀请好友");
        }

        public void OnRefresh()
        {
            // Rechecks the action buttons only for the local player's seat and only while its game
            // view is active. Other seats ignore the call.
            if (mUIGame4PlayerPokerGame != null && mUIGame4PlayerPokerGame.gameObject.activeSelf && IsSelf)
            {
                mUIGame4PlayerPokerGame.CheckButtonState();
            }
        }

        public void CheckButtonState()
        {
            // Same check as OnRefresh.
            if (mUIGame4PlayerPokerGame != null && mUIGame4PlayerPokerGame.gameObject.activeSelf && IsSelf)
            {
                mUIGame4PlayerPokerGame.CheckButtonState();
            }
        }

        /// <summary>
        /// 设置模式
        /// </summary>
        public void SetMode(battleplayermode pMode, bool pShow)
        {
            // Identity and turn total are cleared before the mode changes, so a seat switching
            // between Game and Watch does not keep the previous occupant's id or name. The child
            // views are not switched here; SetUserInfo does that for the new mode.
            ClearUserInfo();
            mMode = pMode;
            gameObject.SetActive(pShow);
        }

        public void ChangeMode(battleplayermode pMode, bool pShow)
        {
            // Same as SetMode.
            ClearUserInfo();
            mMode = pMode;
            gameObject.SetActive(pShow);
        }

        public void AddUserBet(UIPointPlayerChip.ChipType pChipType)
        {
            // Same gate as SetBetState.
            if (mTurnAllChip != 0)
            {
                AddBet(pChipType, true);
            }
        }

        public void IsTurnPlayer(bool pIsTurnPlayer)
        {
            // Uses the same swap as ShowInvite: true moves from invite to sit-down and false moves
            // from sit-down to invite. Each happens only when the root being hidden is active.
            if (pIsTurnPlayer)
            {
                if (mInviteRootObj != null && mInviteRootObj.gameObject.activeSelf)
                {
                    mInviteRootObj.gameObject.SetActive(false);

                    if (mSitdownRootObj != null)
                    {
                        ShowSitdown();
                    }
                }
            }
            else
            {
                if (mSitdownRootObj != null && mSitdownRootObj.gameObject.activeSelf)
                {
                    mSitdownRootObj.gameObject.SetActive(false);

                    if (mInviteRootObj != null)
                    {
                        mInviteRootObj.gameObject.SetActive(true);
                    }
                }
            }
        }

        public void ShowSitdown()
        {
            // Activates the sit-down root and leaves the sit-down button enabled. The money check
            // that can refuse a seat runs later, on click, in SitDownHandle.
            if (mSitdownRootObj != null)
            {
                mSitdownRootObj.gameObject.SetActive(true);
                if (LMMonoSingleton<LoginManager>.GetInstance().GetAccountBaseInfo().coin < RootForPointGame.GetInstance().GetChipsMinLimit() * 2)
                {
                    mSitdownButton.enabled = true;
                }
                else
                {
                    mSitdownButton.enabled = true;
                }
            }
        }

        public void ShowSitdownPanel()
        {
            // Same as ShowSitdown.
            if (mSitdownRootObj != null)
            {
                mSitdownRootObj.gameObject.SetActive(true);
                if (LMMonoSingleton<LoginManager>.GetInstance().GetAccountBaseInfo().coin < RootForPointGame.GetInstance().GetChipsMinLimit() * 2)
                {
                    mSitdownButton.enabled = true;
                }
                else
                {
                    mSitdownButton.enabled = true;
                }
            }
        }

        void OnDisable()
        {
            // Removing the listeners here mirrors the AddListener calls in OnEnable, so each
            // enable adds one registration and each disable removes it. Without this, toggling the
            // seat would stack duplicate click handlers.
            if (mInviteButton != null)
            {
                mInviteButton.onClick.RemoveListener(InviteFriendButtonHandle);
            }

            if (mSitdownButton != null)
            {
                mSitdownButton.onClick.RemoveListener(SitDownHandle);
            }
        }

        private void RemoveButtonListeners()
        {
            // Same removal as OnDisable.
            if (mInviteButton != null)
            {
                mInviteButton.onClick.RemoveListener(InviteFriendButtonHandle);
            }

            if (mSitdownButton != null)
            {
                mSitdownButton.onClick.RemoveListener(SitDownHandle);
            }
        }

        public void SetUIPosition(int pPos = -1, int pPlayerCounts = -1)
        {
            // A player count of -1 means the seat uses the room size reported by RootForPointGame.
            // Only sizes 5 and 7 are laid out; any other size logs an error and leaves the
            // transform where it was.
            mCurRoomCount = pPlayerCounts == -1 ? RootForPointGame.GetInstance().GetGameRoomCount() : pPlayerCounts;
            mCurPosition = pPos;
            switch (mCurRoomCount)
            {
                case 5:
                    // A missing anchor for this table size hides the whole seat object.
                    if (playerFivePosition == null)
                    {
                        gameObject.SetActive(false);
                    }
                    else
                    {
                        // Index -1 puts the seat on its own default anchor. Any other index takes
                        // the world position of the table's move point; for example,
                        // SetUIPosition(2, 5) moves to GetPlayerFiveMovePosition(2).
                        transform.position = pPos == -1 ?
                    playerFivePosition.position : RootForPointGame.GetInstance().GetPlayerFiveMovePosition(pPos).transform.position;
                    }
                    break;
                case 7:
                    // Same null-anchor rule as the 5-seat case.
                    if (playerSevenPosition == null)
                    {
                        gameObject.SetActive(false);

                    }
                    else
                    {
                        // Same choice for 7 seats; SetUIPosition(4, 7) uses
                        // GetPlayerSevenMovePosition(4).
                        transform.position = pPos == -1 ?
                    playerSevenPosition.position : RootForPointGame.GetInstance().GetPlayerSevenMovePosition(pPos).transform.position;
                    }
                    break;
                default:
                    Debug.LogError("error player postion count :" + mCurRoomCount);
                    break;
            }
            //如果数据是没有做移动版本的
            if (pPos == -1)
            {

                // Only a default-anchor placement (index -1) rebuilds both poker views for the
                // table size and playing flag; a move-point placement keeps their layout. The
                // rebuild runs even if the switch above hid the seat or logged an unknown size.
                if (mUIGame4PlayerPokerGame != null)
                {
                    mUIGame4PlayerPokerGame.ResetPokerUI(mCurRoomCount, mIsPlaying);
                }
                if (mUIGame4PlayerPokerWatch != null)
                {
                    mUIGame4PlayerPokerWatch.ResetPokerUI(mCurRoomCount, mIsPlaying);
                }
            }
        }

        public void SetPosition(int pPos = -1, int pPlayerCounts = -1)
        {
            // Same placement and rebuild rules as SetUIPosition.
            mCurRoomCount = pPlayerCounts == -1 ? RootForPointGame.GetInstance().GetGameRoomCount() : pPlayerCounts;
            mCurPosition = pPos;
            switch (mCurRoomCount)
            {
                case 5:
                    if (playerFivePosition == null)
                    {
                        gameObject.SetActive(false);
                    }
                    else
                    {
                        transform.position = pPos == -1 ?
                    playerFivePosition.position : RootForPointGame.GetInstance().GetPlayerFiveMovePosition(pPos).transform.position;
                    }
                    break;
                case 7:
                    if (playerSevenPosition == null)
                    {
                        gameObject.SetActive(false);
                    }
                    else
                    {
                        transform.position = pPos == -1 ?
                    playerSevenPosition.position : RootForPointGame.GetInstance().GetPlayerSevenMovePosition(pPos).transform.position;
                    }
                    break;
                default:
                    Debug.LogError("error player postion count :" + mCurRoomCount);
                    break;
            }
            if (pPos == -1)
            {
                if (mUIGame4PlayerPokerGame != null)
                {
                    mUIGame4PlayerPokerGame.ResetPokerUI(mCurRoomCount, mIsPlaying);
                }
                if (mUIGame4PlayerPokerWatch != null)
                {
                    mUIGame4PlayerPokerWatch.ResetPokerUI(mCurRoomCount, mIsPlaying);
                }
            }
        }

        public void SendCard1()
        {
            // Looks up the send-card animation of the current mode's view on each call. If there
            // is none, the deal step is skipped.
            UIPointSendCardAnimation mSendCardAnimation = GetSendCardAnimationComponent();
            if (mSendCardAnimation != null)
            {
                mSendCardAnimation.Update2SendCard();
            }
        }

        public void BackCard1()
        {
            // Plays the back-card step of the same animation; BackCard2 does the same.
            UIPointSendCardAnimation mSendCardAnimation = GetSendCardAnimationComponent();
            if (mSendCardAnimation != null)
            {
                mSendCardAnimation.Update2BackCard();
            }
        }

        public void BackCard2()
        {
            // Same as BackCard1.
            UIPointSendCardAnimation mSendCardAnimation = GetSendCardAnimationComponent();
            if (mSendCardAnimation != null)
            {
                mSendCardAnimation.Update2BackCard();
            }
        }

        /// <summary>
        /// 设置自己的信息界面
        /// </summary>
        public void SetSelfInfo()
        {
            // Sets the fold flag when the current mode's view exists. The view itself is not
            // changed.
            if (mMode == battleplayermode.enPlayerMode_Game)
            {
                if (mUIGame4PlayerPokerGame != null)
                {
                    IsPlayerFold = true;
                }
            }
            else if (mMode == battleplayermode.enPlayerMode_Watch)
            {
                if (mUIGame4PlayerPokerWatch != null)
                {
                    IsPlayerFold = true;
                }
            }

        }

        /// <summary>
        /// 让玩家离开
        /// </summary>
        public void SetPlayerExit(long iTurnJetton)
        {
            // Turns an occupied seat back into an empty one. The empty-seat controls follow the
            // same mode rule as SetUserInfo with a null member: Game shows invite and Watch shows
            // sit-down.
            mIsPlaying = false;
            //玩家根对象
            if (mPokerRootObj != null)
            {
                mPokerRootObj.gameObject.SetActive(false);
            }

            if (mMode == battleplayermode.enPlayerMode_Game)
            {
                if (mInviteRootObj != null)
                {
                    mInviteRootObj.gameObject.SetActive(true);
                }

                if (mSitdownRootObj != null)
                {
                    mSitdownRootObj.gameObject.SetActive(false);
                }
            }
            else if (mMode == battleplayermode.enPlayerMode_Watch)
            {
                if (mInviteRootObj != null)
                {
                    mInviteRootObj.gameObject.SetActive(false);
                }

                if (mSitdownRootObj != null)
                {
                    this.ShowSitdown();
                }
            }

            // Cleanup runs in this order: bet-change display on both views, then identity and turn
            // total, then the watch view is reinitialised. The game view is reinitialised next,
            // but only when it is a different object, so a shared view is not initialised twice.
            // Finally the watch view is hidden.
            OnPlayerCleanUp();
            ClearUserInfo();

            // iTurnJetton is only written to the error log; it changes no state here.
            UnityEngine.Debug.LogError("iTurnJetton:" + iTurnJetton);

            if (mUIGame4PlayerPokerWatch != null)
            {
                mUIGame4PlayerPokerWatch.InitUIPlayerPoker();
            }

            if (mUIGame4PlayerPokerGame != mUIGame4PlayerPokerWatch)
            {
                mUIGame4PlayerPokerGame.InitUIPlayerPoker();
            }

            if (mUIGame4PlayerPokerWatch != null)
            {
                mUIGame4PlayerPokerWatch.gameObject.SetActive(false);
            }
        }

        public void PlayerLeave(long iTurnJetton)
        {
            // Same exit sequence as SetPlayerExit.
            mIsPlaying = false;
            if (mPokerRootObj != null)
            {
                mPokerRootObj.gameObject.SetActive(false);
            }

            if (mMode == battleplayermode.enPlayerMode_Game)
            {
                if (mInviteRootObj != null)
                {
                    mInviteRootObj.gameObject.SetActive(true);
                }

                if (mSitdownRootObj != null)
                {
                    mSitdownRootObj.gameObject.SetActive(false);
                }
            }
            else if (mMode == battleplayermode.enPlayerMode_Watch)
            {
                if (mInviteRootObj != null)
                {
                    mInviteRootObj.gameObject.SetActive(false);
                }

                if (mSitdownRootObj != null)
                {
                    this.ShowSitdown();
                }
            }

            OnPlayerCleanUp();
            ClearUserInfo();

            UnityEngine.Debug.LogError("iTurnJetton:" + iTurnJetton);

            if (mUIGame4PlayerPokerWatch != null)
            {
                mUIGame4PlayerPokerWatch.InitUIPlayerPoker();
            }

            if (mUIGame4PlayerPokerGame != mUIGame4PlayerPokerWatch)
            {
                mUIGame4PlayerPokerGame.InitUIPlayerPoker();
            }

            if (mUIGame4PlayerPokerWatch != null)
            {
                mUIGame4PlayerPokerWatch.gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// Same lookup as GetSendCardAnimationComponent; returns null when the mode's view is
        /// missing.
        /// </summary>
        public UIPointSendCardAnimation GetSendCard1()
        {
            if (mMode == battleplayermode.enPlayerMode_Game)
            {
                if (mUIGame4PlayerPokerGame != null)
                {
                    return mUIGame4PlayerPokerGame.GetSendCardComponnet();
                }
            }
            else if (mMode == battleplayermode.enPlayerMode_Watch)
            {
                if (mUIGame4PlayerPokerWatch != null)
                {
                    return mUIGame4PlayerPokerWatch.GetSendCardComponnet();
                }
            }

            return null;
        }

        /// <summary>
        /// make user info
        /// </summary>
        public void SetUserInfo(ClientProto.RoomMember pRoomMember, int pCharIDByServer, string roomId)
        {
            // Chair and room are stored, and Refresh resets both views, before the member is
            // examined. Even an empty seat therefore loses the previous hand's cards and bet
            // display.
            mChairID = pCharIDByServer;
            mRoomID = roomId;
            Refresh();
            // A non-null member occupies the seat. Its id and name are kept, the poker root is
            // shown, both empty-seat roots are hidden, and only the current mode's view is
            // activated and filled.
            if (pRoomMember != null)
            {
                mID = pRoomMember.id;
                mName = pRoomMember.name;

                //玩家根对象
                if (mPokerRootObj != null)
                {
                    mPokerRootObj.gameObject.SetActive(true);
                }

                if (mInviteRootObj != null)
                {
                    mInviteRootObj.gameObject.SetActive(false);
                }

                if (mSitdownRootObj != null)
                {
                    mSitdownRootObj.gameObject.SetActive(false);
                }

                if (mMode == battleplayermode.enPlayerMode_Game)
                {
                    if (mUIGame4PlayerPokerWatch != null)
                    {
                        mUIGame4PlayerPokerWatch.gameObject.SetActive(false);
                    }

                    if (mUIGame4PlayerPokerGame != null)
                    {
                        mUIGame4PlayerPokerGame.gameObject.SetActive(true);
                        mUIGame4PlayerPokerGame.UpdateUInfo(pRoomMember);
                        // A seated game player starts unfolded. In Watch mode the fold flag keeps
                        // its previous value.
                        IsPlayerFold = false;
                    }
                }
                else if (mMode == battleplayermode.enPlayerMode_Watch)
                {
                    if (mUIGame4PlayerPokerGame != null)
                    {
                        mUIGame4PlayerPokerGame.gameObject.SetActive(false);
                    }

                    if (mUIGame4PlayerPokerWatch != null)
                    {
                        mUIGame4PlayerPokerWatch.gameObject.SetActive(true);
                        mUIGame4PlayerPokerWatch.UpdateUInfo(pRoomMember);
                    }
                }
            }
            else
            {
                //玩家根对象
                if (mPokerRootObj != null)
                {
                    // A null member leaves the seat empty: the poker root and both views are
                    // hidden. Game mode then shows invite, and Watch mode shows sit-down through
                    // ShowSitdown.
                    mPokerRootObj.gameObject.SetActive(false);
                }

                if (mUIGame4PlayerPokerGame != null)
                {
                    mUIGame4PlayerPokerGame.gameObject.SetActive(false);
                }

                if (mUIGame4PlayerPokerWatch != null)
                {
                    mUIGame4PlayerPokerWatch.gameObject.SetActive(false);
                }


                if (mMode == battleplayermode.enPlayerMode_Game)
                {
                    if (mInviteRootObj != null)
                    {
                        mInviteRootObj.gameObject.SetActive(true);
                    }

                    if (mSitdownRootObj != null)
                    {
                        mSitdownRootObj.gameObject.SetActive(false);
                    }
                }
                else if (mMode == battleplayermode.enPlayerMode_Watch)
                {
                    if (mInviteRootObj != null)
                    {
                        mInviteRootObj.gameObject.SetActive(false);
                    }
                    if (mSitdownRootObj != null)
                    {
                        this.ShowSitdown();
                    }
                }
            }
        }

        public void UpdateUserInfo(ClientProto.RoomMember pRoomMember, int pCharIDByServer, string roomId)
        {
            // Same steps as SetUserInfo.
            mChairID = pCharIDByServer;
            mRoomID = roomId;
            Refresh();
            if (pRoomMember != null)
            {
                mID = pRoomMember.id;
                mName = pRoomMember.name;

                if (mPokerRootObj != null)
                {
                    mPokerRootObj.gameObject.SetActive(true);
                }

                if (mInviteRootObj != null)
                {
                    mInviteRootObj.gameObject.SetActive(false);
                }

                if (mSitdownRootObj != null)
                {
                    mSitdownRootObj.gameObject.SetActive(false);
                }

                if (mMode == battleplayermode.enPlayerMode_Game)
                {
                    if (mUIGame4PlayerPokerWatch != null)
                    {
                        mUIGame4PlayerPokerWatch.gameObject.SetActive(false);
                    }

                    if (mUIGame4PlayerPokerGame != null)
                    {
                        mUIGame4PlayerPokerGame.gameObject.SetActive(true);
                        mUIGame4PlayerPokerGame.UpdateUInfo(pRoomMember);
                        IsPlayerFold = false;
                    }
                }
                else if (mMode == battleplayermode.enPlayerMode_Watch)
                {
                    if (mUIGame4PlayerPokerGame != null)
                    {
                        mUIGame4PlayerPokerGame.gameObject.SetActive(false);
                    }

                    if (mUIGame4PlayerPokerWatch != null)
                    {
                        mUIGame4PlayerPokerWatch.gameObject.SetActive(true);
                        mUIGame4PlayerPokerWatch.UpdateUInfo(pRoomMember);
                    }
                }
            }
            else
            {
                if (mPokerRootObj != null)
                {
                    mPokerRootObj.gameObject.SetActive(false);
                }

                if (mUIGame4PlayerPokerGame != null)
                {
                    mUIGame4PlayerPokerGame.gameObject.SetActive(false);
                }

                if (mUIGame4PlayerPokerWatch != null)
                {
                    mUIGame4PlayerPokerWatch.gameObject.SetActive(false);
                }

                if (mMode == battleplayermode.enPlayerMode_Game)
                {
                    if (mInviteRootObj != null)
                    {
                        mInviteRootObj.gameObject.SetActive(true);
                    }

                    if (mSitdownRootObj != null)
                    {
                        mSitdownRootObj.gameObject.SetActive(false);
                    }
                }
                else if (mMode == battleplayermode.enPlayerMode_Watch)
                {
                    if (mInviteRootObj != null)
                    {
                        mInviteRootObj.gameObject.SetActive(false);
                    }
                    if (mSitdownRootObj != null)
                    {
                        this.ShowSitdown();
                    }
                }
            }
        }

        /// <summary>
        /// 设置历史记录中的玩家信息
        /// </summary>
        public void SetHistoryInfo(DominoProto.hisMemberInfo pMemberInfo, bool pState, bool pRefresh = true)
        {
            // History display always uses the game view, whatever mMode holds, and the watch view
            // is hidden first.
            if (mUIGame4PlayerPokerWatch != null)
            {
                mUIGame4PlayerPokerWatch.gameObject.SetActive(false);
            }

            if (mUIGame4PlayerPokerGame != null)
            {
                mUIGame4PlayerPokerGame.gameObject.SetActive(true);
            }

            // bIsSet marks an occupied seat in the history record. If set, the poker root is shown
            // and the record, state and refresh flag go to the game view. If not set, invite is
            // shown and the view's history is cleared.
            if (pMemberInfo.bIsSet)
            {
                if (mPokerRootObj != null)
                {
                    mPokerRootObj.gameObject.SetActive(true);
                }

                if (mInviteRootObj != null)
                {
                    mInviteRootObj.gameObject.SetActive(false);
                }

                if (mSitdownRootObj != null)
                {
                    mSitdownRootObj.gameObject.SetActive(false);
                }

                mUIGame4PlayerPokerGame.UpdateHistoryInfo(pMemberInfo, pState, pRefresh);
            }
            else
            {
                if (mPokerRootObj != null)
                {
                    mPokerRootObj.gameObject.SetActive(false);
                }

                if (mInviteRootObj != null)
                {
                    mInviteRootObj.gameObject.SetActive(true);
                }

                if (mSitdownRootObj != null)
                {
                    mSitdownRootObj.gameObject.SetActive(false);
                }

                mUIGame4PlayerPokerGame.ClearHistoryInfo();
            }
        }

        public void ShowHistoryMember(DominoProto.hisMemberInfo pMemberInfo, bool pState, bool pRefresh = true)
        {
            // Same as SetHistoryInfo.
            if (mUIGame4PlayerPokerWatch != null)
            {
                mUIGame4PlayerPokerWatch.gameObject.SetActive(false);
            }

            if (mUIGame4PlayerPokerGame != null)
            {
                mUIGame4PlayerPokerGame.gameObject.SetActive(true);
            }

            if (pMemberInfo.bIsSet)
            {
                if (mPokerRootObj != null)
                {
                    mPokerRootObj.gameObject.SetActive(true);
                }

                if (mInviteRootObj != null)
                {
                    mInviteRootObj.gameObject.SetActive(false);
                }

                if (mSitdownRootObj != null)
                {
                    mSitdownRootObj.gameObject.SetActive(false);
                }

                mUIGame4PlayerPokerGame.UpdateHistoryInfo(pMemberInfo, pState, pRefresh);
            }
            else
            {
                if (mPokerRootObj != null)
                {
                    mPokerRootObj.gameObject.SetActive(false);
                }

                if (mInviteRootObj != null)
                {
                    mInviteRootObj.gameObject.SetActive(true);
                }

                if (mSitdownRootObj != null)
                {
                    mSitdownRootObj.gameObject.SetActive(false);
                }

                mUIGame4PlayerPokerGame.ClearHistoryInfo();
            }
        }

        private void SitDownHandle()
        {
            // Room limits come from the lobby's stored room-enter response. Its fixRoomPrivate
            // string is parsed with JsonUtility into FixRoomTexasInfo on every click.
            ClientProto.SC_CMD_ROOM_ENTER_body entermsg = LMMonoSingleton<LobbyManager>.GetInstance().mEnterRes;
            DominoProto.FixRoomTexasInfo fixInfo = UnityEngine.JsonUtility.FromJson<DominoProto.FixRoomTexasInfo>(entermsg.roomInfo.fixRoomPrivate);
            // A coin balance below the room's minGold shows a localized tip and returns before any
            // sound or page. For example, with minGold 1000 an account holding 999 is refused and
            // one holding 1000 continues.
            if (LMMonoSingleton<LoginManager>.GetInstance().GetAccountBaseInfo().coin < fixInfo.minGold)
            {
                RootForPointGame.GetInstance().AddTopTipPage(LMMonoSingleton<LocManager>.GetInstance().GetText(LocKey.KEY_GAME5_SITDOWN_MONEY_NOT_ENOUGH));
                return;
            }
            Debug.Log("坐下:" + mChairID);
            LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(SoundConfigure.DOMINO_CLICK));

            long mCoin = LMMonoSingleton<LoginManager>.GetInstance().GetAccountBaseInfo().coin;
            // Opens the take-coin page. If it has a UITakeCoinPage component, the page is given
            // the account coin, the room's min and max gold, game id, room id and this chair id;
            // the remaining arguments are passed as written.
            GameObject lastego = UIManager.ShowUI("UITakeCoinPage", false);
            if (lastego != null)
            {
                UITakeCoinPage nFatherPanel = lastego.GetComponent<UITakeCoinPage>();
                if (nFatherPanel != null)
                {
                    nFatherPanel.InitCarryMoney(mCoin, fixInfo.minGold, fixInfo.maxGold, entermsg.gameid, mRoomID, 1, mChairID, true);
                }
            }

            // The seat number comes from the object name. "PlayerInfo_0 (3)" splits on the space
            // into "(3)", loses its parentheses and parses as 3 into mCurSitNum. If parsing fails,
            // TryParse stores 0 there and nothing is printed.
            if (int.TryParse(this.gameObject.name.Split(' ')[1].Replace("(", string.Empty).Replace(")", string.Empty), out RootForPointGame.GetInstance().mCurSitNum))
            {
                print("cur Click is " + RootForPointGame.GetInstance().mCurSitNum);
            }

        }

        /// <summary>
        /// Returns the current turn total, which restarts at 0 after ResetBet, SetPlayerAllBet or
        /// ClearUserInfo.
        /// </summary>
        public long GetTotalBet()
        {
            return mTurnAllChip;
        }

        /// <summary>
        /// Same value as GetTotalBet.
        /// </summary>
        public long GetTurnAllChip()
        {
            return mTurnAllChip;
        }

        public void AddBet(UIPointPlayerChip.ChipType pChipType, bool isRaise = false)
        {
        }

        /// <summary>
        /// 玩家下注
        /// </summary>
        public void SetPlayerBet(DominoProto.eTPBetState pPokerBetState, long pChip, bool is_raise = false)
        {
            // Adds to the turn total and sends the new total, not the increment, to the view. With
            // 200 already in and pChip 50, the view receives 250. A call with pChip 0 only updates
            // the bet state and redraws.
            mTurnAllChip += pChip;
            mBetState = (int)pPokerBetState;
            if (mMode == battleplayermode.enPlayerMode_Game)
            {
                if (mUIGame4PlayerPokerGame != null)
                {
                    mUIGame4PlayerPokerGame.SetBetStateUI(pPokerBetState, mTurnAllChip, is_raise);
                }
            }
            else if (mMode == battleplayermode.enPlayerMode_Watch)
            {
                if (mUIGame4PlayerPokerWatch != null)
                {
                    mUIGame4PlayerPokerWatch.SetBetStateUI(pPokerBetState, mTurnAllChip, is_raise);
                }
            }
        }

        public void UpdatePlayerBet(DominoProto.eTPBetState pPokerBetState, long pChip, bool is_raise = false)
        {
            // Same accumulation as SetPlayerBet.
            mTurnAllChip += pChip;
            mBetState = (int)pPokerBetState;
            if (mMode == battleplayermode.enPlayerMode_Game)
            {
                if (mUIGame4PlayerPokerGame != null)
                {
                    mUIGame4PlayerPokerGame.SetBetStateUI(pPokerBetState, mTurnAllChip, is_raise);
                }
            }
            else if (mMode == battleplayermode.enPlayerMode_Watch)
            {
                if (mUIGame4PlayerPokerWatch != null)
                {
                    mUIGame4PlayerPokerWatch.SetBetStateUI(pPokerBetState, mTurnAllChip, is_raise);
                }
            }
        }

        /// <summary>
        /// 玩家走动
        /// </summary>
        public Tween PlayerMove(bool isMove, Transform targetPosition, bool isStart = false)
        {

            // With isMove true, returns the move tween from the current mode's view, or null if
            // that view is missing. With isMove false, both views get PlayerMovePosition(false,
            // null) whatever the mode, and null is returned. Callers must check for null before
            // chaining on the tween.
            if (isMove)
            {
                if (mMode == battleplayermode.enPlayerMode_Game)
                {
                    if (mUIGame4PlayerPokerGame != null)
                    {
                        return mUIGame4PlayerPokerGame.PlayerMovePosition(true, targetPosition, isStart);
                    }
                }
                else if (mMode == battleplayermode.enPlayerMode_Watch)
                {
                    if (mUIGame4PlayerPokerWatch != null)
                    {
                        return mUIGame4PlayerPokerWatch.PlayerMovePosition(true, targetPosition, isStart);
                    }
                }
            }
            else
            {
                if (mUIGame4PlayerPokerGame != null)
                {
                    mUIGame4PlayerPokerGame.PlayerMovePosition(false, null);
                }

                if (mUIGame4PlayerPokerWatch != null)
                {
                    mUIGame4PlayerPokerWatch.PlayerMovePosition(false, null);
                }
            }
            return null;
        }

        /// <summary>
        /// 重置能够下注
        /// </summary>
        public void CanBetAndReset()
        {
            // Clears the fold flag when the current mode's view exists. Bet state and turn total
            // are left alone.
            if (mMode == battleplayermode.enPlayerMode_Game)
            {
                if (mUIGame4PlayerPokerGame != null)
                {
                    IsPlayerFold = false;
                }
            }
            else if (mMode == battleplayermode.enPlayerMode_Watch)
            {
                if (mUIGame4PlayerPokerWatch != null)
                {
                    IsPlayerFold = false;
                }
            }
        }

        public Tween SetHeadImageMove(bool isMove, Transform targetPosition, bool isStart = false)
        {
            // Same as PlayerMove.
            if (isMove)
            {
                if (mMode == battleplayermode.enPlayerMode_Game)
                {
                    if (mUIGame4PlayerPokerGame != null)
                    {
                        return mUIGame4PlayerPokerGame.PlayerMovePosition(true, targetPosition, isStart);
                    }
                }
                else if (mMode == battleplayermode.enPlayerMode_Watch)
                {
                    if (mUIGame4PlayerPokerWatch != null)
                    {
                        return mUIGame4PlayerPokerWatch.PlayerMovePosition(true, targetPosition, isStart);
                    }
                }
            }
            else
            {
                if (mUIGame4PlayerPokerGame != null)
                {
                    mUIGame4PlayerPokerGame.PlayerMovePosition(false, null);
                }

                if (mUIGame4PlayerPokerWatch != null)
                {
                    mUIGame4PlayerPokerWatch.PlayerMovePosition(false, null);
                }
            }
            return null;
        }



        /// <summary>
        /// 显示游戏面板
        /// </summary>
        public void SetShowGameResultPanel(DominoProto.CmpPlayer pCmp, int[] pCmpCards)
        {
            // Passes the compare data and card ids to the current mode's view for its result
            // display.
            if (mMode == battleplayermode.enPlayerMode_Game)
            {
                if (mUIGame4PlayerPokerGame != null)
                {
                    mUIGame4PlayerPokerGame.UpDatagameResults(pCmp, pCmpCards);
                }
            }
            else if (mMode == battleplayermode.enPlayerMode_Watch)
            {
                if (mUIGame4PlayerPokerWatch != null)
                {
                    mUIGame4PlayerPokerWatch.UpDatagameResults(pCmp, pCmpCards);
                }
            }
        }

        public void UpdateGameResult(DominoProto.CmpPlayer pCmp, int[] pCmpCards)
        {
            // Same as SetShowGameResultPanel.
            if (mMode == battleplayermode.enPlayerMode_Game)
            {
                if (mUIGame4PlayerPokerGame != null)
                {
                    mUIGame4PlayerPokerGame.UpDatagameResults(pCmp, pCmpCards);
                }
            }
            else if (mMode == battleplayermode.enPlayerMode_Watch)
            {
                if (mUIGame4PlayerPokerWatch != null)
                {
                    mUIGame4PlayerPokerWatch.UpDatagameResults(pCmp, pCmpCards);
                }
            }
        }

        /// <summary>
        /// 设置奖池比牌结果
        /// </summary>
        public void SetPotCompareResult(DominoProto.PotCmpRes pPotCmpRes)
        {
            // Forwards one pot's compare result to the current mode's view.
            if (mMode == battleplayermode.enPlayerMode_Game)
            {
                if (mUIGame4PlayerPokerGame != null)
                {
                    mUIGame4PlayerPokerGame.SetPotCompareResult(pPotCmpRes);
                }
            }
            else if (mMode == battleplayermode.enPlayerMode_Watch)
            {
                if (mUIGame4PlayerPokerWatch != null)
                {
                    mUIGame4PlayerPokerWatch.SetPotCompareResult(pPotCmpRes);
                }
            }
        }

        public void ShowPotCompareResult(DominoProto.PotCmpRes pPotCmpRes)
        {
            // Same as SetPotCompareResult.
            if (mMode == battleplayermode.enPlayerMode_Game)
            {
                if (mUIGame4PlayerPokerGame != null)
                {
                    mUIGame4PlayerPokerGame.SetPotCompareResult(pPotCmpRes);
                }
            }
            else if (mMode == battleplayermode.enPlayerMode_Watch)
            {
                if (mUIGame4PlayerPokerWatch != null)
                {
                    mUIGame4PlayerPokerWatch.SetPotCompareResult(pPotCmpRes);
                }
            }
        }

        /// <summary>
        /// 设置玩家筹码
        /// </summary>
        public void SetChip(long chipAmount, bool isNewCircle = false)
        {
            // Same as SetChipAmount: the current playing flag goes with the amount.
            if (mMode == battleplayermode.enPlayerMode_Game)
            {
                if (mUIGame4PlayerPokerGame != null)
                {
                    mUIGame4PlayerPokerGame.SetMyChip(chipAmount, mIsPlaying, isNewCircle);
                }
            }
            else if (mMode == battleplayermode.enPlayerMode_Watch)
            {
                if (mUIGame4PlayerPokerWatch != null)
                {
                    mUIGame4PlayerPokerWatch.SetMyChip(chipAmount, mIsPlaying, isNewCircle);
                }
            }
        }

        public void AddChip(long pChip)
        {
            // Shows the added chips on the current mode's view, always with the second argument
            // true.
            if (mMode == battleplayermode.enPlayerMode_Game)
            {
                if (mUIGame4PlayerPokerGame != null)
                {
                    mUIGame4PlayerPokerGame.ShowAddChip(pChip, true);
                }
            }
            else if (mMode == battleplayermode.enPlayerMode_Watch)
            {
                if (mUIGame4PlayerPokerWatch != null)
                {
                    mUIGame4PlayerPokerWatch.ShowAddChip(pChip, true);
                }
            }
        }

        public void ShowAddChip(long pChip)
        {
            // Same as AddChip.
            if (mMode == battleplayermode.enPlayerMode_Game)
            {
                if (mUIGame4PlayerPokerGame != null)
                {
                    mUIGame4PlayerPokerGame.ShowAddChip(pChip, true);
                }
            }
            else if (mMode == battleplayermode.enPlayerMode_Watch)
            {
                if (mUIGame4PlayerPokerWatch != null)
                {
                    mUIGame4PlayerPokerWatch.ShowAddChip(pChip, true);
                }
            }
        }

        /// <summary>
        /// 重置IDleInfo
        /// </summary>
        public void ResetIdleUserInfo(int pMyChairID, int pPos)
        {
            // Forwards the local player's chair id and the given position to the current mode's
            // view.
            if (mMode == battleplayermode.enPlayerMode_Game)
            {
                if (mUIGame4PlayerPokerGame != null)
                {
                    mUIGame4PlayerPokerGame.ResetIdleUserInfo(pMyChairID, pPos);
                }
            }
            else if (mMode == battleplayermode.enPlayerMode_Watch)
            {
                if (mUIGame4PlayerPokerWatch != null)
                {
                    mUIGame4PlayerPokerWatch.ResetIdleUserInfo(pMyChairID, pPos);
                }
            }

        }

        public void SetIdleUserInfo(int pMyChairID, int pPos)
        {
            // Same as ResetIdleUserInfo.
            if (mMode == battleplayermode.enPlayerMode_Game)
            {
                if (mUIGame4PlayerPokerGame != null)
                {
                    mUIGame4PlayerPokerGame.ResetIdleUserInfo(pMyChairID, pPos);
                }
            }
            else if (mMode == battleplayermode.enPlayerMode_Watch)
            {
                if (mUIGame4PlayerPokerWatch != null)
                {
                    mUIGame4PlayerPokerWatch.ResetIdleUserInfo(pMyChairID, pPos);
                }
            }
        }

        public void SetPlayerAllBet()
        {
            // Zeroes the turn total, like ResetBet.
            mTurnAllChip = 0;
        }

        /// <summary>
        /// 设置该玩家最大的筹码
        /// </summary>
        public void SetTurnAllChip(long pBet)
        {
            // Overwrites instead of adding, so it replaces whatever SetPlayerBet has accumulated.
            // The value is also written to the error log.
            UnityEngine.Debug.LogError("SetTurnChip：" + pBet);
            mTurnAllChip = pBet;
        }

        public void SetTurnChip(long pBet)
        {
            // Same as SetTurnAllChip.
            UnityEngine.Debug.LogError("SetTurnChip：" + pBet);
            mTurnAllChip = pBet;
        }

        public void SetPlayerBetChangeState()
        {
            // Resets bet-change state on both views regardless of mode. When both fields hold one
            // object, that object is reset twice.
            if (mUIGame4PlayerPokerGame != null)
            {
                mUIGame4PlayerPokerGame.ResetPlayerBetChangeState();
            }
            if (mUIGame4PlayerPokerWatch != null)
            {
                mUIGame4PlayerPokerWatch.ResetPlayerBetChangeState();
            }
        }

        public void OnPlayerCleanUp()
        {
            // Same reset as SetPlayerBetChangeState. Refresh and both exit methods call it.
            if (mUIGame4PlayerPokerGame != null)
            {
                mUIGame4PlayerPokerGame.ResetPlayerBetChangeState();
            }
            if (mUIGame4PlayerPokerWatch != null)
            {
                mUIGame4PlayerPokerWatch.ResetPlayerBetChangeState();
            }
        }

        /// <summary>
        /// 显示玩家Poker结果面板
        /// </summary>
        public void ShowGameResultPanel(bool pIsPlaying)
        {
            // Shows the result panel on the current mode's view, using the passed playing flag and
            // not mIsPlaying.
            if (mMode == battleplayermode.enPlayerMode_Game)
            {
                if (mUIGame4PlayerPokerGame != null)
                {
                    mUIGame4PlayerPokerGame.ShowGameResultPanel(pIsPlaying);
                }
            }
            else if (mMode == battleplayermode.enPlayerMode_Watch)
            {
                if (mUIGame4PlayerPokerWatch != null)
                {
                    mUIGame4PlayerPokerWatch.ShowGameResultPanel(pIsPlaying);
                }
            }
        }

        public void ShowResultPanel(bool pIsPlaying)
        {
            // Same as ShowGameResultPanel.
            if (mMode == battleplayermode.enPlayerMode_Game)
            {
                if (mUIGame4PlayerPokerGame != null)
                {
                    mUIGame4PlayerPokerGame.ShowGameResultPanel(pIsPlaying);
                }
            }
            else if (mMode == battleplayermode.enPlayerMode_Watch)
            {
                if (mUIGame4PlayerPokerWatch != null)
                {
                    mUIGame4PlayerPokerWatch.ShowGameResultPanel(pIsPlaying);
                }
            }
        }

        /// <summary>
        /// 显示玩家手牌
        /// </summary>
        public void ShowCards()
        {
            // Reveals hand cards on the current mode's view only.
            if (mMode == battleplayermode.enPlayerMode_Game)
            {
                if (mUIGame4PlayerPokerGame != null)
                {
                    mUIGame4PlayerPokerGame.ShowHandCards();
                }
            }
            else if (mMode == battleplayermode.enPlayerMode_Watch)
            {
                if (mUIGame4PlayerPokerWatch != null)
                {
                    mUIGame4PlayerPokerWatch.ShowHandCards();
                }
            }
        }

        public void ShowPlayerCards()
        {
            // Same as ShowCards.
            if (mMode == battleplayermode.enPlayerMode_Game)
            {
                if (mUIGame4PlayerPokerGame != null)
                {
                    mUIGame4PlayerPokerGame.ShowHandCards();
                }
            }
            else if (mMode == battleplayermode.enPlayerMode_Watch)
            {
                if (mUIGame4PlayerPokerWatch != null)
                {
                    mUIGame4PlayerPokerWatch.ShowHandCards();
                }
            }
        }

        /// <summary>
        /// 清除玩家的牌
        /// </summary>
        public void ClearCards()
        {
            // Clears cards on both views regardless of mode.
            if (mUIGame4PlayerPokerGame != null)
            {
                mUIGame4PlayerPokerGame.ClearCards();
            }
            if (mUIGame4PlayerPokerWatch != null)
            {
                mUIGame4PlayerPokerWatch.ClearCards();
            }
        }

        public void ClearPlayerCards()
        {
            // Same as ClearCards.
            if (mUIGame4PlayerPokerGame != null)
            {
                mUIGame4PlayerPokerGame.ClearCards();
            }
            if (mUIGame4PlayerPokerWatch != null)
            {
                mUIGame4PlayerPokerWatch.ClearCards();
            }
        }

        /// <summary>
        /// 获取玩家头像位置
        /// </summary>
        public Transform GetHeadTransform()
        {
            // Returns the head transform of the current mode's view, or null if that view is
            // missing. Callers placing effects on it must handle null.
            if (mMode == battleplayermode.enPlayerMode_Game)
            {
                if (mUIGame4PlayerPokerGame != null)
                {
                    return mUIGame4PlayerPokerGame.GetHeadTransform();
                }
            }
            else if (mMode == battleplayermode.enPlayerMode_Watch)
            {
                if (mUIGame4PlayerPokerWatch != null)
                {
                    return mUIGame4PlayerPokerWatch.GetHeadTransform();
                }
            }
            return null;
        }

        public Transform GetPlayerHeadTransform()
        {
            // Same as GetHeadTransform.
            if (mMode == battleplayermode.enPlayerMode_Game)
            {
                if (mUIGame4PlayerPokerGame != null)
                {
                    return mUIGame4PlayerPokerGame.GetHeadTransform();
                }
            }
            else if (mMode == battleplayermode.enPlayerMode_Watch)
            {
                if (mUIGame4PlayerPokerWatch != null)
                {
                    return mUIGame4PlayerPokerWatch.GetHeadTransform();
                }
            }
            return null;
        }

        public void SetPlayPlayingState(bool pIsPlaying)
        {
            // Only stores the flag. The views see it on the next SetChipAmount, SetChip or
            // default-anchor placement.
            this.mIsPlaying = pIsPlaying;
        }

        public void SetPlayingState(bool pIsPlaying)
        {
            // Same as SetPlayPlayingState.
            this.mIsPlaying = pIsPlaying;
        }

        public void SendCard2()
        {
            // Same deal step as SendCard1.
            UIPointSendCardAnimation mSendCardAnimation = GetSendCardAnimationComponent();
            if (mSendCardAnimation != null)
            {
                mSendCardAnimation.Update2SendCard();
            }
        }

        /// <summary>
        /// Returns the seat's views to their initial state in this order: move animation reset,
        /// views reinitialised, move coroutine stopped if set, bet-change display cleared.
        /// SetUserInfo runs this before applying a member.
        /// </summary>
        public void Refresh()
        {
            //重置Move动画
            ResetMoveAnimation();
            //重置UI
            if (mUIGame4PlayerPokerGame != null)
            {
                mUIGame4PlayerPokerGame.InitUIPlayerPoker();
            }

            // The watch view is skipped when it is the same object as the game view, so a shared
            // view is initialised only once.
            if (mUIGame4PlayerPokerWatch != mUIGame4PlayerPokerGame && mUIGame4PlayerPokerWatch != null)
            {
                mUIGame4PlayerPokerWatch.InitUIPlayerPoker();
            }

            if (mPlayerMoveCor != null)
            {
                // StopCoroutine is called only with a non-null handle; the field itself keeps its
                // value.
                StopCoroutine(mPlayerMoveCor);
            }
            //重置玩家下注显示
            OnPlayerCleanUp();
        }

        /// <summary>
        /// Same reset sequence as Refresh.
        /// </summary>
        public void RefreshPlayer()
        {
            ResetMoveAnimation();
            if (mUIGame4PlayerPokerGame != null)
            {
                mUIGame4PlayerPokerGame.InitUIPlayerPoker();
            }

            if (mUIGame4PlayerPokerWatch != mUIGame4PlayerPokerGame && mUIGame4PlayerPokerWatch != null)
            {
                mUIGame4PlayerPokerWatch.InitUIPlayerPoker();
            }

            if (mPlayerMoveCor != null)
            {
                StopCoroutine(mPlayerMoveCor);
            }
            OnPlayerCleanUp();
        }

        public void ResetMoveAnimation()
        {
        }

        public void ResetActionState()
        {
        }

        IEnumerator PressSendMsgCoroutine()
        {
            yield return new WaitForSeconds(1);
        }

        private IEnumerator WaitOneSecond()
        {
            yield return new WaitForSeconds(1);
        }

        /// <summary>
        /// Returns the stored bet-state integer, the same value as GetBetState.
        /// </summary>
        public int GetFoldCount()
        {
            return mBetState;
        }

        public int GetBetState()
        {
            return mBetState;
        }

        /// <summary>
        /// 是否在游戏中
        /// </summary>
        public bool GetPlayingState()
        {
            // Reads the flag only and does not check visibility; IsActivePlaying adds that check.
            return mIsPlaying;
        }

        public bool IsPlaying()
        {
            // Same as GetPlayingState.
            return mIsPlaying;
        }

        /// <summary>
        /// 是否显示并在游戏中
        /// </summary>
        public bool IsActivePlaying()
        {
            // True only when the seat object itself is active and the seat is playing. The check
            // uses activeSelf, so the state of parent objects is not considered.
            bool isActive = false;
            if (gameObject.activeSelf && mIsPlaying)
            {
                isActive = true;
            }
            return isActive;
        }

        public bool IsInGame()
        {
            // Same test as IsActivePlaying.
            bool isActive = false;
            if (gameObject.activeSelf && mIsPlaying)
            {
                isActive = true;
            }
            return isActive;
        }

        public bool HasWatchPoker()
        {
            // True when the two view fields reference different objects, including when only one
            // is assigned. False when both are the same object or both are null.
            if (mUIGame4PlayerPokerWatch != mUIGame4PlayerPokerGame)
            {
                return true;
            }
            return false;
        }

        public bool IsWatchSeparate()
        {
            // Same test as HasWatchPoker.
            if (mUIGame4PlayerPokerWatch != mUIGame4PlayerPokerGame)
            {
                return true;
            }
            return false;
        }

        void OnEnable()
        {
            // Listeners are added on every enable and removed on every disable, keeping one
            // registration each while the seat is active.
            if (mInviteButton != null)
            {
                mInviteButton.onClick.AddListener(InviteFriendButtonHandle);
            }

            if (mSitdownButton != null)
            {
                mSitdownButton.onClick.AddListener(SitDownHandle);
            }
        }

        private void AddButtonListeners()
        {
            // Same registration as OnEnable.
            if (mInviteButton != null)
            {
                mInviteButton.onClick.AddListener(InviteFriendButtonHandle);
            }

            if (mSitdownButton != null)
            {
                mSitdownButton.onClick.AddListener(SitDownHandle);
            }
        }

        /// <summary>
        /// 结果显示动画
        /// </summary>
        internal void ResultEffectPlay(int pWinState)
        {
            // Picks the view by which one is active, not by mMode. An active game view gets
            // IsSelf; otherwise an active watch view gets false. If neither is active, nothing
            // plays.
            if (mUIGame4PlayerPokerGame != null && mUIGame4PlayerPokerGame.gameObject.activeSelf)
            {
                mUIGame4PlayerPokerGame.ResultEffectPlay(IsSelf, pWinState);
            }
            else if (mUIGame4PlayerPokerWatch != null && mUIGame4PlayerPokerWatch.gameObject.activeSelf)
            {
                mUIGame4PlayerPokerWatch.ResultEffectPlay(false, pWinState);
            }
        }

        internal void PlayResultEffect(int pWinState)
        {
            // Same as ResultEffectPlay.
            if (mUIGame4PlayerPokerGame != null && mUIGame4PlayerPokerGame.gameObject.activeSelf)
            {
                mUIGame4PlayerPokerGame.ResultEffectPlay(IsSelf, pWinState);
            }
            else if (mUIGame4PlayerPokerWatch != null && mUIGame4PlayerPokerWatch.gameObject.activeSelf)
            {
                mUIGame4PlayerPokerWatch.ResultEffectPlay(false, pWinState);
            }
        }

        public void AddPlayerBet(UIPointPlayerChip.ChipType chip, bool IsState = false)
        {

        }

        public void ResetMoveTween()
        {
            // DOTween.Kill with a string id kills every tween using that id. These seven calls
            // therefore stop the Move0 to Move6 tweens of all seats, not only this one.
            DOTween.Kill("Move1");
            DOTween.Kill("Move2");
            DOTween.Kill("Move3");
            DOTween.Kill("Move4");
            DOTween.Kill("Move5");
            DOTween.Kill("Move6");
            DOTween.Kill("Move0");
        }

        public void KillMoveTween()
        {
            // Same as ResetMoveTween.
            DOTween.Kill("Move1");
            DOTween.Kill("Move2");
            DOTween.Kill("Move3");
            DOTween.Kill("Move4");
            DOTween.Kill("Move5");
            DOTween.Kill("Move6");
            DOTween.Kill("Move0");
        }

        public UIPointSendCardAnimation GetSendCardAnimationComponent()
        {
            // Returns the send-card component of the current mode's view, or null. SendCard1,
            // SendCard2, BackCard1 and BackCard2 all go through this lookup.
            if (mMode == battleplayermode.enPlayerMode_Game)
            {
                if (mUIGame4PlayerPokerGame != null)
                {
                    return mUIGame4PlayerPokerGame.GetSendCardComponnet();
                }
            }
            else if (mMode == battleplayermode.enPlayerMode_Watch)
            {
                if (mUIGame4PlayerPokerWatch != null)
                {
                    return mUIGame4PlayerPokerWatch.GetSendCardComponnet();
                }
            }
            return null;
        }

        #region Sitdown
        /// <summary>
        /// 点击坐下
        /// </summary>
        private void OnSitdownButton()
        {
            // Same steps as SitDownHandle, including the minGold check and the seat number parsed
            // from the object name. Only SitDownHandle is attached to the button in OnEnable.
            ClientProto.SC_CMD_ROOM_ENTER_body entermsg = LMMonoSingleton<LobbyManager>.GetInstance().mEnterRes;
            DominoProto.FixRoomTexasInfo fixInfo = UnityEngine.JsonUtility.FromJson<DominoProto.FixRoomTexasInfo>(entermsg.roomInfo.fixRoomPrivate);
            if (LMMonoSingleton<LoginManager>.GetInstance().GetAccountBaseInfo().coin < fixInfo.minGold)
            {
                RootForPointGame.GetInstance().AddTopTipPage(LMMonoSingleton<LocManager>.GetInstance().GetText(LocKey.KEY_GAME5_SITDOWN_MONEY_NOT_ENOUGH));
                return;
            }
            Debug.Log("坐下:" + mChairID);
            LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(SoundConfigure.DOMINO_CLICK));

            long mCoin = LMMonoSingleton<LoginManager>.GetInstance().GetAccountBaseInfo().coin;
            GameObject lastego = UIManager.ShowUI("UITakeCoinPage", false);
            if (lastego != null)
            {
                UITakeCoinPage nFatherPanel = lastego.GetComponent<UITakeCoinPage>();
                if (nFatherPanel != null)
                {
                    nFatherPanel.InitCarryMoney(mCoin, fixInfo.minGold, fixInfo.maxGold, entermsg.gameid, mRoomID, 1, mChairID, true);
                }
            }

            if (int.TryParse(this.gameObject.name.Split(' ')[1].Replace("(", string.Empty).Replace(")", string.Empty), out RootForPointGame.GetInstance().mCurSitNum))
            {
                print("cur Click is " + RootForPointGame.GetInstance().mCurSitNum);
            }

        }
        #endregion
        /// <summary>
        /// 播放自动跟注动画
        /// </summary>
        public void AutoBetAnimationPlay()
        {
        }

        public void SetBetActive(int pBet)
        {
            // Stores a raw bet-state value, which GetBetState and GetFoldCount then return.
            mBetState = pBet;
        }

        public void SetBetStateValue(int pBet)
        {
            // Same as SetBetActive(int).
            mBetState = pBet;
        }

    }
}
