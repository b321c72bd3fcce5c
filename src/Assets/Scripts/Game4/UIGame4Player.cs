/*
 * Drives one seat's view at a Texas poker table. It keeps the seated player's id, name, chair,
 * running round bet and bet state, and forwards display calls to one of two UIGame4PlayerPoker
 * panels. SetMode stores the seat mode and clears the player data. SetMember then fills or empties
 * the seat, choosing which panel and which of the poker, invite and sit-down roots are visible.
 * Most display methods branch on mMode: the game panel is called for enPlayerMode_Game, the watch
 * panel for enPlayerMode_Watch, and nothing for any other value. Many public methods have a
 * short-named twin with an identical body, so a change to one leaves its twin as it was.
 */
using UnityEngine;
using UnityEngine.UI;
public class UIGame4Player : MonoBehaviour {
	/// <summary>
	/// Panel driven while mMode is enPlayerMode_Game. It may be the very same object as
	/// mUIGame4PlayerPokerWatch, and IsBottomSeat, ResetSeat and PlayerLeave compare the two by
	/// reference.
	/// </summary>
	[SerializeField]
	private UIGame4PlayerPoker mUIGame4PlayerPokerGame;
	/// <summary>
	/// Panel driven while mMode is enPlayerMode_Watch. PlayerLeave deactivates it, and SetMember
	/// deactivates it whenever the seat is empty or in game mode.
	/// </summary>
	[SerializeField]
	private UIGame4PlayerPoker mUIGame4PlayerPokerWatch;
	/// <summary>
	/// Root shown only while the seat holds a member (SetMember with a non-null member, or history
	/// info with bIsSet). Emptying the seat hides it.
	/// </summary>
	[SerializeField]
	private GameObject mPokerRootObj;
	/// <summary>
	/// Invite and sit-down roots are switched as a pair: SetMember, SetCanSitDown and PlayerLeave
	/// never leave both active through their own steps.
	/// </summary>
	[SerializeField]
	private GameObject mInviteRootObj;
	[SerializeField]
	private GameObject mSitdownRootObj;
	/// <summary>
	/// Click listeners for both buttons are added in OnEnable and removed in OnDisable, so they are
	/// registered only while this object is enabled.
	/// </summary>
	[SerializeField]
	private Button mInviteButton;
	[SerializeField]
	private Button mSitdownButton;
	[SerializeField]
	private UIGame4Talk mTalk;
	/// <summary>
	/// Chip shown outside the panels. It is reset by InitStartUpChip, fed by AddBet and PlayerLeave
	/// with PlayerState.FOLD, and animated by MoveChipsToPot.
	/// </summary>
	[SerializeField]
	private UIGame4PlayerChip mPlayerStartUpChip;
	/// <summary>
	/// Read by nearly every forwarding method to pick a panel; only SetMode and its twin bjsq
	/// assign it.
	/// </summary>
	private on mMode;
	/// <summary>
	/// Stored by SetMember and passed to the take-coin page when the sit-down button is clicked.
	/// </summary>
	private string mRoomID;
	/// <summary>
	/// Set through SetPlaying and cleared by ResetInfo and PlayerLeave. UpdateChips passes it to
	/// the panel, and IsInHand combines it with the object's own active flag.
	/// </summary>
	private bool mIsPlaying;
	/// <summary>
	/// Returns the active mode's dealer transform, or null when that panel is unassigned or mMode
	/// matches neither mode.
	/// </summary>
	public Transform GetDealerTransform(){
		if(mMode == on.enPlayerMode_Game){
			if(mUIGame4PlayerPokerGame != null){
				return mUIGame4PlayerPokerGame.GetDealerTransform();
			}
		}else if(mMode == on.enPlayerMode_Watch){
			if(mUIGame4PlayerPokerWatch != null){
				return mUIGame4PlayerPokerWatch.GetDealerTransform();
			}
		}
		return null;
	}
	/// <summary>
	/// Holds -1 until SetMember assigns a chair.
	/// </summary>
	public int GetChairID(){
		return mChairID;
	}
	public void bjsu(bool isPlaying){
		mIsPlaying = isPlaying;
	}
	/// <summary>
	/// Same steps as SetOtherHandCards.
	/// </summary>
	public void bjtr(int[] cards, bool flag){
		// A bottom seat only produces an error log here; the cards are still applied afterwards.
		if(IsBottomSeat()){
			Debug.LogError("该Player是0的玩家:" + mChairID + ":" + mID + ":");
		}
		if(mMode == on.enPlayerMode_Game){
			if(mUIGame4PlayerPokerGame != null){
				mUIGame4PlayerPokerGame.SetSelfHandCardUi(cards,flag);
			}
		}else if(mMode == on.enPlayerMode_Watch){
			if(mUIGame4PlayerPokerWatch != null){
				mUIGame4PlayerPokerWatch.SetSelfHandCardUi(cards,flag);
			}
		}
	}
	public void MarkBestCards(TexaspokerProto.CmpPlayer player,int[] cards){
		if(mMode == on.enPlayerMode_Game){
			if(mUIGame4PlayerPokerGame != null){
				mUIGame4PlayerPokerGame.MarkBestCards(player,cards);
			}
		}else if(mMode == on.enPlayerMode_Watch){
			if(mUIGame4PlayerPokerWatch != null){
				mUIGame4PlayerPokerWatch.MarkBestCards(player,cards);
			}
		}
	}
	/// <summary>
	/// Clears only the player identity, the round bet total and the playing flag. Chair, room, bet
	/// state and panel visuals are left untouched.
	/// </summary>
	private void ResetInfo(){
		mID = string.Empty;
		mName = string.Empty;
		mTurnAllChip = 0L;
		mIsPlaying = false;
	}
	/// <summary>
	/// Always switches to the game panel whatever mMode holds, because history data is drawn only
	/// there. The bjsj twin does the same.
	/// </summary>
	public void SetHistoryInfo(TexaspokerProto.hisMemberInfo info,bool flag){
		if(mUIGame4PlayerPokerWatch != null){
			mUIGame4PlayerPokerWatch.gameObject.SetActive(false);
		}
		if(mUIGame4PlayerPokerGame != null){
			mUIGame4PlayerPokerGame.gameObject.SetActive(true);
		}
		// A set entry shows the poker root with the member's history. An unset entry shows the
		// invite root instead and calls the panel's ShowResult with no arguments.
		if(info.bIsSet){
			if(mPokerRootObj != null){
				mPokerRootObj.gameObject.SetActive(true);
			}
			if(mInviteRootObj != null){
				mInviteRootObj.gameObject.SetActive(false);
			}
			if(mSitdownRootObj != null){
				mSitdownRootObj.gameObject.SetActive(false);
			}
			mUIGame4PlayerPokerGame.SetHisMemberInfo(info,flag);
		}else{
			if(mPokerRootObj != null){
				mPokerRootObj.gameObject.SetActive(false);
			}
			if(mInviteRootObj != null){
				mInviteRootObj.gameObject.SetActive(true);
			}
			if(mSitdownRootObj != null){
				mSitdownRootObj.gameObject.SetActive(false);
			}
			mUIGame4PlayerPokerGame.ShowResult();
		}
	}
	/// <summary>
	/// Returns null under the same conditions as GetDealerTransform; PlaySendCard checks for that
	/// before playing.
	/// </summary>
	public UIGame4SendCardAnimation GetSendCardAnimation(){
		if(mMode == on.enPlayerMode_Game){
			if(mUIGame4PlayerPokerGame != null){
				return mUIGame4PlayerPokerGame.GetSendCardAni();
			}
		}else if(mMode == on.enPlayerMode_Watch){
			if(mUIGame4PlayerPokerWatch != null){
				return mUIGame4PlayerPokerWatch.GetSendCardAni();
			}
		}
		return null;
	}
	public void InitStartUpChip(){
		mPlayerStartUpChip.Init();
	}
	public void SetBetState(int betState){
		mBetState = betState;
	}
	/// <summary>
	/// Returns the seat visuals to their entry state: resets the start-up chip, calls SetInitEnter
	/// on the panels and stops both countdowns. Player data is not cleared here.
	/// </summary>
	public void ResetSeat(){
		InitStartUpChip();
		if(mUIGame4PlayerPokerGame != null){
			mUIGame4PlayerPokerGame.SetInitEnter();
		}
		// The reference test keeps SetInitEnter from running twice when both fields point at one
		// panel.
		if(mUIGame4PlayerPokerWatch != mUIGame4PlayerPokerGame && mUIGame4PlayerPokerWatch != null){
			mUIGame4PlayerPokerWatch.SetInitEnter();
		}
		StopTimeCutdown();
	}
	/// <summary>
	/// Call before SetMember. SetMember reads mMode to pick the panel, and ResetInfo here wipes any
	/// id and name stored earlier.
	/// </summary>
	public void SetMode(on mode,bool active){
		ResetInfo();
		mMode = mode;
		// Deactivating the object fires OnDisable, which removes the button listeners;
		// reactivating adds them again through OnEnable.
		this.gameObject.SetActive(active);
	}
	/// <summary>
	/// Logs every call at error level. Only the panel's chip text changes; mTurnAllChip is not
	/// touched.
	/// </summary>
	public void SetChips(long chips){
		Debug.LogError("SetChips:" + GetChairID() + ":" + chips);
		if(mMode == on.enPlayerMode_Game){
			if(mUIGame4PlayerPokerGame != null){
				mUIGame4PlayerPokerGame.SetChipsText(chips);
			}
		}else if(mMode == on.enPlayerMode_Watch){
			if(mUIGame4PlayerPokerWatch != null){
				mUIGame4PlayerPokerWatch.SetChipsText(chips);
			}
		}
	}
	/// <summary>
	/// Set from the RoomMember in SetMember and emptied by ResetInfo. Leaving a seat empty through
	/// SetMember does not clear them.
	/// </summary>
	private string mID = string.Empty;
	private string mName = string.Empty;
	public bool IsPlaying(){
		return mIsPlaying;
	}
	/// <summary>
	/// Same steps as SetCanSitDown.
	/// </summary>
	public void bjss(bool canSit){
		if(canSit){
			if(mInviteRootObj != null && mInviteRootObj.gameObject.activeSelf){
				mInviteRootObj.gameObject.SetActive(false);
				if(mSitdownRootObj != null){
					ShowSitdown();
				}
			}
		}else{
			if(mSitdownRootObj != null && mSitdownRootObj.gameObject.activeSelf){
				mSitdownRootObj.gameObject.SetActive(false);
				if(mInviteRootObj != null){
					mInviteRootObj.gameObject.SetActive(true);
				}
			}
		}
	}
	public void HideAllIn(){
		if(mMode == on.enPlayerMode_Game){
			if(mUIGame4PlayerPokerGame != null){
				mUIGame4PlayerPokerGame.HideAllInMark();
			}
		}else if(mMode == on.enPlayerMode_Watch){
			if(mUIGame4PlayerPokerWatch != null){
				mUIGame4PlayerPokerWatch.HideAllInMark();
			}
		}
	}
	/// <summary>
	/// Only masks the panel; mIsPlaying and mBetState keep their values.
	/// </summary>
	public void SetFold(){
		if(mMode == on.enPlayerMode_Game){
			if(mUIGame4PlayerPokerGame != null){
				mUIGame4PlayerPokerGame.SetMask(true);
			}
		}else if(mMode == on.enPlayerMode_Watch){
			if(mUIGame4PlayerPokerWatch != null){
				mUIGame4PlayerPokerWatch.SetMask(true);
			}
		}
	}
	void Start(){
	}
	/// <summary>
	/// Same steps as ShowWinAnimation.
	/// </summary>
	public void bjtx(long valueA, long valueB, long valueC){
		if(mMode == on.enPlayerMode_Game){
			if(mUIGame4PlayerPokerGame != null){
				mUIGame4PlayerPokerGame.ShowWinAni(valueA,valueB,valueC);
			}
		}else if(mMode == on.enPlayerMode_Watch){
			if(mUIGame4PlayerPokerWatch != null){
				mUIGame4PlayerPokerWatch.ShowWinAni(valueA,valueB,valueC);
			}
		}
	}
	public bool bjsy(){
		return mIsPlaying;
	}
	/// <summary>
	/// Same steps as ShowSitdown.
	/// </summary>
	public void bjsn(){
		if(mSitdownRootObj != null){
			mSitdownRootObj.gameObject.SetActive(true);
			if(LMMonoSingleton<LoginManager>.GetInstance().GetAccountBaseInfo().coin < (UIGame4Root.GetInstance().GetMinBuyIn() * 2)){
				mSitdownButton.enabled = true;
				mSitdownRootObj.transform.Find("jiantou").gameObject.SetActive(false);
			}else{
				mSitdownButton.enabled = true;
				mSitdownRootObj.transform.Find("jiantou").gameObject.SetActive(true);
			}
		}
	}
	/// <summary>
	/// Plays the start-up chip's action only when its Y scale equals 1 exactly, then lets the
	/// active panel show its own action.
	/// </summary>
	public void MoveChipsToPot(){
		if(mPlayerStartUpChip.transform.localScale.y == 1f){
			mPlayerStartUpChip.DoAction();
		}
		if(mMode == on.enPlayerMode_Game){
			if(mUIGame4PlayerPokerGame != null){
				mUIGame4PlayerPokerGame.ShowAction();
			}
		}else if(mMode == on.enPlayerMode_Watch){
			if(mUIGame4PlayerPokerWatch != null){
				mUIGame4PlayerPokerWatch.ShowAction();
			}
		}
	}
	/// <summary>
	/// Same steps as UpdateChips.
	/// </summary>
	public void bjtf(long chips){
		if(mMode == on.enPlayerMode_Game){
			if(mUIGame4PlayerPokerGame != null){
				mUIGame4PlayerPokerGame.UpdateChips(chips,mIsPlaying);
			}
		}else if(mMode == on.enPlayerMode_Watch){
			if(mUIGame4PlayerPokerWatch != null){
				mUIGame4PlayerPokerWatch.UpdateChips(chips,mIsPlaying);
			}
		}
	}
	/// <summary>
	/// Same steps as SetMode.
	/// </summary>
	public void bjsq(on mode,bool active){
		ResetInfo();
		mMode = mode;
		this.gameObject.SetActive(active);
	}
	/// <summary>
	/// Same steps as ShowHandCard.
	/// </summary>
	public void bjuc(float delay = 0f){
		if(mMode == on.enPlayerMode_Game){
			mUIGame4PlayerPokerGame.ShowHandCard(delay);
		}else if(mMode == on.enPlayerMode_Watch){
			mUIGame4PlayerPokerWatch.ShowHandCard(delay);
		}
	}
	public void bjtv(TexaspokerProto.CmpPlayer player, int[] cards){
		if(mMode == on.enPlayerMode_Game){
			if(mUIGame4PlayerPokerGame != null){
				mUIGame4PlayerPokerGame.MarkBestCards(player,cards);
			}
		}else if(mMode == on.enPlayerMode_Watch){
			if(mUIGame4PlayerPokerWatch != null){
				mUIGame4PlayerPokerWatch.MarkBestCards(player,cards);
			}
		}
	}
	/// <summary>
	/// Passes the current mIsPlaying value along with the chips, so SetPlaying must run first when
	/// the panel's output depends on that flag.
	/// </summary>
	public void UpdateChips(long chips){
		if(mMode == on.enPlayerMode_Game){
			if(mUIGame4PlayerPokerGame != null){
				mUIGame4PlayerPokerGame.UpdateChips(chips,mIsPlaying);
			}
		}else if(mMode == on.enPlayerMode_Watch){
			if(mUIGame4PlayerPokerWatch != null){
				mUIGame4PlayerPokerWatch.UpdateChips(chips,mIsPlaying);
			}
		}
	}
	public void ResetBetState(){
		mBetState = 0;
	}
	/// <summary>
	/// Same steps as SetMember.
	/// </summary>
	public void bjst(ClientProto.RoomMember member, int chairId, string roomId){
		mChairID = chairId;
		mRoomID = roomId;
		ResetSeat();
		if(member != null){
			mID = member.id;
			mName = member.name;
			if(mPokerRootObj != null){
				mPokerRootObj.gameObject.SetActive(true);
			}
			if(mInviteRootObj != null){
				mInviteRootObj.gameObject.SetActive(false);
			}
			if(mSitdownRootObj != null){
				mSitdownRootObj.gameObject.SetActive(false);
			}
			if(mMode == on.enPlayerMode_Game){
				if(mUIGame4PlayerPokerWatch != null){
					mUIGame4PlayerPokerWatch.gameObject.SetActive(false);
				}
				if(mUIGame4PlayerPokerGame != null){
					mUIGame4PlayerPokerGame.gameObject.SetActive(true);
					mUIGame4PlayerPokerGame.SetRoomMemberEntered(member);
				}
			}else if(mMode == on.enPlayerMode_Watch){
				if(mUIGame4PlayerPokerGame != null){
					mUIGame4PlayerPokerGame.gameObject.SetActive(false);
				}
				if(mUIGame4PlayerPokerWatch != null){
					mUIGame4PlayerPokerWatch.gameObject.SetActive(true);
					mUIGame4PlayerPokerWatch.SetRoomMemberEntered(member);
				}
			}
		}else{
			if(mPokerRootObj != null){
				mPokerRootObj.gameObject.SetActive(false);
			}
			if(mUIGame4PlayerPokerGame != null){
				mUIGame4PlayerPokerGame.gameObject.SetActive(true);
			}
			if(mUIGame4PlayerPokerWatch != null){
				mUIGame4PlayerPokerWatch.gameObject.SetActive(false);
			}
			if(mMode == on.enPlayerMode_Game){
				if(mInviteRootObj != null){
					mInviteRootObj.gameObject.SetActive(true);
				}
				if(mSitdownRootObj != null){
					mSitdownRootObj.gameObject.SetActive(false);
				}
			}else if(mMode == on.enPlayerMode_Watch){
				if(mInviteRootObj != null){
					mInviteRootObj.gameObject.SetActive(false);
				}
				if(mSitdownRootObj != null){
					ShowSitdown();
				}
			}
		}
	}
	/// <summary>
	/// Holds either the int value of the eTPBetState cast in AddBet or a raw int from SetBetState.
	/// ResetBetState and bjta set it to 0.
	/// </summary>
	private int mBetState;
	/// <summary>
	/// Zeroes only the running round total; the start-up chip display is not reset here.
	/// </summary>
	public void ClearTurnChip(){
		Debug.LogError("clearTurnChip");
		mTurnAllChip = 0L;
	}
	public void bjtm(){
		if(mMode == on.enPlayerMode_Game){
			if(mUIGame4PlayerPokerGame != null){
				mUIGame4PlayerPokerGame.ShowCardAni();
			}
		}else if(mMode == on.enPlayerMode_Watch){
			if(mUIGame4PlayerPokerWatch != null){
				mUIGame4PlayerPokerWatch.ShowCardAni();
			}
		}
	}
	/// <summary>
	/// Same steps as SetChips.
	/// </summary>
	public void bjsr(long chips){
		Debug.LogError("SetChips:" + GetChairID() + ":" + chips);
		if(mMode == on.enPlayerMode_Game){
			if(mUIGame4PlayerPokerGame != null){
				mUIGame4PlayerPokerGame.SetChipsText(chips);
			}
		}else if(mMode == on.enPlayerMode_Watch){
			if(mUIGame4PlayerPokerWatch != null){
				mUIGame4PlayerPokerWatch.SetChipsText(chips);
			}
		}
	}
	public int bjte(){
		return mBetState;
	}
	/// <summary>
	/// Stays -1 until a SetMember call. Debug logs and the take-coin page read it.
	/// </summary>
	private int mChairID = -1;
	public string GetUserID(){
		return mID;
	}
	public void bjtq(){
		if(mMode == on.enPlayerMode_Game){
			if(mUIGame4PlayerPokerGame != null){
				mUIGame4PlayerPokerGame.HideSelfCard();
			}
		}else if(mMode == on.enPlayerMode_Watch){
			if(mUIGame4PlayerPokerWatch != null){
				mUIGame4PlayerPokerWatch.HideSelfCard();
			}
		}
	}
	/// <summary>
	/// Does nothing when GetSendCardAnimation returns null.
	/// </summary>
	public void PlaySendCard(){
		UIGame4SendCardAnimation sendCardAnimation = GetSendCardAnimation();
		if(sendCardAnimation != null){
			sendCardAnimation.Play();
		}
	}
	public void bjso(){
		mPlayerStartUpChip.Init();
	}
	public void bjsj(TexaspokerProto.hisMemberInfo info, bool flag){
		if(mUIGame4PlayerPokerWatch != null){
			mUIGame4PlayerPokerWatch.gameObject.SetActive(false);
		}
		if(mUIGame4PlayerPokerGame != null){
			mUIGame4PlayerPokerGame.gameObject.SetActive(true);
		}
		if(info.bIsSet){
			if(mPokerRootObj != null){
				mPokerRootObj.gameObject.SetActive(true);
			}
			if(mInviteRootObj != null){
				mInviteRootObj.gameObject.SetActive(false);
			}
			if(mSitdownRootObj != null){
				mSitdownRootObj.gameObject.SetActive(false);
			}
			mUIGame4PlayerPokerGame.SetHisMemberInfo(info,flag);
		}else{
			if(mPokerRootObj != null){
				mPokerRootObj.gameObject.SetActive(false);
			}
			if(mInviteRootObj != null){
				mInviteRootObj.gameObject.SetActive(true);
			}
			if(mSitdownRootObj != null){
				mSitdownRootObj.gameObject.SetActive(false);
			}
			mUIGame4PlayerPokerGame.ShowResult();
		}
	}
	/// <summary>
	/// Stops the countdown on both panels regardless of mode, so a countdown started before a mode
	/// change is stopped too.
	/// </summary>
	public void StopTimeCutdown(){
		if(mUIGame4PlayerPokerGame != null){
			mUIGame4PlayerPokerGame.StopTimeCutdown();
		}
		if(mUIGame4PlayerPokerWatch != null){
			mUIGame4PlayerPokerWatch.StopTimeCutdown();
		}
	}
	/// <summary>
	/// Same steps as SetSelfHandCards.
	/// </summary>
	public void bjub(int[] cards, bool flag = false, float delay = 0f){
		if(!IsBottomSeat()){
			Debug.LogError("该Player不是0的玩家:" + mChairID + ":" + mID + ":");
		}
		if(mMode == on.enPlayerMode_Game){
			mUIGame4PlayerPokerGame.SetSelfHandCardUi(cards,flag,delay);
		}else if(mMode == on.enPlayerMode_Watch){
			mUIGame4PlayerPokerWatch.SetSelfHandCardUi(cards,flag,delay);
		}
	}
	public void bjsv(){
		if(mMode == on.enPlayerMode_Game){
			if(mUIGame4PlayerPokerGame != null){
				mUIGame4PlayerPokerGame.SetMask(true);
			}
		}else if(mMode == on.enPlayerMode_Watch){
			if(mUIGame4PlayerPokerWatch != null){
				mUIGame4PlayerPokerWatch.SetMask(true);
			}
		}
	}
	public void SetPlaying(bool isPlaying){
		mIsPlaying = isPlaying;
	}
	/// <summary>
	/// Passes straight to the talk component whatever the mode.
	/// </summary>
	public void ShowChat(bool show, string text, Sprite[] sprites){
		mTalk.ShowChat(show,text,sprites);
	}
	/// <summary>
	/// Uses the two-argument SetSelfHandCardUi with no delay. It logs an error when IsBottomSeat is
	/// true but still applies the cards.
	/// </summary>
	public void SetOtherHandCards(int[] cards,bool flag){
		if(IsBottomSeat()){
			Debug.LogError("该Player是0的玩家:" + mChairID + ":" + mID + ":");
		}
		if(mMode == on.enPlayerMode_Game){
			if(mUIGame4PlayerPokerGame != null){
				mUIGame4PlayerPokerGame.SetSelfHandCardUi(cards,flag);
			}
		}else if(mMode == on.enPlayerMode_Watch){
			if(mUIGame4PlayerPokerWatch != null){
				mUIGame4PlayerPokerWatch.SetSelfHandCardUi(cards,flag);
			}
		}
	}
	public void bjsx(bool flag){
		if(mMode == on.enPlayerMode_Game){
			if(mUIGame4PlayerPokerGame != null){
				mUIGame4PlayerPokerGame.ShowWait(flag);
			}
		}else if(mMode == on.enPlayerMode_Watch){
			if(mUIGame4PlayerPokerWatch != null){
				mUIGame4PlayerPokerWatch.ShowWait(flag);
			}
		}
	}
	public bool ljq(){
		return false;
	}
	public void bjts(){
		if(mMode == on.enPlayerMode_Game){
			if(mUIGame4PlayerPokerGame != null){
				mUIGame4PlayerPokerGame.HideAllInMark();
			}
		}else if(mMode == on.enPlayerMode_Watch){
			if(mUIGame4PlayerPokerWatch != null){
				mUIGame4PlayerPokerWatch.HideAllInMark();
			}
		}
	}
	public void bjta(){
		mBetState = 0;
	}
	/// <summary>
	/// Passes delay unchanged to the active mode's panel.
	/// </summary>
	public void ShowHandCard(float delay = 0f){
		if(mMode == on.enPlayerMode_Game){
			mUIGame4PlayerPokerGame.ShowHandCard(delay);
		}else if(mMode == on.enPlayerMode_Watch){
			mUIGame4PlayerPokerWatch.ShowHandCard(delay);
		}
	}
	/// <summary>
	/// Runs only in game mode, and only when the game and watch panels are separate objects, which
	/// is the IsBottomSeat condition.
	/// </summary>
	public void SetCardTypeAndFee(string text, float duration){
		if(mUIGame4PlayerPokerGame != mUIGame4PlayerPokerWatch && mMode == on.enPlayerMode_Game){
			mUIGame4PlayerPokerGame.SetCardTypeAndFee(text,duration);
		}
	}
	/// <summary>
	/// True exactly when the two panel fields reference different objects. Two nulls, or one shared
	/// panel, give false.
	/// </summary>
	public bool IsBottomSeat(){
		if(mUIGame4PlayerPokerWatch != mUIGame4PlayerPokerGame){
			return true;
		}
		return false;
	}
	public void bjtp(){
		UIGame4SendCardAnimation sendCardAnimation = GetSendCardAnimation();
		if(sendCardAnimation != null){
			sendCardAnimation.Play();
		}
	}
	/// <summary>
	/// Swaps the visible root only when the root being replaced is currently active. For example,
	/// canSit true while the invite root is hidden changes nothing.
	/// </summary>
	public void SetCanSitDown(bool canSit){
		if(canSit){
			if(mInviteRootObj != null && mInviteRootObj.gameObject.activeSelf){
				mInviteRootObj.gameObject.SetActive(false);
				if(mSitdownRootObj != null){
					ShowSitdown();
				}
			}
		}else{
			if(mSitdownRootObj != null && mSitdownRootObj.gameObject.activeSelf){
				mSitdownRootObj.gameObject.SetActive(false);
				if(mInviteRootObj != null){
					mInviteRootObj.gameObject.SetActive(true);
				}
			}
		}
	}
	/// <summary>
	/// Same steps as PlayerLeave.
	/// </summary>
	public void bjsm(long turnChip){
		mIsPlaying = false;
		if(mPokerRootObj != null){
			mPokerRootObj.gameObject.SetActive(false);
		}
		if(mMode == on.enPlayerMode_Game){
			if(mInviteRootObj != null){
				mInviteRootObj.gameObject.SetActive(true);
			}
			if(mSitdownRootObj != null){
				mSitdownRootObj.gameObject.SetActive(false);
			}
		}else if(mMode == on.enPlayerMode_Watch){
			if(mInviteRootObj != null){
				mInviteRootObj.gameObject.SetActive(false);
			}
			if(mSitdownRootObj != null){
				ShowSitdown();
			}
		}
		StopTimeCutdown();
		ResetInfo();
		Debug.LogError("iTurnJetton:" + turnChip);
		if(turnChip > 0L){
			mPlayerStartUpChip.UpdateInfo(PlayerState.FOLD,turnChip,true);
		}
		if(mUIGame4PlayerPokerWatch != null){
			mUIGame4PlayerPokerWatch.SetInitEnter();
		}
		if(mUIGame4PlayerPokerGame != mUIGame4PlayerPokerWatch){
			mUIGame4PlayerPokerGame.SetInitEnter();
		}
		if(mUIGame4PlayerPokerWatch != null){
			mUIGame4PlayerPokerWatch.gameObject.SetActive(false);
		}
	}
	public void bjsz(){
		Debug.LogError("clearTurnChip");
		mTurnAllChip = 0L;
	}
	/// <summary>
	/// Running total of chips bet this round. AddBet increases it, SetTurnChip overwrites it, and
	/// ClearTurnChip and ResetInfo zero it.
	/// </summary>
	private long mTurnAllChip;
	public long GetTurnChip(){
		return mTurnAllChip;
	}
	public void bjtc(int betState){
		mBetState = betState;
	}
	public void GrayHandCards(){
		if(mMode == on.enPlayerMode_Game){
			if(mUIGame4PlayerPokerGame != null){
				mUIGame4PlayerPokerGame.GrayHandCards();
			}
		}else if(mMode == on.enPlayerMode_Watch){
			if(mUIGame4PlayerPokerWatch != null){
				mUIGame4PlayerPokerWatch.GrayHandCards();
			}
		}
	}
	/// <summary>
	/// Returns the same field as GetChairID.
	/// </summary>
	public int bjsl(){
		return mChairID;
	}
	/// <summary>
	/// Drops serialized references so later calls after destruction hit the null checks in the
	/// forwarding methods.
	/// </summary>
	private void OnDestroy(){
		mUIGame4PlayerPokerGame = null;
		mUIGame4PlayerPokerWatch = null;
		mPokerRootObj = null;
		mInviteRootObj = null;
		mSitdownRootObj = null;
		mInviteButton = null;
		mSitdownButton = null;
	}
	/// <summary>
	/// When showing, returns the tween from the active mode's panel. Hiding, or an unmatched mode,
	/// returns null, so callers must test the result before chaining on it.
	/// </summary>
	public DG.Tweening.Tween SetDealer(bool show, Transform target, bool flag = false){
		if(show){
			if(mMode == on.enPlayerMode_Game){
				if(mUIGame4PlayerPokerGame != null){
					return mUIGame4PlayerPokerGame.SetDealerTransform(true,target,flag);
				}
			}else if(mMode == on.enPlayerMode_Watch){
				if(mUIGame4PlayerPokerWatch != null){
					return mUIGame4PlayerPokerWatch.SetDealerTransform(true,target,flag);
				}
			}
		}else{
			// Hiding clears the marker on both panels whatever the mode, so one left on the
			// inactive panel is removed too.
			if(mUIGame4PlayerPokerGame != null){
				mUIGame4PlayerPokerGame.SetDealerTransform(false,null,false);
			}
			if(mUIGame4PlayerPokerWatch != null){
				mUIGame4PlayerPokerWatch.SetDealerTransform(false,null,false);
			}
		}
		return null;
	}
	public void bjtw(){
		if(mUIGame4PlayerPokerGame != null){
			mUIGame4PlayerPokerGame.StopTimeCutdown();
		}
		if(mUIGame4PlayerPokerWatch != null){
			mUIGame4PlayerPokerWatch.StopTimeCutdown();
		}
	}
	/// <summary>
	/// Same steps as AddBet.
	/// </summary>
	public void bjtn(TexaspokerProto.eTPBetState betType, long chips){
		bool flag = true;
		if(mUIGame4PlayerPokerGame != null && mUIGame4PlayerPokerGame.gameObject.activeSelf){
			flag = false;
		}
		if(mUIGame4PlayerPokerWatch != null && mUIGame4PlayerPokerWatch.gameObject.activeSelf){
			flag = false;
		}
		if(flag && chips > 0L){
			mPlayerStartUpChip.UpdateInfo(PlayerState.FOLD,chips,false);
		}
		Debug.LogError("AddTurnChip：" + chips);
		mTurnAllChip += chips;
		mBetState = (int)betType;
		if(mMode == on.enPlayerMode_Game){
			if(mUIGame4PlayerPokerGame != null){
				mUIGame4PlayerPokerGame.SetPlayerActionState(betType,mTurnAllChip);
			}
		}else if(mMode == on.enPlayerMode_Watch){
			if(mUIGame4PlayerPokerWatch != null){
				mUIGame4PlayerPokerWatch.SetPlayerActionState(betType,mTurnAllChip);
			}
		}
	}
	public bool bjti(){
		return false;
	}
	/// <summary>
	/// Paired with OnDisable so each enable adds exactly one listener per button, even when SetMode
	/// toggles the object repeatedly.
	/// </summary>
	void OnEnable(){
		if(mInviteButton != null){
			mInviteButton.onClick.AddListener(OnInviteClick);
		}
		if(mSitdownButton != null){
			mSitdownButton.onClick.AddListener(OnSitdownClick);
		}
	}
	/// <summary>
	/// Stores chair and room, then runs ResetSeat before any visibility change, so the chosen panel
	/// starts from its entry state. Call SetMode first, because the branches below read mMode.
	/// </summary>
	public void SetMember(ClientProto.RoomMember member, int chairId, string roomId){
		mChairID = chairId;
		mRoomID = roomId;
		ResetSeat();
		// An occupied seat shows the poker root and only the panel for the current mode, which
		// receives the member.
		if(member != null){
			mID = member.id;
			mName = member.name;
			if(mPokerRootObj != null){
				mPokerRootObj.gameObject.SetActive(true);
			}
			if(mInviteRootObj != null){
				mInviteRootObj.gameObject.SetActive(false);
			}
			if(mSitdownRootObj != null){
				mSitdownRootObj.gameObject.SetActive(false);
			}
			if(mMode == on.enPlayerMode_Game){
				if(mUIGame4PlayerPokerWatch != null){
					mUIGame4PlayerPokerWatch.gameObject.SetActive(false);
				}
				if(mUIGame4PlayerPokerGame != null){
					mUIGame4PlayerPokerGame.gameObject.SetActive(true);
					mUIGame4PlayerPokerGame.SetRoomMemberEntered(member);
				}
			}else if(mMode == on.enPlayerMode_Watch){
				if(mUIGame4PlayerPokerGame != null){
					mUIGame4PlayerPokerGame.gameObject.SetActive(false);
				}
				if(mUIGame4PlayerPokerWatch != null){
					mUIGame4PlayerPokerWatch.gameObject.SetActive(true);
					mUIGame4PlayerPokerWatch.SetRoomMemberEntered(member);
				}
			}
		}else{
			// An empty seat hides the poker root and activates the game panel. Game mode then
			// offers the invite root, while watch mode offers the sit-down root through
			// ShowSitdown.
			if(mPokerRootObj != null){
				mPokerRootObj.gameObject.SetActive(false);
			}
			if(mUIGame4PlayerPokerGame != null){
				mUIGame4PlayerPokerGame.gameObject.SetActive(true);
			}
			if(mUIGame4PlayerPokerWatch != null){
				mUIGame4PlayerPokerWatch.gameObject.SetActive(false);
			}
			if(mMode == on.enPlayerMode_Game){
				if(mInviteRootObj != null){
					mInviteRootObj.gameObject.SetActive(true);
				}
				if(mSitdownRootObj != null){
					mSitdownRootObj.gameObject.SetActive(false);
				}
			}else if(mMode == on.enPlayerMode_Watch){
				if(mInviteRootObj != null){
					mInviteRootObj.gameObject.SetActive(false);
				}
				if(mSitdownRootObj != null){
					ShowSitdown();
				}
			}
		}
	}
	/// <summary>
	/// Hides the seat's own cards on the active mode's panel.
	/// </summary>
	public void HideSelfCard(){
		if(mMode == on.enPlayerMode_Game){
			if(mUIGame4PlayerPokerGame != null){
				mUIGame4PlayerPokerGame.HideSelfCard();
			}
		}else if(mMode == on.enPlayerMode_Watch){
			if(mUIGame4PlayerPokerWatch != null){
				mUIGame4PlayerPokerWatch.HideSelfCard();
			}
		}
	}
	/// <summary>
	/// Same steps as ResetSeat.
	/// </summary>
	public void bjsp(){
		InitStartUpChip();
		if(mUIGame4PlayerPokerGame != null){
			mUIGame4PlayerPokerGame.SetInitEnter();
		}
		if(mUIGame4PlayerPokerWatch != mUIGame4PlayerPokerGame && mUIGame4PlayerPokerWatch != null){
			mUIGame4PlayerPokerWatch.SetInitEnter();
		}
		StopTimeCutdown();
	}
	/// <summary>
	/// Uses activeSelf, so a seat whose parent is inactive can still count as in hand. For example,
	/// activeSelf true with mIsPlaying false gives false.
	/// </summary>
	public bool IsInHand(){
		bool flag = false;
		if(this.gameObject.activeSelf && mIsPlaying){
			flag = true;
		}
		return flag;
	}
	/// <summary>
	/// Same steps as GetDealerTransform.
	/// </summary>
	public Transform bjsw(){
		if(mMode == on.enPlayerMode_Game){
			if(mUIGame4PlayerPokerGame != null){
				return mUIGame4PlayerPokerGame.GetDealerTransform();
			}
		}else if(mMode == on.enPlayerMode_Watch){
			if(mUIGame4PlayerPokerWatch != null){
				return mUIGame4PlayerPokerWatch.GetDealerTransform();
			}
		}
		return null;
	}
	public void ShowCardAnimation(){
		if(mMode == on.enPlayerMode_Game){
			if(mUIGame4PlayerPokerGame != null){
				mUIGame4PlayerPokerGame.ShowCardAni();
			}
		}else if(mMode == on.enPlayerMode_Watch){
			if(mUIGame4PlayerPokerWatch != null){
				mUIGame4PlayerPokerWatch.ShowCardAni();
			}
		}
	}
	/// <summary>
	/// Empties the seat after a player leaves and shows the same invite or sit-down choice as
	/// SetMember with a null member.
	/// </summary>
	public void PlayerLeave(long turnChip){
		mIsPlaying = false;
		if(mPokerRootObj != null){
			mPokerRootObj.gameObject.SetActive(false);
		}
		if(mMode == on.enPlayerMode_Game){
			if(mInviteRootObj != null){
				mInviteRootObj.gameObject.SetActive(true);
			}
			if(mSitdownRootObj != null){
				mSitdownRootObj.gameObject.SetActive(false);
			}
		}else if(mMode == on.enPlayerMode_Watch){
			if(mInviteRootObj != null){
				mInviteRootObj.gameObject.SetActive(false);
			}
			if(mSitdownRootObj != null){
				ShowSitdown();
			}
		}
		StopTimeCutdown();
		// ResetInfo zeroes mTurnAllChip, but the turnChip argument below is separate, so the
		// leaving player's bet is still displayed.
		ResetInfo();
		Debug.LogError("iTurnJetton:" + turnChip);
		// A positive bet stays on the table as a start-up chip in FOLD state; 0 or a negative
		// value leaves the chip as it was.
		if(turnChip > 0L){
			mPlayerStartUpChip.UpdateInfo(PlayerState.FOLD,turnChip,true);
		}
		if(mUIGame4PlayerPokerWatch != null){
			mUIGame4PlayerPokerWatch.SetInitEnter();
		}
		// Skips a second SetInitEnter when both fields share one panel.
		if(mUIGame4PlayerPokerGame != mUIGame4PlayerPokerWatch){
			mUIGame4PlayerPokerGame.SetInitEnter();
		}
		// The watch panel always ends hidden, leaving the game panel as the empty seat's panel.
		if(mUIGame4PlayerPokerWatch != null){
			mUIGame4PlayerPokerWatch.gameObject.SetActive(false);
		}
	}
	public void ShowWait(bool flag){
		if(mMode == on.enPlayerMode_Game){
			if(mUIGame4PlayerPokerGame != null){
				mUIGame4PlayerPokerGame.ShowWait(flag);
			}
		}else if(mMode == on.enPlayerMode_Watch){
			if(mUIGame4PlayerPokerWatch != null){
				mUIGame4PlayerPokerWatch.ShowWait(flag);
			}
		}
	}
	public void ShowWinAnimation(long valueA, long valueB, long valueC){
		if(mMode == on.enPlayerMode_Game){
			if(mUIGame4PlayerPokerGame != null){
				mUIGame4PlayerPokerGame.ShowWinAni(valueA,valueB,valueC);
			}
		}else if(mMode == on.enPlayerMode_Watch){
			if(mUIGame4PlayerPokerWatch != null){
				mUIGame4PlayerPokerWatch.ShowWinAni(valueA,valueB,valueC);
			}
		}
	}
	/// <summary>
	/// Logs an error when IsBottomSeat is false but still applies the cards with the given flag and
	/// delay.
	/// </summary>
	public void SetSelfHandCards(int[] cards, bool flag = false, float delay = 0f){
		if(!IsBottomSeat()){
			Debug.LogError("该Player不是0的玩家:" + mChairID + ":" + mID + ":");
		}
		if(mMode == on.enPlayerMode_Game){
			mUIGame4PlayerPokerGame.SetSelfHandCardUi(cards,flag,delay);
		}else if(mMode == on.enPlayerMode_Watch){
			mUIGame4PlayerPokerWatch.SetSelfHandCardUi(cards,flag,delay);
		}
	}
	/// <summary>
	/// The sit-down button is enabled in both branches; only the child named "jiantou" depends on
	/// the balance. Transform.Find returns null when no such child exists.
	/// </summary>
	public void ShowSitdown(){
		if(mSitdownRootObj != null){
			mSitdownRootObj.gameObject.SetActive(true);
			// The child is hidden when coin is below twice the minimum buy-in. For example, with a
			// minimum of 100, a balance of 150 hides it and 250 shows it.
			if(LMMonoSingleton<LoginManager>.GetInstance().GetAccountBaseInfo().coin < (UIGame4Root.GetInstance().GetMinBuyIn() * 2)){
				mSitdownButton.enabled = true;
				mSitdownRootObj.transform.Find("jiantou").gameObject.SetActive(false);
			}else{
				mSitdownButton.enabled = true;
				mSitdownRootObj.transform.Find("jiantou").gameObject.SetActive(true);
			}
		}
	}
	public void bjty(bool show, string text, Sprite[] sprites){
		mTalk.ShowChat(show,text,sprites);
	}
	/// <summary>
	/// Overwrites the running total, unlike AddBet, which adds to it.
	/// </summary>
	public void SetTurnChip(long chips){
		Debug.LogError("SetTurnChip：" + chips);
		mTurnAllChip = chips;
	}
	public string bjtz(){
		return mID;
	}
	/// <summary>
	/// Checks the balance against the room's minGold before opening the take-coin page. This
	/// threshold differs from the doubled minimum buy-in that ShowSitdown uses for the arrow.
	/// </summary>
	private void OnSitdownClick(){
		ClientProto.SC_CMD_ROOM_ENTER_body roomEnter = LMMonoSingleton<LobbyManager>.GetInstance().mEnterRes;
		// The room's fixed settings come as a JSON string inside the lobby's stored enter response
		// and are parsed with JsonUtility on each click.
		ClientProto.FixRoomTexasInfo fixRoomTexasInfo = JsonUtility.FromJson<ClientProto.FixRoomTexasInfo>(roomEnter.roomInfo.fixRoomPrivate);
		// Too little coin shows a localized tip and returns without sound or page.
		if(LMMonoSingleton<LoginManager>.GetInstance().GetAccountBaseInfo().coin < fixRoomTexasInfo.minGold){
			UIGame4Root.GetInstance().AddTopTipPage(LMMonoSingleton<LocManager>.GetInstance().GetText(LocKey.KEY_GAME4_SITDOWN_MONEY_NOT_ENOUGH));
			return;
		}
		Debug.Log("坐下:" + mChairID);
		LMMonoSingleton<SoundManager>.GetInstance().PlaySoundByKey(SOUND_IDX_LIST.SND_UI_COMMON_BUTTON1);
		long coin = LMMonoSingleton<LoginManager>.GetInstance().GetAccountBaseInfo().coin;
		// When ShowUI returns null, or the page lacks UITakeCoinPage, the click ends silently.
		GameObject gameObject = UIManager.ShowUI("UITakeCoinPage", false);
		if(gameObject != null){
			UITakeCoinPage component = gameObject.GetComponent<UITakeCoinPage>();
			if(component != null){
				// Passes current coin, the room's min and max gold, game id, this seat's room and
				// chair, and fixed literal arguments.
				component.InitCarryMoney(coin, fixRoomTexasInfo.minGold, fixRoomTexasInfo.maxGold, roomEnter.gameid, mRoomID, 1, mChairID, true, 0L);
			}
		}
	}
	/// <summary>
	/// Same steps as GetSendCardAnimation.
	/// </summary>
	public UIGame4SendCardAnimation bjtj(){
		if(mMode == on.enPlayerMode_Game){
			if(mUIGame4PlayerPokerGame != null){
				return mUIGame4PlayerPokerGame.GetSendCardAni();
			}
		}else if(mMode == on.enPlayerMode_Watch){
			if(mUIGame4PlayerPokerWatch != null){
				return mUIGame4PlayerPokerWatch.GetSendCardAni();
			}
		}
		return null;
	}
	/// <summary>
	/// Same steps as SetTimeCutdown.
	/// </summary>
	public void bjtk(int valueA, int valueB){
		if(mMode == on.enPlayerMode_Game){
			if(mUIGame4PlayerPokerGame != null){
				mUIGame4PlayerPokerGame.SetTimeCutdown(valueA,valueB);
			}
		}else if(mMode == on.enPlayerMode_Watch){
			if(mUIGame4PlayerPokerWatch != null){
				mUIGame4PlayerPokerWatch.SetTimeCutdown(valueA,valueB);
			}
		}
	}
	public int GetBetState(){
		return mBetState;
	}
	/// <summary>
	/// Records one bet: updates the start-up chip when no panel is visible, adds chips to the round
	/// total, stores the bet state and shows the new total on the active panel.
	/// </summary>
	public void AddBet(TexaspokerProto.eTPBetState betType, long chips){
		// The start-up chip is updated only when neither panel's GameObject is active, and only
		// for a positive amount.
		bool flag = true;
		if(mUIGame4PlayerPokerGame != null && mUIGame4PlayerPokerGame.gameObject.activeSelf){
			flag = false;
		}
		if(mUIGame4PlayerPokerWatch != null && mUIGame4PlayerPokerWatch.gameObject.activeSelf){
			flag = false;
		}
		if(flag && chips > 0L){
			mPlayerStartUpChip.UpdateInfo(PlayerState.FOLD,chips,false);
		}
		Debug.LogError("AddTurnChip：" + chips);
		// Accumulates: bets of 50 and then 100 in one round show 150 on the panel. ClearTurnChip
		// or SetTurnChip must run between rounds to restart the count.
		mTurnAllChip += chips;
		mBetState = (int)betType;
		if(mMode == on.enPlayerMode_Game){
			if(mUIGame4PlayerPokerGame != null){
				mUIGame4PlayerPokerGame.SetPlayerActionState(betType,mTurnAllChip);
			}
		}else if(mMode == on.enPlayerMode_Watch){
			if(mUIGame4PlayerPokerWatch != null){
				mUIGame4PlayerPokerWatch.SetPlayerActionState(betType,mTurnAllChip);
			}
		}
	}
	/// <summary>
	/// Same steps as MoveChipsToPot.
	/// </summary>
	public void bjto(){
		if(mPlayerStartUpChip.transform.localScale.y == 1f){
			mPlayerStartUpChip.DoAction();
		}
		if(mMode == on.enPlayerMode_Game){
			if(mUIGame4PlayerPokerGame != null){
				mUIGame4PlayerPokerGame.ShowAction();
			}
		}else if(mMode == on.enPlayerMode_Watch){
			if(mUIGame4PlayerPokerWatch != null){
				mUIGame4PlayerPokerWatch.ShowAction();
			}
		}
	}
	/// <summary>
	/// Same steps as SetDealer.
	/// </summary>
	public DG.Tweening.Tween bjth(bool show, Transform target, bool flag = false){
		if(show){
			if(mMode == on.enPlayerMode_Game){
				if(mUIGame4PlayerPokerGame != null){
					return mUIGame4PlayerPokerGame.SetDealerTransform(true,target,flag);
				}
			}else if(mMode == on.enPlayerMode_Watch){
				if(mUIGame4PlayerPokerWatch != null){
					return mUIGame4PlayerPokerWatch.SetDealerTransform(true,target,flag);
				}
			}
		}else{
			if(mUIGame4PlayerPokerGame != null){
				mUIGame4PlayerPokerGame.SetDealerTransform(false,null,false);
			}
			if(mUIGame4PlayerPokerWatch != null){
				mUIGame4PlayerPokerWatch.SetDealerTransform(false,null,false);
			}
		}
		return null;
	}
	public void SetTimeCutdown(int valueA, int valueB){
		if(mMode == on.enPlayerMode_Game){
			if(mUIGame4PlayerPokerGame != null){
				mUIGame4PlayerPokerGame.SetTimeCutdown(valueA,valueB);
			}
		}else if(mMode == on.enPlayerMode_Watch){
			if(mUIGame4PlayerPokerWatch != null){
				mUIGame4PlayerPokerWatch.SetTimeCutdown(valueA,valueB);
			}
		}
	}
	/// <summary>
	/// Same steps as SetTurnChip.
	/// </summary>
	public void bjtb(long chips){
		Debug.LogError("SetTurnChip：" + chips);
		mTurnAllChip = chips;
	}
	/// <summary>
	/// Same steps as ShowPotResult.
	/// </summary>
	public void bjtt(TexaspokerProto.PotCmpRes result){
		if(mMode == on.enPlayerMode_Game){
			if(mUIGame4PlayerPokerGame != null){
				mUIGame4PlayerPokerGame.ShowResult(result);
			}
		}else if(mMode == on.enPlayerMode_Watch){
			if(mUIGame4PlayerPokerWatch != null){
				mUIGame4PlayerPokerWatch.ShowResult(result);
			}
		}
	}
	public void bjtu(){
		if(mMode == on.enPlayerMode_Game){
			if(mUIGame4PlayerPokerGame != null){
				mUIGame4PlayerPokerGame.GrayHandCards();
			}
		}else if(mMode == on.enPlayerMode_Watch){
			if(mUIGame4PlayerPokerWatch != null){
				mUIGame4PlayerPokerWatch.GrayHandCards();
			}
		}
	}
	public string GetUserName(){
		return mName;
	}
	/// <summary>
	/// Same steps as GetJetton.
	/// </summary>
	public long bjtl(){
		if(mMode == on.enPlayerMode_Game){
			if(mUIGame4PlayerPokerGame != null){
				return mUIGame4PlayerPokerGame.GetJetton();
			}
		}else if(mMode == on.enPlayerMode_Watch){
			if(mUIGame4PlayerPokerWatch != null){
				return mUIGame4PlayerPokerWatch.GetJetton();
			}
		}
		return 0L;
	}
	public string bjua(){
		return mName;
	}
	/// <summary>
	/// Returns 0 when the active mode's panel is unassigned or mMode matches neither mode.
	/// </summary>
	public long GetJetton(){
		if(mMode == on.enPlayerMode_Game){
			if(mUIGame4PlayerPokerGame != null){
				return mUIGame4PlayerPokerGame.GetJetton();
			}
		}else if(mMode == on.enPlayerMode_Watch){
			if(mUIGame4PlayerPokerWatch != null){
				return mUIGame4PlayerPokerWatch.GetJetton();
			}
		}
		return 0L;
	}
	/// <summary>
	/// Only plays the button sound and writes a log line.
	/// </summary>
	private void OnInviteClick(){
		LMMonoSingleton<SoundManager>.GetInstance().PlaySoundByKey(SOUND_IDX_LIST.SND_UI_COMMON_BUTTON1);
		Debug.Log("邀请好友");
	}
	public void bjud(string text, float duration){
		if(mUIGame4PlayerPokerGame != mUIGame4PlayerPokerWatch && mMode == on.enPlayerMode_Game){
			mUIGame4PlayerPokerGame.SetCardTypeAndFee(text,duration);
		}
	}
	/// <summary>
	/// Returns the same running total as GetTurnChip.
	/// </summary>
	public long bjtd(){
		return mTurnAllChip;
	}
	/// <summary>
	/// Forwards the pot comparison result to the active mode's panel.
	/// </summary>
	public void ShowPotResult(TexaspokerProto.PotCmpRes result){
		if(mMode == on.enPlayerMode_Game){
			if(mUIGame4PlayerPokerGame != null){
				mUIGame4PlayerPokerGame.ShowResult(result);
			}
		}else if(mMode == on.enPlayerMode_Watch){
			if(mUIGame4PlayerPokerWatch != null){
				mUIGame4PlayerPokerWatch.ShowResult(result);
			}
		}
	}
	/// <summary>
	/// Same steps as IsBottomSeat.
	/// </summary>
	public bool bjue(){
		if(mUIGame4PlayerPokerWatch != mUIGame4PlayerPokerGame){
			return true;
		}
		return false;
	}
	/// <summary>
	/// Removes the listeners that OnEnable added.
	/// </summary>
	void OnDisable(){
		if(mInviteButton != null){
			mInviteButton.onClick.RemoveListener(OnInviteClick);
		}
		if(mSitdownButton != null){
			mSitdownButton.onClick.RemoveListener(OnSitdownClick);
		}
	}
	/// <summary>
	/// Same steps as IsInHand.
	/// </summary>
	public bool bjtg(){
		bool flag = false;
		if(this.gameObject.activeSelf && mIsPlaying){
			flag = true;
		}
		return flag;
	}
}
