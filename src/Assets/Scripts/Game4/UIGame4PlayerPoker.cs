/*
 * Drives one seat's on-screen state at the poker table: nickname, avatar, chip count, dealer mark,
 * turn timer, action chip, face-up and face-down card images, and a card-type/fee label. The table
 * code starts a seat with SetInitEnter and SetRoomMemberEntered, or with SetHisMemberInfo when
 * rebuilding a final settlement after a reconnect. Later calls update chips, actions and cards as
 * the hand goes on. The RoomMember stored on entry backs GetUserId, GetJetton and the profile
 * popup, and UpdateChips writes chip changes back into it. Text can be queued through
 * SetCardTypeAndFee and is applied later in Update.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class UIGame4PlayerPoker : MonoBehaviour
{
    /// <summary>
    /// The avatar image; its child named "touxiang" is the all-in marker that UpdateChips shows and
    /// HideAllInMark and SetInitEnter hide.
    /// </summary>
    [SerializeField] private Image mHeadImage;
    [SerializeField] private Text mNickName;
    [SerializeField] private Text mCardTypeAndFee;
    [SerializeField] private Image mZhangJiaImage;
    [SerializeField] private GameObject mWaitText;
    [SerializeField] private Text mChipsText;
    [SerializeField] private UIGame4PlayerTimeCutdown mTimeCutdown;
    [SerializeField] private GameObject mHandCardRoot;
    /// <summary>
    /// The three card arrays are indexed in parallel by card slot, and each reset loop below walks
    /// them by their own Length.
    /// </summary>
    [SerializeField] private Image[] mOpenPokerArray;
    /// <summary>
    /// Face-down-slot images; the hand and showdown methods put real card faces here, and each has
    /// a "SelectPoker" child used as the best-hand highlight.
    /// </summary>
    [SerializeField] private Image[] mUnOpenPokerArray;
    [SerializeField] private Image[] mOpenPokerMaskArray;
    [SerializeField] private Button mHeadButton;
    [SerializeField] private UIGame4PlayerResult mPlayerResult;
    [SerializeField] private Animator mAnimator;
    [SerializeField] private Transform mTargetTransform;
    [SerializeField] private UIGame4PlayerChip mPlayerChip;
    [SerializeField] private UIGame4GetChipsAnimation mGetChipsAnimation;
    [SerializeField] private UIGame4SendCardAnimation mSendCardAnimation;
    /// <summary>
    /// Set by SetRoomMemberEntered; stays null until then, so GetUserId returns an empty string and
    /// GetJetton returns 0.
    /// </summary>
    private ClientProto.RoomMember mRoomMember;

    /// <summary>
    /// Compared against hisMemberInfo.betState in SetHisMemberInfo to choose the folded-seat
    /// display.
    /// </summary>
    private const int BET_FLAG_LOST = 1;

    /// <summary>
    /// Gray is 125/255 (about 0.49) per channel for unused or folded cards, white is full 1.0, and
    /// the head gray is darker at 80/255 (about 0.31).
    /// </summary>
    private Color mColorCardGray = new Color(0x7D / 255.0f, 0x7D / 255.0f, 0x7D / 255.0f);
    private Color mColorCardWhite = new Color(0xFF / 255.0f, 0xFF / 255.0f, 0xFF / 255.0f);
    private Color mColorHeadGray = new Color(0x50 / 255.0f, 0x50 / 255.0f, 0x50 / 255.0f);

    /// <summary>
    /// Holds text that is waiting to be shown. mCardTypeAndFeeShowTime is the Time.time at which
    /// Update shows it, or -1 when nothing is pending.
    /// </summary>
    private string mCardTypeAndFeeShowStr = string.Empty;
    private float mCardTypeAndFeeShowTime = -1;

    /// <summary>
    /// Adding the listener on enable and removing it on disable keeps exactly one handler attached
    /// however often the seat is toggled.
    /// </summary>
    private void OnEnable()
    {
        if (mHeadButton != null)
            mHeadButton.onClick.AddListener(OnClickHeadButton);
    }

    private void OnDisable()
    {
        if (mHeadButton != null)
            mHeadButton.onClick.RemoveListener(OnClickHeadButton);
    }

    /// <summary>
    /// Drops the serialized references when the seat object is destroyed.
    /// </summary>
    private void OnDestroy()
    {
        mHeadImage = null;
        mZhangJiaImage = null;
        mChipsText = null;
        mTimeCutdown = null;
        mHandCardRoot = null;
        mOpenPokerArray = null;
        mUnOpenPokerArray = null;
        mOpenPokerMaskArray = null;
        mHeadButton = null;
        mPlayerResult = null;
        mAnimator = null;
        mTargetTransform = null;
        mPlayerChip = null;
        mGetChipsAnimation = null;
    }

    private void Start()
    {

    }

    /// <summary>
    /// Tries 24pt first and drops to 20pt if the text would be wider than 150 units; for example, a
    /// long name measuring 180 at 24pt is shown at 20pt, and a short one keeps 24pt.
    /// </summary>
    public void SetNickName(string name)
    {
        mNickName.fontSize = 24;
        mNickName.text = name;
        if (mNickName.preferredWidth > 150.0f)
        {
            mNickName.fontSize = 20;
        }
    }

    /// <summary>
    /// Returns the seat to a blank state: every card slot shows the card back in white and is
    /// hidden, highlights and labels are cleared, the head is un-grayed, and the all-in marker and
    /// chip display are reset.
    /// </summary>
    public void SetInitEnter()
    {
        if (mAnimator != null)
        {
            // The flip animator is switched off so its last pose does not persist; ShowCardAni
            // switches it back on.
            mAnimator.enabled = false;
        }
        Sprite sp = Resources.Load("Poker/card_back", typeof(Sprite)) as Sprite;
        for (int i=0;i<mOpenPokerArray.Length;++i)
        {
            mOpenPokerArray[i].sprite = sp;
            mOpenPokerArray[i].gameObject.SetActive(false);
            mOpenPokerArray[i].color = mColorCardWhite;
        }
        // Clearing the pending time stops Update from writing a queued label onto the freshly
        // reset seat.
        mCardTypeAndFeeShowTime = -1;
        if (mCardTypeAndFee != null)
            mCardTypeAndFee.text = string.Empty;
        for (int i = 0; i < mUnOpenPokerArray.Length; ++i)
        {
            mUnOpenPokerArray[i].sprite = sp;
            mUnOpenPokerArray[i].gameObject.SetActive(false);
            mUnOpenPokerArray[i].color = mColorCardWhite;
            // This deactivates the best-hand highlights that MarkBestCards switches on; nothing
            // else in this class turns them off.
            Transform selectPorker = mUnOpenPokerArray[i].transform.Find("SelectPoker");
            selectPorker.gameObject.SetActive(false);
        }
        for (int i = 0; i < mOpenPokerMaskArray.Length; ++i)
        {
            mOpenPokerMaskArray[i].sprite = sp;
            mOpenPokerMaskArray[i].gameObject.SetActive(false);
        }
        if (mHandCardRoot != null) {
            Animator ani = mHandCardRoot.GetComponent<Animator>();
            ani.enabled = false;
        }
        mSendCardAnimation.HideAnyImage();
        SetMask(false);
        ShowWait(false);
        // Hides the all-in marker that UpdateChips may have shown in a previous hand.
        mHeadImage.transform.Find("touxiang").gameObject.SetActive(false);
        if(mPlayerChip!=null)
            mPlayerChip.Init();
        
    }

    /// <summary>
    /// Returns null when no dealer mark is showing, so callers can use the result to tell whether
    /// this seat is the dealer.
    /// </summary>
    public Transform GetDealerTransform()
    {
        if (mZhangJiaImage.gameObject.activeSelf)
        {
            return mZhangJiaImage.transform;
        }
        return null;
    }

    void Update()
    {
        // Shows queued card-type/fee text once its time passes. Resetting to -1 first means it is
        // applied only once.
        if (mCardTypeAndFeeShowTime > 0 && Time.time > mCardTypeAndFeeShowTime)
        {
            mCardTypeAndFeeShowTime = -1;
            mCardTypeAndFee.text = mCardTypeAndFeeShowStr;
        }

        // Inspector-driven diagnostic: setting isTest shows the face-up cards, restarts the
        // "chuxian" clip, and logs the Poker0/Poker1 positions and scales. Logging continues each
        // frame for the next 0.7 s of real time.
        if(isTest)
        {
            isTest = false;
            SetChipsText(testChips);
            testStartTime = Time.realtimeSinceStartup;
            for (int i = 0; i < mOpenPokerArray.Length; ++i)
            {
                mOpenPokerArray[i].gameObject.SetActive(true);
            }
            Animator ani = mHandCardRoot.GetComponent<Animator>();
            if (ani != null)
                ani.Play("chuxian",0,0);
            Transform poker = mHandCardRoot.transform.Find("Poker0");
            Debug.LogError("chuxian:"+ poker.transform.localPosition.x + ":" + poker.transform.localPosition.y + ":" + poker.transform.localScale.x + ":" + poker.transform.localScale.y + ":" + (Time.realtimeSinceStartup-testStartTime));
            poker = mHandCardRoot.transform.Find("Poker1");
            Debug.LogError("chuxian2:" + poker.transform.localPosition.x + ":" + poker.transform.localPosition.y + ":" + poker.transform.localScale.x + ":" + poker.transform.localScale.y + ":" + (Time.realtimeSinceStartup - testStartTime));
        }
        else
        {
            // With testStartTime at its initial -1, realtimeSinceStartup + 1 is never below 0.7,
            // so nothing is logged until isTest has fired once.
            if ((Time.realtimeSinceStartup - testStartTime) < 0.7f)
            {
                Transform poker = mHandCardRoot.transform.Find("Poker0");
                Debug.LogError("chuxian:" + poker.transform.localPosition.x + ":" + poker.transform.localPosition.y + ":" + poker.transform.localScale.x + ":" + poker.transform.localScale.y + ":" + (Time.realtimeSinceStartup - testStartTime));
                poker = mHandCardRoot.transform.Find("Poker1");
                Debug.LogError("chuxian2:" + poker.transform.localPosition.x + ":" + poker.transform.localPosition.y + ":" + poker.transform.localScale.x + ":" + poker.transform.localScale.y + ":" + (Time.realtimeSinceStartup - testStartTime));
            }
        }
    }

    public bool isTest;
    public int testChips;
    public float testStartTime = -1;

    /// <summary>
    /// This overload only clears the win effect; the PotCmpRes overload further down shows it.
    /// </summary>
    public void ShowResult()
    {
        if (mPlayerResult != null)
            mPlayerResult.HideWinEffect();
    }

    //客户端根据roommmber消息使用
    public void SetRoomMemberEntered(ClientProto.RoomMember roomMember)
    {
        // The member object is kept by reference, so UpdateChips later writes new jetton values
        // into this same object.
        mRoomMember = roomMember;

        //昵称和头像
        SetNickName(roomMember.name);
        SetChipsText(roomMember.jetton);

        // A null or empty icon falls back to avatar 0; any other value goes through int.Parse,
        // which throws FormatException if the text is not numeric.
        int headIndex = 0;
        if (roomMember.icon == null || (roomMember.icon!=null && roomMember.icon.Length == 0))
        {
            headIndex = 0;
        }
        else
        {
            headIndex = int.Parse(roomMember.icon);
        }
        mHeadImage.sprite = GameHelper.GetHeadImageID(headIndex);
        if (mZhangJiaImage != null)
        {
            bool isShowZhuangJia = UIGame4Root.GetInstance().IsBanker(mRoomMember.chair);
        }
        //背景牌
        Sprite sp = Resources.Load("Poker/card_back", typeof(Sprite)) as Sprite;
        // All card slots get the card back and are hidden, so a newly seated player never shows
        // cards from the seat's previous occupant.
        for (int i = 0; i < mOpenPokerArray.Length; ++i)
        {
            mOpenPokerArray[i].sprite = sp;
            mOpenPokerArray[i].gameObject.SetActive(false);
        }
        for (int i = 0; i < mUnOpenPokerArray.Length; ++i)
        {
            mUnOpenPokerArray[i].sprite = sp;
            mUnOpenPokerArray[i].gameObject.SetActive(false);
        }
        for (int i = 0; i < mOpenPokerMaskArray.Length; ++i)
        {
            mOpenPokerMaskArray[i].sprite = sp;
            mOpenPokerMaskArray[i].gameObject.SetActive(false);
        }
        // Hides the turn timer and any queued label, so the new occupant starts without a
        // countdown or stale text.
        mTimeCutdown.gameObject.SetActive(false);
        mCardTypeAndFeeShowTime = -1;
        if(mCardTypeAndFee!=null)
            mCardTypeAndFee.text = string.Empty;
    }

    public string GetUserId()
    {
        if (mRoomMember != null)
        {
            return mRoomMember.id;
        }
        return string.Empty;
    }

    /// <summary>
    /// Grays the face-down slots only; HideSelfCard grays the face-up slots.
    /// </summary>
    public void GrayHandCards()
    {
        for (int i = 0; i < mUnOpenPokerArray.Length; ++i)
        {
            mUnOpenPokerArray[i].color = mColorCardGray;
        }
    }

    

    /// <summary>
    /// Formats the amount through GameHelper.GetMoneyStr. UpdateChips may then overwrite this text
    /// with the all-in label.
    /// </summary>
    public void SetChipsText(long amount)
    {
        string szAmount = GameHelper.GetMoneyStr(amount);
        mChipsText.text = szAmount;
        
        MyHeadShowAllIn();
    }

    /// <summary>
    /// Writes the amount back into the stored RoomMember so GetJetton returns it. When the player
    /// is all-in with zero left, the all-in label replaces the number and the marker appears.
    /// </summary>
    public void UpdateChips(long amount, bool bAllIn)
    {
        if (mRoomMember != null)
        {
            mRoomMember.jetton = amount;
        }
        if (mChipsText != null)
        {
            SetChipsText(amount);
            if (bAllIn && amount == 0)
            {
                mChipsText.text = LMMonoSingleton<LocManager>.GetInstance().GetText(LocKey.KEY_GAME4_USER_GOLD_ALLIN);
                MyHeadShowAllIn();
                mHeadImage.transform.Find("touxiang").gameObject.SetActive(true);
            }
        }
    }

    
    //大结算断线情况下使用
    public void SetHisMemberInfo(TexaspokerProto.hisMemberInfo info,bool bBanker)
    {
        int[] handCards = info.handCards;
        string icon = info.icon;
        long winJetton = info.winJetton;
        int chair2 = info.iChairId;

        // Nothing is drawn unless bIsSet is true, apart from the nickname and chip text set just
        // before that check.
        bool bIsSet = info.bIsSet;
        bool bIsPlay = info.bIsPlay;

        Debug.LogError("SetNickName;" + info.name);
        SetNickName(info.name);
        // At settlement the chip text shows the hand's win amount (winJetton), not the player's
        // stack.
        SetChipsText(winJetton);
        if (bIsSet)
        {
            //连接进来的玩家
            SetMask(false);
            //把输赢显示出来
            if (mPlayerChip != null)
            {
                mPlayerChip.Init();
            }

            // The first call clears the label and cancels any pending queued text. The fee text is
            // then written directly, with no delay, and only when feeJetton is positive.
            SetCardTypeAndFee(string.Empty);

            if(info.feeJetton>0) 
                SetCardTypeAndFee(LMMonoSingleton<LocManager>.GetInstance().GetText(LocKey.KEY_GAME4_FEE).Replace("{MONEY}", info.feeJetton.ToString()));

            //显示谁赢了
            mPlayerResult.SetWinFlag(winJetton>0);

            int headIndex = 0;
            if (icon == null || (icon!=null && icon.Length == 0))
            {
                headIndex = 0;
            }
            else
            {
                headIndex = int.Parse(icon);
            }
            mHeadImage.sprite = GameHelper.GetHeadImageID(headIndex);
            if (mZhangJiaImage != null)
            {
                if (bBanker)
                {
                    mZhangJiaImage.gameObject.SetActive(true);
                }
                else
                {
                    mZhangJiaImage.gameObject.SetActive(false);
                }
            }
            // The countdown is hidden because no turn is running once a hand is settled.
            mTimeCutdown.gameObject.SetActive(false);

            //牌
            if (info.betState == BET_FLAG_LOST)
            {
                // A folded seat (betState equal to BET_FLAG_LOST) gets no cards, a gray head and
                // the fold chip state. A seat still in the hand shows its cards. Anyone else, such
                // as a non-participant, gets no cards and a gray head.
                for (int i = 0; i < mUnOpenPokerArray.Length; ++i)
                {
                    //隐藏即可
                    mUnOpenPokerArray[i].gameObject.SetActive(false);
                }
                SetMask(true);
                //设置弃牌
                if (mPlayerChip != null)
                {
                    mPlayerChip.SetStateOnImage(PlayerState.FOLD);
                }
            }
            else if (bIsPlay)
            {
                // Slots beyond handCards.Length are hidden, so an empty handCards array hides
                // every slot.
                for (int i=0;i<mUnOpenPokerArray.Length;++i)
                {
                    if (i < handCards.Length)
                    {
                        mUnOpenPokerArray[i].sprite = MyTool.GetPokerSpriteByPokerInt(handCards[i]);
                        mUnOpenPokerArray[i].gameObject.SetActive(true);
                    }
                    else
                    {
                        mUnOpenPokerArray[i].gameObject.SetActive(false);
                    }
                }
            } 
            else
            {
                for (int i = 0; i < mUnOpenPokerArray.Length; ++i)
                {
                    mUnOpenPokerArray[i].gameObject.SetActive(false);
                }
                SetMask(true);
            }



        }
    } 

    private void MyHeadShowAllIn()
    {
    }

    /// <summary>
    /// Overload resolution sends a two-argument call SetSelfHandCardUi(cards, flag) to the
    /// two-parameter overload below, because that overload needs no defaults. This one is reached
    /// only with one or three arguments.
    /// </summary>
    public void SetSelfHandCardUi(int[] cardArray, bool showAni = false, float waitAniTime = 0f)
    {
        SetMask(false);
        // Only sprites are changed here. Slots beyond cardArray.Length keep their old sprite, and
        // visibility is left as it was.
        for (int i = 0; i < mOpenPokerArray.Length; ++i)
        {
            if (i < cardArray.Length)
            {
                mOpenPokerArray[i].sprite = MyTool.GetPokerSpriteByPokerInt(cardArray[i]);
            }
        }
        // ShowHandCard runs only if there is a hand-card root and showAni is true.
        if (mHandCardRoot != null && showAni)
        {
            ShowHandCard(waitAniTime);
        }
    }

    /// <summary>
    /// Shows every face-down slot and hides every mask; it does not use waitAniTime.
    /// </summary>
    public void ShowHandCard(float waitAniTime = 0f)
    {
        Debug.LogError("showHandCard");
        for (int i = 0; i < mUnOpenPokerArray.Length; ++i)
        {
            mUnOpenPokerArray[i].gameObject.SetActive(true);
        }
        for (int i = 0; i < mOpenPokerMaskArray.Length; ++i)
        {
            mOpenPokerMaskArray[i].gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Safe to call on seats whose prefab has no wait label.
    /// </summary>
    public void ShowWait(bool b)
    {
        if (mWaitText == null)
            return;
        mWaitText.SetActive(b);
    }

    /// <summary>
    /// Clicking one's own head, as compared through UserManager, hides the open profile page.
    /// Clicking someone else fills every profile page under the returned object with this seat's
    /// RoomMember.
    /// </summary>
    private void OnClickHeadButton()
    {
        LMMonoSingleton<SoundManager>.GetInstance().PlaySoundByKey(SOUND_IDX_LIST.SND_UI_COMMON_BUTTON1);
        if(UserManager.GetMyData().Equals(UserManager.GetCurrentClickUserId()))
        {
            GameObject obj = UserManager.GetCurrentClickObj();
            if (obj != null)
            {
                UIGame4ProfilePage profile = obj.GetComponent<UIGame4ProfilePage>();
                if(profile!=null)
                    profile.OnClickHide();
            }
        }
        else
        {
            GameObject obj = UserManager.GetCurrentClickObj(UserManager.GetCurrentClickUserId(), false);
            if (obj != null)
            {
                UIGame4ProfilePage[] profile = obj.GetComponentsInChildren<UIGame4ProfilePage>();
                if (profile != null)
                {
                    for (int i = 0; i < profile.Length; ++i)
                    {
                        if (profile[i] != null)
                        {
                            profile[i].initData(mRoomMember);
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Expects cmpPlayer.holeCards to have at least as many entries as there are face-down slots.
    /// It grays hole cards that are missing from cardList and highlights those found in bestHands.
    /// </summary>
    public void MarkBestCards(TexaspokerProto.CmpPlayer cmpPlayer,int[] bestHands)
    {
        int[] ownCards = cmpPlayer.cardList;
        // First pass sets color: a slot stays white only if its hole card appears somewhere in
        // cardList.
        for (int i=0;i< mUnOpenPokerArray.Length;++i)
        {
            int index = -1;
            for (int j = 0; j < ownCards.Length; ++j)
            {
                if (ownCards[j] == cmpPlayer.holeCards[i])
                {
                    index = i;
                    break;
                }
            }
            if (index == -1)
            {
                mUnOpenPokerArray[i].color = mColorCardGray;
            }
            else
            {
                mUnOpenPokerArray[i].color = mColorCardWhite;
            }
        }

        // Second pass only switches highlights on. Highlights from an earlier call stay until
        // SetInitEnter clears them.
        for (int i=0;i<mUnOpenPokerArray.Length;++i)
        {
            int index = -1;
            for (int j=0;j<bestHands.Length;++j)
            {
                if (bestHands[j] == cmpPlayer.holeCards[i])
                {
                    index = i;
                    break;
                }
            }
            if (index>=0)
            {
                Transform goPoker = mUnOpenPokerArray[i].transform.Find("SelectPoker");
                goPoker.gameObject.SetActive(true);
            }
        }
    }

    


    /// <summary>
    /// A positive time queues the text for Update; for example, time 1.5 at Time.time 10 shows it
    /// on the first frame after 11.5. Without a time the text is written now, and any queued text
    /// is cancelled.
    /// </summary>
    public void SetCardTypeAndFee(string szCardTypeAndFee, float time = -1f)
    {
        if (time > 0)
        {
            mCardTypeAndFeeShowStr = szCardTypeAndFee;
            mCardTypeAndFeeShowTime = Time.time + time;
        }
        else
        {
            mCardTypeAndFee.text = szCardTypeAndFee;
            mCardTypeAndFeeShowTime = -1;
        }
    }

    /// <summary>
    /// Both timer calls do nothing when the seat has no countdown component.
    /// </summary>
    public void SetTimeCutdown(int useTime,int totalTime )
    {
       
            if (mTimeCutdown != null)
                mTimeCutdown.Show(useTime,totalTime);    
    }

    public void StopTimeCutdown()
    {
       
            if (mTimeCutdown != null)
                mTimeCutdown.Hide();
        
    }

    /// <summary>
    /// Folded or inactive seats use the darker head gray; un-graying reuses the card white.
    /// </summary>
    private void SetHeadGray(bool bHeadGray)
    {
        if (bHeadGray)
        {
            mHeadImage.color = mColorHeadGray;
        }
        else
        {
            mHeadImage.color = mColorCardWhite;
        }
    }

    /// <summary>
    /// The mask affects only the head tint; card colors are set elsewhere.
    /// </summary>
    public void SetMask(bool b)
    {
        SetHeadGray(b);
      
    }

    public void HideZhuangJianUi()
    {
        mZhangJiaImage.gameObject.SetActive(false);
    }

    /// <summary>
    /// Turns a protocol bet state into the chip-badge state and passes the amount to mPlayerChip.
    /// </summary>
    public void SetPlayerActionState(TexaspokerProto.eTPBetState betState, long betAmount)
    {
        // Any bet state not listed below falls through with BIG_BLIND.
        PlayerState eState = PlayerState.BIG_BLIND;
        switch (betState)
        {
            // All-in, bet and raise share one badge.
            case TexaspokerProto.eTPBetState.enTPBetState_ALLIN:
            case TexaspokerProto.eTPBetState.enTPBetState_BET:
            case TexaspokerProto.eTPBetState.enTPBetState_RAISE:
                eState = PlayerState.RIASE;
                break;
            case TexaspokerProto.eTPBetState.enTPBetState_BIGBLIND:
            {
                eState = PlayerState.BIG_BLIND;
            }
            break;
            case TexaspokerProto.eTPBetState.enTPBetState_SMALLBLIND:
            {
                eState = PlayerState.MIN_BLIND;
            }
            break;
            case TexaspokerProto.eTPBetState.enTPBetState_CHECK:
                eState = PlayerState.CHECK;
                break;
            case TexaspokerProto.eTPBetState.enTPBetState_CALL:
                eState = PlayerState.CALL;
                break;
            case TexaspokerProto.eTPBetState.enTPBetState_FOLD:
                eState = PlayerState.FOLD;
                break;
            // A new player's forced big blind shows the same badge as a regular big blind.
            case TexaspokerProto.eTPBetState.enTPBetState_BIGBLIND_NEWPLAYER:
                {
                    eState = PlayerState.BIG_BLIND;
                }
                break;
        }
        if (mPlayerChip != null)
            mPlayerChip.UpdateInfo(eState, betAmount, false);
    }

    /// <summary>
    /// Re-enables the animator that SetInitEnter disabled and plays the flip clip from the start of
    /// layer 0.
    /// </summary>
    public void ShowCardAni()
    {
        if (mAnimator != null)
        {
            mAnimator.enabled = true;
            mAnimator.Play("kaipaifanpai", 0, 0);
        }
    }

    public void ShowAction()
    {
        if (mPlayerChip != null)
        {
            mPlayerChip.DoAction();
        }
    }

    public void SetPlayerSelfActionState()
    {
        
    }

    /// <summary>
    /// Starts the chip-collect animation with this seat as the target. The fee label is queued 1.5
    /// s later so it appears after the win effect begins.
    /// </summary>
    public void ShowWinAni(long amount,long winNoticeType,long feeAmount)
    {
        if (mGetChipsAnimation != null)
        {
            mGetChipsAnimation.Play(amount, winNoticeType, this);
        }

        SetCardTypeAndFee(LMMonoSingleton<LocManager>.GetInstance().GetText(LocKey.KEY_GAME4_FEE).Replace("{MONEY}", feeAmount.ToString()), 1.5f);
    }

    /// <summary>
    /// Logs an error and returns 0 when no member has entered this seat.
    /// </summary>
    public long GetJetton()
    {
        if (mRoomMember != null)
        {
            return mRoomMember.jetton;
        }
        else
        {
            Debug.LogError("mRoomMember is NULL!!!!");
            return 0;
        }
    }

    public UIGame4SendCardAnimation GetSendCardAni()
    {
        return mSendCardAnimation;
    }

    /// <summary>
    /// Shows the dealer mark and slides it from initTransform, or from its home spot, to its home
    /// position. It returns the DOTween tween so the caller can chain it, or null when hiding.
    /// </summary>
    public Tween SetDealerTransform(bool bIsSetActive,Transform initTransform,bool isQuick = false)
    {
        if (bIsSetActive)
        {
            mZhangJiaImage.gameObject.SetActive(bIsSetActive);
            // The home position is taken from the mark's first position and is then fixed.
            // Vector3.zero serves as the "not yet captured" value.
            if (mInitPos == Vector3.zero)
            {
                mInitPos = mZhangJiaImage.transform.position;
            }
            // Without a start transform the mark starts at home, so the tween does not move it.
            if (initTransform != null)
            {
                mZhangJiaImage.transform.position = initTransform.position;
            }
            else
            {
                mZhangJiaImage.transform.position = mInitPos;
            }
            // Quick mode moves in 0.1 s instead of 0.6 s.
            if (isQuick)
            {
                return mZhangJiaImage.rectTransform.DOMove(mInitPos,0.1f);
            }
            return mZhangJiaImage.rectTransform.DOMove(mInitPos, 0.6f);
        }
        else
        {
            mZhangJiaImage.gameObject.SetActive(false);
        }
        return null;
    }

    public void HideAllInMark()
    {
        mHeadImage.transform.Find("touxiang").gameObject.SetActive(false);
    }

    /// <summary>
    /// The dealer mark's home position; it starts at zero until SetDealerTransform first captures
    /// it.
    /// </summary>
    private Vector3 mInitPos = Vector3.zero;

    /// <summary>
    /// Shows the win effect that matches the pot result's winNoticeType.
    /// </summary>
    public void ShowResult(TexaspokerProto.PotCmpRes res)
    {
        if (mPlayerResult != null)
            mPlayerResult.ShowWinEffect(res.winNoticeType);
    }

    /// <summary>
    /// Used at showdown: hides the face-up slots, puts the given faces on the face-down slots and
    /// plays the flip. Every face-down slot is activated, even those beyond cardArray.Length, which
    /// keep their previous sprite.
    /// </summary>
    public void SetSelfHandCardUi(int[] cardArray, bool showAni)
    {
        for (int i = 0; i < mOpenPokerArray.Length; ++i)
        {
            mOpenPokerArray[i].gameObject.SetActive(false);
        }
        for (int i = 0; i < mUnOpenPokerArray.Length; ++i)
        {
            if (i < cardArray.Length)
            {
                mUnOpenPokerArray[i].sprite = MyTool.GetPokerSpriteByPokerInt(cardArray[i]);
            }
            mUnOpenPokerArray[i].gameObject.SetActive(true);
        }

        // The flip animation runs after the sprites are set so it reveals the new faces.
        ShowCardAni();

        mCardTypeAndFeeShowTime = -1;
        if (mCardTypeAndFee != null)
            mCardTypeAndFee.text = string.Empty;
    }
    
    //自己弃牌操作使用的接口
    public void HideSelfCard()
    {
        // Used when this player folds: the head and face-up cards turn gray, but the cards stay
        // visible.
        SetHeadGray(true);
        
        for (int i = 0; i < mOpenPokerArray.Length; ++i)
        {
            mOpenPokerArray[i].color = mColorCardGray;
        }
    }
}
