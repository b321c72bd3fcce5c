/*
 * Lets the player choose how many chips to carry when entering a room from the lobby, sitting
 * down, or adding chips, within a minimum and maximum. InitCarryMoney sets the range, step and
 * starting amount. The add and subtract buttons, the scrollbar, a tap on the bar and the number
 * pad (through RefreshData) each change mTakeMoney, after which the scrollbar, amount text and
 * confirm button are redrawn. mAddSubFrameCount is stamped whenever code moves the scrollbar, so
 * OnScorllBarEvent ignores the value-change callback raised in that same frame. Confirming an
 * amount above the player's money may open the bank page; otherwise it acts by open type and hides
 * the page.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using DG.Tweening;

public class UITakeCoinPage : MonoBehaviour
{
    //打开界面 的类型
    public const int OPENTYPE_ENTER_ROOM = 0;

    public const int OPENTYPE_SITDOWN = 1;

    public const int OPENTYPE_ADDCHIPS = 2;

    //显示的玩家身上的钱
    [SerializeField]
    private Text mAllMoneyText;

    //显示的 拿出来的钱
    [SerializeField]
    private Text mTakeMoneyText;

    //滑动条
    [SerializeField]
    private Scrollbar mTakeScrollBar;

    /// <summary>
    /// Receives pointer-down on the bar, which HanleScorllBarClick passes on to the scrollbar.
    /// </summary>
    [SerializeField]
    private ButtonPointerDown mScrollClickBar;

    //加钱按钮
    [SerializeField]
    private Button mAddBtn;

    //减钱按钮
    [SerializeField]
    private Button mSubBtn;

    //购买按钮
    [SerializeField]
    private Button mBuyBtn;

    //关闭按钮
    [SerializeField]
    private Button mCloseBtn;

    //进度条显示的遮罩 图片
    [SerializeField]
    private Image mDragMark;

    /// <summary>
    /// Shows the minimum and maximum as passed to InitCarryMoney, not the adjusted bounds.
    /// </summary>
    [SerializeField]
    private Text mMinMaxText;

    [SerializeField]
    private Text mBuyBtnText;

    [SerializeField]
    private Sprite mBuySprite;

    [SerializeField]
    private Sprite mAddSprite;

    [SerializeField]
    private Sprite mGraySprite;

    [SerializeField]
    private Button mShowInputBtn;

    /// <summary>
    /// Number pad whose confirmed value is delivered to RefreshData.
    /// </summary>
    [SerializeField]
    private UITakeCoinInputNumPage mInputNumPage;

    //主要是区分是坐下 进入大厅的携带筹码
    private int mOpenType;

    //玩家身上的钱
    private long mAllMoney;

    //能携带的钱最小值
    private long mMinMoney;

    //能携带的钱最大值
    private long mMaxMoney;

    //滑动条能调整的最小单位
    private long mStepMinMoney;

    //现在要携带出来的钱
    private long mTakeMoney;

    //携带的钱是否大于身上的钱
    private bool mIsBuyNow;

    /// <summary>
    /// -1 means no seat; sent as the chair in a sit-down and as the seat in the money request.
    /// </summary>
    private int mChairId = -1;
    private string mGameId = string.Empty;
    private string mRoomId = string.Empty;

    private int mAddSubFrameCount = -1;//帧数 用来解决 点击按钮 和滑动滑动条会引发冲突

    //修改拖动条的位置 和宽度
    public void UpdateDragMarkWidth(float per)
    {
        // Sizes the mask to the fraction per of the scrollbar's width, keeping its height: per 0.5
        // on a 400-wide bar gives 200.
        mDragMark.GetComponent<RectTransform>().sizeDelta
            = new Vector2(per * mTakeScrollBar.GetComponent<RectTransform>().sizeDelta.x, mDragMark.GetComponent<RectTransform>().sizeDelta.y);
    }

    /// <summary>
    /// Raises the amount by one step, capped at mMaxMoney: with step 100 and max 20000, 19950
    /// becomes 20000.
    /// </summary>
    void HandleAddEvent()
    {
        mTakeMoney += mStepMinMoney;

        if (mTakeMoney >= mMaxMoney)
        {
            mTakeMoney = mMaxMoney;
        }

        mAddSubFrameCount = Time.frameCount;
        InitScorllBar();
        UpdateTakeMoneyText();
        UpdateSubBuyBtnState();
    }

    /// <summary>
    /// Confirms the chosen amount. When it exceeds the player's money (mIsBuyNow), at most the bank
    /// page opens and this page stays shown; otherwise the seat is checked and the action for
    /// mOpenType runs, then the page hides.
    /// </summary>
    void ClickSubBuyBtn()
    {
        LMMonoSingleton<SoundManager>.GetInstance().PlaySoundByKey(SOUND_IDX_LIST.SND_UI_COMMON_BUTTON1);

        if (mIsBuyNow)
        {

            if (LMMonoSingleton<LoginManager>.GetInstance().IsLoginSuccess()
            && LMMonoSingleton<LoginManager>.GetInstance().IsTouris() == false)
            {

                // The bank page opens only on builds whose identifier differs from
                // LoginManager.NORMAL_APP_LIVE_ID, or on the Windows player.
                if (Application.identifier != LoginManager.NORMAL_APP_LIVE_ID
                || Application.platform == RuntimePlatform.WindowsPlayer)
                {

                    GameObject pageObj = UIManager.ShowUI("UIBankGartaroPage", false);
                    if (pageObj != null)
                    {
                        if (LoginManager.IsBankRequireRule)
                        {
                            UIBankGartaroPage bankPageLogic = pageObj.GetComponent<UIBankGartaroPage>();
                            if (bankPageLogic != null)
                            {
                                bankPageLogic.OpenBankPage(true, false, mRoomId);
                            }
                        }
                        else
                        {
                            UIBankGartaroPage bankPageLogic = pageObj.GetComponent<UIBankGartaroPage>();
                            if (bankPageLogic != null)
                            {
                                bankPageLogic.OpenBankPage(true, false, mRoomId);
                            }
                        }
                    }
                }
            }

            return;
        }
        else
        {
            // A seat already taken in either game root aborts with a tip and closes the page
            // before any request goes out.
            if (UIGame4Root.GetInstance() != null && UIGame4Root.GetInstance().CheckChairState(mChairId))
            {

                UIGame4Root.GetInstance().AddTopTipPage(LMMonoSingleton<LocManager>.GetInstance().GetText(LocKey.KEY_SEAT_HAVE_PLAYER));
                UIManager.HideUI("UITakeCoinPage");
                return;
            }


            if (UIGame5Root.GetInstance() != null && UIGame5Root.GetInstance().CheckChairState(mChairId))
            {

                UIGame5Root.GetInstance().AddTopTipPage(LMMonoSingleton<LocManager>.GetInstance().GetText(LocKey.KEY_SEAT_HAVE_PLAYER));
                UIManager.HideUI("UITakeCoinPage");
                return;
            }


            if (mOpenType == OPENTYPE_SITDOWN)
            {

                if (UIGame5Root.GetInstance() != null)
                {
                    UIGame5Root.GetInstance().ShowSitTimerCountDown(true);
                }

                //请求坐下
                ClientProto.CS_CMD_ROOM_SITDOWN sitDown = new ClientProto.CS_CMD_ROOM_SITDOWN();
                sitDown.cmd = (int)MessageCmd.CMD_ROOM_SITDOWN;
                sitDown.body = new ClientProto.CS_CMD_ROOM_SITDOWN_body();
                sitDown.body.chair = mChairId;
                sitDown.body.roomid = mRoomId;
                // The carried amount is sent as takeInJetton, serialized to JSON together with the
                // chair and room.
                sitDown.body.takeInJetton = mTakeMoney;

                string jsonData = JsonUtility.ToJson(sitDown);

                NetManager.Send(jsonData, false);
            }
            //从大厅进入游戏
            else if (mOpenType == OPENTYPE_ENTER_ROOM)
            {
                Debug.LogError("SendRoomEnter:" + DateTime.Now.Second + ":" + DateTime.Now.Millisecond);

                // Entering from the lobby hands the game, room and amount to LobbyManager instead
                // of sending a sit-down.
                LMMonoSingleton<LobbyManager>.GetInstance().EnterGameSceneFixRoom(mGameId, mRoomId, mTakeMoney);
            }
            else if (mOpenType == OPENTYPE_ADDCHIPS)
            {
                LMMonoSingleton<LobbyManager>.GetInstance().AddChipsInGame(mGameId, mTakeMoney);
            }

            UIManager.HideUI("UITakeCoinPage");
        }
    }

    /// <summary>
    /// Runs for user drags and for programmatic moves; the frame check skips the latter. Example:
    /// min 1000, max 20000, step 100, value 0.5: (long)(0.5*19000)=9500, /100*100=9500, +1000 gives
    /// 10500.
    /// </summary>
    void OnScorllBarEvent(float value)
    {
        Debug.LogError("HandleScorllBarEvent:" + value + ":" + mMaxMoney + ":" + mMinMoney + ":" + mStepMinMoney + ":" + mMinMoney + ":" + mAddSubFrameCount + ":" + Time.frameCount);

        if (mAddSubFrameCount != Time.frameCount)
        {
            long tempMoney = 0;
            // Value 1 maps straight to the max because snapping down to a step can fall short:
            // with min 1050, 18950 snaps to 18900 and gives 19950.
            if (value == 1)
            {
                tempMoney = mMaxMoney;
            }
            else
            {
                tempMoney = ((long)(value * (mMaxMoney - mMinMoney)) / mStepMinMoney) * mStepMinMoney + mMinMoney;
            }

            mTakeMoney = tempMoney;
            UpdateTakeMoneyText();
            UpdateSubBuyBtnState();
            UpdateDragMarkWidth(value);
        }
    }

    // Use this for initialization
    void Start()
    {
        mAddBtn.onClick.AddListener(HandleAddEvent);

        mSubBtn.onClick.AddListener(HandleSubEvent);

        mCloseBtn.onClick.AddListener(ClickCloseBtn);

        mBuyBtn.onClick.AddListener(ClickSubBuyBtn);

        mTakeScrollBar.onValueChanged.AddListener(OnScorllBarEvent);

        // Assignment replaces any earlier pointer-down handler rather than adding one.
        mScrollClickBar.onPointDown = HanleScorllBarClick;

        mInputNumPage.Init();

        // Typed amounts come back through RefreshData, which clamps them to the range.
        mInputNumPage.onInputOk = RefreshData;

        mShowInputBtn.onClick.AddListener(HanleShowInputPage);
    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// 在这里初始化界面
    /// </summary>
    public void InitCarryMoney(long allMoney, long minMoney, long maxMoney, string gameId, string roomId, int openType, int chairId = -1, bool getSelfMoney = true, long roomMinMoney = 0)
    {
        // Must run before the page is used, since it sets the range that every other handler
        // clamps to and divides by.
        mRoomId = roomId;
        mGameId = gameId;
        mOpenType = openType;
        mChairId = chairId;
        mAllMoney = allMoney;
        mMinMoney = minMoney;

        // When adding chips, a higher room minimum raises the lower bound.
        if (openType == OPENTYPE_ADDCHIPS && roomMinMoney > mMinMoney)
        {
            mMinMoney = roomMinMoney;
        }

        // Logged-in non-tourists may keep the full room max above their own money, which is what
        // enables the buy path, except on the NORMAL_APP_LIVE_ID build or when adding chips;
        // everyone else is capped at their money.
        if (LMMonoSingleton<LoginManager>.GetInstance().IsTouris() == false && LMMonoSingleton<LoginManager>.GetInstance().IsLoginSuccess())
        {
            mMaxMoney = maxMoney;

            if (Application.identifier == LoginManager.NORMAL_APP_LIVE_ID || openType == OPENTYPE_ADDCHIPS)
            {
                mMaxMoney = allMoney < maxMoney ? allMoney : maxMoney;
            }
        }
        else
        {
            mMaxMoney = allMoney < maxMoney ? allMoney : maxMoney;
        }

        
        // The step is the room max passed in, integer-divided by 200: 20000 gives 100.
        mStepMinMoney = maxMoney / 200;
        mMinMaxText.text = LMMonoSingleton<LocManager>.GetInstance().GetText(LocKey.KEY_TAKEMONEY_MIN_MAX_NOTICE) + NumberUtils.GetShortageNum(minMoney,2)+"/"+ NumberUtils.GetShortageNum(maxMoney,2);

        // Starts at the smaller of money and room max, raised to the passed minimum: money 500
        // with minimum 1000 starts at 1000.
        mTakeMoney = allMoney > maxMoney ? maxMoney : allMoney;

        if (mTakeMoney < minMoney)
        {
            mTakeMoney = minMoney;
        }

        mAllMoneyText.text = NumberUtils.GetShortageNum(allMoney - roomMinMoney);

        mAddSubFrameCount = Time.frameCount;

        // An empty or inverted range closes the page before InitScorllBar, which divides by
        // mMaxMoney - mMinMoney.
        if (mMaxMoney <= mMinMoney)
        {
            UIManager.HideUI("UITakeCoinPage");
            return;
        }

        InitScorllBar();
        UpdateTakeMoneyText();
        UpdateSubBuyBtnState();

        //获取自己可携带的钱
        if (getSelfMoney)
        {
            // Requests the player's carryable money for this game and seat.
            ClientProto.CS_OPEN_INPUT_MONEY moneyReq = new ClientProto.CS_OPEN_INPUT_MONEY();
            moneyReq.cmd = (int)MessageCmd.CMD_OPEN_INPUT_MONEY;
            moneyReq.gameid = gameId;
            moneyReq.sitNum = chairId;
            string jsonData = JsonUtility.ToJson(moneyReq);
            NetManager.Send(jsonData, false);
        }
    }

    //修改拖动条的位置 和宽度
    void InitScorllBar()
    {
        // Stamped here so the onValueChanged raised by setting mTakeScrollBar.value below is
        // ignored by OnScorllBarEvent.
        mAddSubFrameCount = Time.frameCount;
        // Maps the amount onto 0..1 across the range: 10500 in 1000..20000 gives 9500/19000 = 0.5.
        float nowValue = (float)((mTakeMoney - mMinMoney) * 1.0 / (mMaxMoney - mMinMoney));

        Debug.LogError("nowValue:" + nowValue);
        mTakeScrollBar.value = nowValue;
        UpdateDragMarkWidth(nowValue);
    }

    //修改携带的筹码
    void UpdateTakeMoneyText()
    {
        mTakeMoneyText.text = NumberUtils.GetShortageNum(mTakeMoney);
    }

    void OnEnable()
    {

    }

    void OnDisable()
    {

    }

    void OnDestroy()
    {

    }

    /// <summary>
    /// An amount above the player's money means buying: the buy sprite and label for logged-in
    /// non-tourists, the gray sprite with the add label for others. At or below it, the add sprite
    /// and label are used.
    /// </summary>
    void UpdateSubBuyBtnState()
    {
        //携带的钱大于拥有的钱判断是购买
        if (mTakeMoney > mAllMoney)
        {
            mIsBuyNow = true;
        }
        else
        {
            mIsBuyNow = false;
        }

        if (mIsBuyNow)
        {
            if (LMMonoSingleton<LoginManager>.GetInstance().IsLoginSuccess()
            && LMMonoSingleton<LoginManager>.GetInstance().IsTouris() == false)
            {
                mBuyBtn.GetComponent<Image>().sprite = mBuySprite;
                
                mBuyBtnText.text = LMMonoSingleton<LocManager>.GetInstance().GetText(LocKey.KEY_TAKECOIN_BTN_BUY);
            }
            else
            {
                mBuyBtn.GetComponent<Image>().sprite = mGraySprite;

                mBuyBtnText.text = LMMonoSingleton<LocManager>.GetInstance().GetText(LocKey.KEY_TAKECOIN_BTN_ADD);
            }
        }
        else
        {
            mBuyBtn.GetComponent<Image>().sprite = mAddSprite;

            mBuyBtnText.text = LMMonoSingleton<LocManager>.GetInstance().GetText(LocKey.KEY_TAKECOIN_BTN_ADD);
        }
    }

    /// <summary>
    /// Lowers the amount by one step, floored at mMinMoney: 1050 minus 100 becomes 1000.
    /// </summary>
    void HandleSubEvent()
    {
        mTakeMoney -= mStepMinMoney;

        if (mTakeMoney <= mMinMoney)
        {
            mTakeMoney = mMinMoney;

        }

        mAddSubFrameCount = Time.frameCount;
        InitScorllBar();
        UpdateTakeMoneyText();
        UpdateSubBuyBtnState();
    }

    void ClickCloseBtn()
    {
        LMMonoSingleton<SoundManager>.GetInstance().PlaySoundByKey(SOUND_IDX_LIST.SND_UI_COMMON_BUTTON1);
        UIManager.HideUI("UITakeCoinPage");
    }

    /// <summary>
    /// Clamps a typed amount to the max first, then the min, so 0 becomes mMinMoney and an
    /// oversized number becomes mMaxMoney.
    /// </summary>
    public void RefreshData(long money)
    {
        mTakeMoney = money;
        if (mTakeMoney >= mMaxMoney)
        {
            mTakeMoney = mMaxMoney;
        }

        if (mTakeMoney <= mMinMoney)
        {
            mTakeMoney = mMinMoney;
        }

        mAddSubFrameCount = Time.frameCount;
        InitScorllBar();
        UpdateTakeMoneyText();
        UpdateSubBuyBtnState();
    }

    /// <summary>
    /// Passes a pointer-down on the bar to the scrollbar's drag handler, so a tap moves the handle
    /// the way a drag would.
    /// </summary>
    public void HanleScorllBarClick(PointerEventData eventDataDown)
    {
        mTakeScrollBar.OnDrag(eventDataDown);
        Debug.LogError("eventDataDrag:" + eventDataDown.delta + ":" + eventDataDown.position + ":" + eventDataDown.pressPosition + ":" + eventDataDown.scrollDelta);
    }

    /// <summary>
    /// Opens the number pad cleared to zero.
    /// </summary>
    void HanleShowInputPage()
    {
        LMMonoSingleton<SoundManager>.GetInstance().PlaySoundByKey(SOUND_IDX_LIST.SND_UI_COMMON_BUTTON1);
        mInputNumPage.ClearNumText();
        mInputNumPage.gameObject.SetActive(true);
    }
}
