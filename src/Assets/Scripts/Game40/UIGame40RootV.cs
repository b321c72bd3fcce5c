/*
 * Drives the lottery play screen: it builds one selectable play mode per room type from the room
 * status JSON in the lobby's enter response, instantiates a prefab for each, and forwards keypad
 * and button input to the GameIDManager of the active one. The fields record, options and allGame
 * are filled in the same order, so a dropdown index, a record entry and an instance always refer
 * to the same mode, and currentItem holds that shared index. Init rebuilds everything, and it runs
 * on Start, on room enter (event 6) and on reconnect (event 14). Server replies (event 9) pass a
 * logic-sequence check before bet results or back-to-lobby results are handled.
 */
using ClientProto;
using DG.Tweening;
using LotteryProto;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 4D/3D/2D游戏的入口
/// </summary>
public class UIGame40RootV : MonoBehaviour
{
    [HideInInspector]
    public enum KeyState
    {
        down,
        up
    }

    [HideInInspector]
    public enum BtnState
    {
        num,
        bet
    }

    /// <summary>
    /// Instantiated play-mode objects, indexed the same way as record and the dropdown options;
    /// Init destroys and refills it.
    /// </summary>
    private List<GameObject> allGame = new List<GameObject>();
    [HideInInspector]
    public int curGameId = -1;

    public UnityEngine.Sprite[] betNums;

    /// <summary>
    /// Prefab table: an entry whose record value is above 2 is instantiated from the slot of that
    /// value, and lower values are instantiated by list position.
    /// </summary>
    [SerializeField]
    private GameObject[] AllGame;

    [Space(10f)]
    [Header("Vertical")]
    public GameObject imageMask;

    [SerializeField]
    private Text myName;

    [SerializeField]
    private Text myCoin;

    [SerializeField]
    private Image myHead;

    [SerializeField]
    private Button btnBack;

    [SerializeField]
    private GameObject keysObj;

    [SerializeField]
    private GameObject gamePage;

    [SerializeField]
    private Transform gameMiddle;

    [SerializeField]
    private Dropdown dropDown;

    [SerializeField]
    private GameObject imgMask;

    [SerializeField]
    private UILotteryGamePage smallGamePage;

    /// <summary>
    /// Tracks the keypad's slide position so the open and close animations start only on a real
    /// change.
    /// </summary>
    [HideInInspector]
    public KeyState keyData;

    [HideInInspector]
    public BtnState btnData;

    [HideInInspector]
    public int curCountryId;

    /// <summary>
    /// Loaded from PlayerPrefs in Start; it becomes the record value of the combined 4D/3D/2D
    /// entries and the id that ShowPlay uses for idCode below 3.
    /// </summary>
    [HideInInspector]
    public int special4D;

    [HideInInspector]
    public int multiple;

    private GameObject gameItem;

    /// <summary>
    /// Index into allGame, record and options; Update compares it with dropDown.value each frame,
    /// and GetSpecialOdds and GetRateOdd compare it directly with roomType.
    /// </summary>
    private int currentItem;

    /// <summary>
    /// Parsed from the JSON in roomInfo.fixRoomPrivate; every odds and discount lookup reads from
    /// it.
    /// </summary>
    private SC_SUBS_GAME_STATUS gameStatus = new SC_SUBS_GAME_STATUS();

    /// <summary>
    /// Game id of each dropdown entry: the room type, or special4D for the combined entries.
    /// </summary>
    private List<int> record = new List<int>();

    private List<string> options = new List<string>();

    /// <summary>
    /// Last server logic sequence that was accepted; it is set to -1 when a gap forces a reconnect
    /// and is restored by Init.
    /// </summary>
    private int mLogicSeq;

    private static UIGame40RootV _instance;

    private void Awake()
    {
        // The last instance to wake becomes the one returned by Instance().
        _instance = this;
    }

    //监听关闭游戏回到大厅的界面
    void OnDisable()
    {
        // Pairs with the AddListener in OnEnable so repeated enable/disable cycles do not stack
        // handlers on the back button.
        btnBack.GetComponent<Button>().onClick.RemoveListener(MButtonBack);
    }

    public static UIGame40RootV Instance()
    {
        return _instance;
    }

    /// <summary>
    /// 获取赔率
    /// </summary>
    /// <param name="betType">方式Id</param>
    /// <param name="s">m玩法Id</param>
    /// <returns></returns>
    public double GetSpecialOdds(int betType, string s)
    {
        // Looks for a room whose roomType equals currentItem, then the special-odds entry for
        // betType, then the detail whose specalNum equals s. Each loop stops at its first match,
        // so a matching room that lacks betType still ends the search. The result is 0 when
        // nothing matches.
        double num = 0f;
        for (int i = 0; i < gameStatus.roomLists.Length; i++)
        {
            if (currentItem == gameStatus.roomLists[i].roomType)
            {
                for (int j = 0; j < gameStatus.roomLists[i].specailOdds.Length; j++)
                {
                    if (betType == gameStatus.roomLists[i].specailOdds[j].betType)
                    {
                        for (int k = 0; k < gameStatus.roomLists[i].specailOdds[j].detail.Length; k++)
                        {
                            if (s == gameStatus.roomLists[i].specailOdds[j].detail[k].specalNum)
                            {
                                // Odds are stored scaled by 10000, e.g. 95000 becomes 9.5.
                                num = gameStatus.roomLists[i].specailOdds[j].detail[k].odds / 10000f;
                                break;
                            }
                        }
                        break;
                    }
                }
                break;
            }
        }
        return num;
    }

    private void Start()
    {

        imageMask.GetComponent<Button>().onClick.AddListener(OnClickImageMask);

        LMMonoSingleton<GameManager>.GetInstance().CurFuncArea = FuncArea.enFunc_Lottery;
        // PlayerPrefs.GetInt returns 0 when the key is absent, which leaves special4D at 0.
        special4D = PlayerPrefs.GetInt("Special4D");
        UIGame40Root.GetInstance().special4D = special4D;
        // Each listener added here is removed in OnDestroy with the same event id.
        LMMonoSingleton<GlobalEventNotify>.GetInstance().AddEventListener(6, OnRoomEnterEvent);
        LMMonoSingleton<GlobalEventNotify>.GetInstance().AddEventListener(9, OnNormalResponseEvent);
        LMMonoSingleton<GlobalEventNotify>.GetInstance().AddEventListener(14, OnReconnectEvent);
        Init();
    }

    private void OnClickImageMask()
    {
        imageMask.SetActive(false);
        allGame[currentItem].GetComponent<GameIDManager>().SetMaskStatus();
    }

    private void OnRoomEnterEvent(int key, object value)
    {
        Init();
    }

    private void OnReconnectEvent(int key, object value)
    {
        ClientProto.SC_CMD_ROOM_ENTER_body enterBody = LMMonoSingleton<LobbyManager>.GetInstance().mEnterRes;
        if (enterBody == null)
        {
            return;
        }
        FixRoomInfo roomInfo = enterBody.roomInfo;
        // gameStatus is replaced before the check, so it holds the fresh status even when the
        // rebuild is skipped.
        gameStatus = JsonUtility.FromJson<SC_SUBS_GAME_STATUS>(roomInfo.fixRoomPrivate);
        // A reconnect that reports the same nonzero sequence as the one already held skips the
        // rebuild; every other case rebuilds the UI through Init.
        if (enterBody.isReconnect && gameStatus.logicSeq != 0 && gameStatus.logicSeq == mLogicSeq)
        {
            return;
        }
        Debug.Log("断线重连+++++++++++++");
        Init();
    }

    private void OnNormalResponseEvent(int key, object value)
    {
        CMDNormalResponse response = (CMDNormalResponse)value;
        bool needRevert = false;
        Debug.Log("显示当前的CMD" + response.cmd);
        // Bet replies (cmd 1) first pass the sequence check; if it reports a gap, a reconnect has
        // been started and the reply is dropped. Back-to-lobby replies (cmd 12) skip the check.
        switch (response.cmd)
        {
            case 1:
                needRevert = ProcessNeedRevertGame(response.data.logicSeq);
                break;
            case 12:
                break;
        }

        if (needRevert)
        {
            return;
        }

        switch (response.cmd)
        {
            case 1:
                Proc_CMD_BET(response.data);
                break;
            case 12:
                Proc_CMD_BACKTOLOBBY(response.backLobby);
                break;
        }
    }

    //监听关闭游戏，回到大厅界面
    private void OnEnable()
    {
        btnBack.GetComponent<Button>().onClick.AddListener(MButtonBack);
    }

    // 点击了数字 或者金钱的事件  处理器
    public void OnClickNum(int number)
    {
        // The mode is read from UIGame40Root's btnData, not from this class's btnData field.
        if (UIGame40Root.GetInstance().btnData == UIGame40Root.Btn.num)
        {
            allGame[currentItem].GetComponent<GameIDManager>().OnClickNums(number);
        }
        else
        {
            allGame[currentItem].GetComponent<GameIDManager>().OnClickBets(number);
        }
    }

    //随机选号
    public void OnClickRandom()
    {
        imageMask.gameObject.SetActive(true);
        // The seed comes from the first four bytes of a new Guid, and Next(0, 9) returns 0 to 8
        // because the upper bound is exclusive.
        byte[] seedBytes = Guid.NewGuid().ToByteArray();
        int number = BitConverter.ToInt32(seedBytes, 0);
        System.Random random = new System.Random(number);
        number = random.Next(0, 9);
        allGame[currentItem].GetComponent<GameIDManager>().RandomNumber(number);
    }

    // 点击了清除事件 的处理器
    public void OnClickdestory()
    {
        allGame[currentItem].GetComponent<GameIDManager>().Clear();
    }

    // 点击了提交事件的处理器
    public void OnSubmit()
    {
        Debug.Log("提交 所有押注");
        allGame[currentItem].GetComponent<GameIDManager>().SubmitBet();
    }

    private void OnDestroy()
    {
        //销毁时需要取消页面的监听
        if (LMMonoSingleton<GlobalEventNotify>.GetInstanceWithoutCreate() != null)
        {
            LMMonoSingleton<GlobalEventNotify>.GetInstance().RemoveEventListener(6, OnRoomEnterEvent);
            LMMonoSingleton<GlobalEventNotify>.GetInstance().RemoveEventListener(9, OnNormalResponseEvent);
            LMMonoSingleton<GlobalEventNotify>.GetInstance().RemoveEventListener(14, OnReconnectEvent);
        }

        imageMask.GetComponent<Button>().onClick.RemoveListener(OnClickImageMask);

    }

    //展开键盘
    public void ClickKeysEvents()
    {
        // Slides the keypad up to y=40 over 0.5s. Add/subtract keys are enabled only for index 0,
        // which Init fills with the QUICK BET entry.
        if (keyData != KeyState.up)
        {
            keyData = KeyState.up;
            keysObj.GetComponent<RectTransform>().DOAnchorPosY(40f, 0.5f);
            if (currentItem == 0)
            {
                imgMask.gameObject.SetActive(true);
                keysObj.GetComponent<UIGame40Keys>().SetIsCanClickAddAndSub(true);
            }
            else
            {
                keysObj.GetComponent<UIGame40Keys>().SetIsCanClickAddAndSub(false);
            }
        }
    }

    //menuKeys
    public void ClickMenuItems(int idx)
    {
        allGame[currentItem].GetComponent<GameIDManager>().OnclickMenuKeys(idx);
    }

    //闭合键盘
    public void CancelClickKeysEvents()
    {
        if (keyData != KeyState.down)
        {
            keyData = KeyState.down;
            // Slides the keypad back down to y=-195; MButtonBack and Update call this when they
            // hide a mode.
            keysObj.GetComponent<RectTransform>().DOAnchorPosY(-195f, 0.5f);
        }
    }

    /// <summary>
    /// 加按钮点击事件
    /// </summary>
    public void RootAddEvents()
    {
        keysObj.GetComponent<UIGame40Keys>().KeysOnAddEvents();
    }

    public void UpClickRevert(bool value)
    {
        allGame[currentItem].GetComponent<GameIDManager>().ClickUpgMask(value);
    }

    /// <summary>
    /// 获取赔率
    /// </summary>
    /// <param name="betType">方式Id</param>
    /// <returns></returns>
    public LotteryProto.roomOdds GetRateOdd(int betType)
    {
        // Returns the first odds entry for betType in the room whose roomType equals currentItem,
        // or a new empty roomOdds when there is none.
        roomOdds result = new roomOdds();
        for (int i = 0; i < gameStatus.roomLists.Length; i++)
        {
            if (currentItem == gameStatus.roomLists[i].roomType)
            {
                for (int j = 0; j < gameStatus.roomLists[i].odds.Length; j++)
                {
                    if (betType == gameStatus.roomLists[i].odds[j].betType)
                    {
                        result = gameStatus.roomLists[i].odds[j];
                        break;
                    }
                }
                break;
            }
        }
        return result;
    }


    //点击view调用接口
    private void SendRoomBet()
    {
        // Sends an empty bet request as game "40", sub-command 1, and shows the loading page while
        // the reply is pending.
        CS_SUBS_SEND_BET req = new CS_SUBS_SEND_BET();
        string data = JsonUtility.ToJson(req);
        UIManager.ShowUI(UIManager.UIPageType_Loading, false);
        UIManager.SendGameMessage(MessageCmd.CMD_GAME_MESSAGE, "40", 1, data);
    }

    private bool ProcessNeedRevertGame(int clientLogicSeq)
    {
        Debug.LogError("ISEQ:" + clientLogicSeq + ":" + mLogicSeq);
        // Accepts a sequence equal to the stored one or up to two ahead. For example, with
        // mLogicSeq 5, the values 5, 6 and 7 are accepted, while 4 or 8 resets mLogicSeq to -1,
        // starts a reconnect and returns true. An accepted value becomes the new mLogicSeq.
        if (mLogicSeq != clientLogicSeq && mLogicSeq != clientLogicSeq - 1 && mLogicSeq != clientLogicSeq - 2)
        {
            Debug.LogError("ProcessNeedRevertGame:" + clientLogicSeq + ":" + mLogicSeq);
            mLogicSeq = -1;
            NetManager.StartReconnect(false);
            return true;
        }
        mLogicSeq = clientLogicSeq;
        return false;
    }

    private void Proc_CMD_BET(SC_SUBS_SEND_BET infos)
    {
        // On success the active mode's mask is reset and the reply is shown on the details page;
        // on failure the server error code is shown as a tip.
        if (infos.isOk)
        {
            allGame[currentItem].GetComponent<GameIDManager>().ReSetMaskStatus();
            GameObject g = UIManager.ShowUI("UILotteryDetailsPage", false);
            if (null != g)
            {
                UILotteryDetailsPage page = g.GetComponent<UILotteryDetailsPage>();
                if (null != page)
                    page.PageRefreshData(infos);
            }
        }
        else
        {
            Debug.LogError("当前接收的错误信息为：" + infos.error);
            GameManager.ShowMessageTipsWithErrorCode(infos.error, GameManager.enTipsType.enType_Tip, string.Empty);
        }
    }

    //点击回退按钮，退出当前游戏页面返回大厅界面
    private void MButtonBack()
    {
        // Hides the active mode and closes the keypad, then returns from gamePage to smallGamePage
        // without leaving the room.
        allGame[currentItem].SetActive(false);
        allGame[currentItem].GetComponent<GameIDManager>().ReSetMaskStatus();
        CancelClickKeysEvents();
        smallGamePage.gameObject.SetActive(true);
        gamePage.SetActive(false);
    }

    private void Proc_CMD_BACKTOLOBBY(SC_SUBS_ROOM_BACKLOBBY infos)
    {
        // Acts only when the reply concerns the local account's id.
        if (!infos.result)
        {
            Debug.LogError("当前无法退出退出房间" + infos);
        }
        else if (LMMonoSingleton<LoginManager>.GetInstance().mAccountBaseInfo.id.CompareTo(infos.levelPlayerId) == 0)
        {
            // Jetton values at or below -999999999 leave the stored coin total unchanged.
            if (infos.jetton > -999999999)
            {
                LMMonoSingleton<LoginManager>.GetInstance().SetAllCoin(infos.jetton);
            }
            // Switches to the home state only while in the game state. The back reason is cleared
            // first, so an empty or "0" reason leaves it empty.
            if (UpdateManager.CurState == "CStateGame")
            {
                UpdateManager.ChangeState("CStateHome", false);
                LMMonoSingleton<LobbyManager>.GetInstance().SetBackReason(string.Empty);
                if (!string.IsNullOrEmpty(infos.reason) && infos.reason != "0")
                {
                    int reason = 0;
                    // A numeric reason is used as a LocKey for localized text; any other text is
                    // passed on unchanged.
                    if (int.TryParse(infos.reason, out reason))
                    {
                        LMMonoSingleton<LobbyManager>.GetInstance().SetBackReason(LMMonoSingleton<LocManager>.GetInstance().GetText((LocKey)reason));
                    }
                    else
                    {
                        LMMonoSingleton<LobbyManager>.GetInstance().SetBackReason(infos.reason);
                    }
                }
                Debug.LogError("backReason444:" + LMMonoSingleton<LobbyManager>.GetInstance().GetBackReason() + ":");
            }
        }
    }

    private void AddOption(int type)
    {
        // Turns a room type into a dropdown label. Types 0 to 2 and any unlisted type keep the
        // blank label and go to the combined branch.
        string text = " ";
        switch (type)
        {
            case 10:
                text = "50-50";
                break;
            case 11:
                text = "SILANG HOMO";
                break;
            case 12:
                text = "KEMBANG KEMPIS";
                break;
            case 13:
                text = "KOMBINASI";
                break;
            case 0:
            case 1:
            case 2:
                text = " ";
                break;
            case 3:
                text = "COLOK JITU";
                break;
            case 4:
                text = "COLOK BEBAS";
                break;
            case 5:
                text = "COLOK BEBAS 2D";
                break;
            case 14:
                text = "QUICK BET";
                break;
            case 6:
                text = "COLOK NAGA";
                break;
            case 7:
                text = "SHIO";
                break;
            case 8:
                text = "TENGAH TEPI";
                break;
            case 9:
                text = "DASAR";
                break;
        }

        // The combined entries are added only once, guarded by the presence of the KOMBINASI
        // label. For example, with special4D 1, options gains three labels and record gains [1, 1,
        // 1]; with special4D 0, only the two KOMBINASI entries are added.
        if (text == " " || (type == 1 && type == 2))
        {
            if (options.Contains("4D/3D/2D KOMBINASI"))
            {
                return;
            }
            if (special4D == 1)
            {
                options.Add("4D/3D/2D");
                record.Add(special4D);
                Debug.Log("11111111111");
            }
            else if (special4D == 2)
            {
                options.Add("4D/3D/2D");
                record.Add(special4D);
                Debug.Log("222222222222");
            }
            options.Add("4D/3D/2D KOMBINASI");
            options.Add("2D KOMBINASI");
            record.Add(special4D);
            record.Add(special4D);
        }
        else if (text != " ")
        {
            options.Add(text);
            record.Add(type);
        }
    }

    private void CreateGame()
    {
        // Entries with record value 2 or less use AllGame[i-1]. This relies on QUICK BET holding
        // index 0, so with record [14, 1, 1, 1] those entries use AllGame[0..2], while 14 uses
        // AllGame[14].
        for (int i = 0; i < record.Count; i++)
        {
            if (record[i] <= 2)
            {
                gameItem = UnityEngine.Object.Instantiate(AllGame[i - 1], gameMiddle);
            }
            else
            {
                gameItem = UnityEngine.Object.Instantiate(AllGame[record[i]], gameMiddle);
            }
            // Sets a fixed position and unit scale under gameMiddle; each instance stays hidden
            // until Update or ShowPlay activates it.
            gameItem.GetComponent<RectTransform>().localPosition = new Vector2(-1.5f, -45f);
            gameItem.transform.localScale = new Vector3(1f, 1f, 1f);
            allGame.Add(gameItem);
            gameItem.SetActive(value: false);
            if (gameItem.GetComponent<GameIDManager>() != null)
            {
                gameItem.GetComponent<GameIDManager>().SetId(record[i]);
            }
        }
    }

    /// <summary>
    /// 玩法方式的下拉列表选择
    /// </summary>
    private void Update()
    {
        // Polls the dropdown each frame. The old mode is hidden unless the new entry has the same
        // id and that id is not special4D, so moving between combined entries still hides the
        // previous one.
        if (currentItem != dropDown.value)
        {
            if (curGameId != record[dropDown.value] || curGameId == special4D)
            {
                allGame[currentItem].SetActive(value: false);
                allGame[currentItem].GetComponent<GameIDManager>().ReSetMaskStatus();
                CancelClickKeysEvents();
            }
            currentItem = dropDown.value;
            curGameId = record[dropDown.value];
            UIGame40Root.GetInstance().curGameId = curGameId;
            allGame[currentItem].SetActive(value: true);
        }
    }

    /// <summary>
    /// 初始化
    /// </summary>
    private void Init()
    {
        // Does nothing until the lobby holds an enter response.
        ClientProto.SC_CMD_ROOM_ENTER_body enterBody = LMMonoSingleton<LobbyManager>.GetInstance().mEnterRes;
        if (enterBody != null)
        {
            if (enterBody.isReconnect)
            {
                GameObject g = UIManager.ShowUI(UIManager.GetTipsPageType(), false);
                if (null != g)
                {
                    UITipsPage page = g.GetComponent<UITipsPage>();
                    if (null != page)
                        page.OpenTipsPage(LMMonoSingleton<LocManager>.GetInstance().GetText(LocKey.KEY_GAME4_REVERT_OVER), 1f);
                }
            }
            // The logic sequence and country come from the server status, and the country is
            // mirrored to UIGame40Root.
            gameStatus = JsonUtility.FromJson<SC_SUBS_GAME_STATUS>(enterBody.roomInfo.fixRoomPrivate);
            mLogicSeq = gameStatus.logicSeq;
            curCountryId = gameStatus.countryType;
            UIGame40Root.GetInstance().curCountryId = curCountryId;
            myCoin.text = GameHelper.GetMoneyStr(LMMonoSingleton<LoginManager>.GetInstance().GetAccountBaseInfo().coin);
            myName.text = LMMonoSingleton<LoginManager>.GetInstance().GetAccountBaseInfo().name;
            // Old instances are destroyed, and all lists and dropdown options are cleared, before
            // rebuilding so that indices realign from zero.
            foreach (GameObject item in allGame)
            {
                UnityEngine.Object.Destroy(item);
            }
            allGame.Clear();
            record.Clear();
            options.Clear();
            dropDown.ClearOptions();
            currentItem = 0;
            // QUICK BET is added first so that it holds index 0, which ClickKeysEvents and the
            // odds copy below depend on.
            AddOption(14);
            for (int i = 0; i < gameStatus.roomLists.Length; i++)
            {
                AddOption(gameStatus.roomLists[i].roomType);
            }
            CreateGame();
            // Options are added after CreateGame in the same order as record, so each dropdown
            // index matches its instance.
            dropDown.AddOptions(options);
            for (int j = 0; j < allGame.Count; j++)
            {
                allGame[j].GetComponent<GameIDManager>().MakeCountryId(gameStatus.countryType, gameStatus.gameUniqueId, gameStatus.dateStr);
                for (int k = 0; k < gameStatus.roomLists.Length; k++)
                {
                    // Each instance gets the odds of the room matching its curRoomType. Rooms of
                    // type 8 to 12 also give their odds to the QUICK BET instance at index 0.
                    if (allGame[j].GetComponent<GameIDManager>().curRoomType == gameStatus.roomLists[k].roomType)
                    {
                        allGame[j].GetComponent<GameIDManager>().SetOdds(gameStatus.roomLists[k]);
                        if (gameStatus.roomLists[k].roomType == 10 || gameStatus.roomLists[k].roomType == 8 || gameStatus.roomLists[k].roomType == 9 || gameStatus.roomLists[k].roomType == 11 || gameStatus.roomLists[k].roomType == 12)
                        {
                            allGame[0].GetComponent<GameIDManager>().SetOdds(gameStatus.roomLists[k]);
                        }
                        break;
                    }
                }
            }
            // When the rebuild happens while a mode is open, that same mode is reopened.
            if (gamePage.activeSelf)
            {
                ShowPlay(curGameId);
            }
        }
    }

    public int GetLogicSeq()
    {
        return mLogicSeq;
    }

    //根据电脑数字进入到具体的玩法界面
    public void ShowPlay(int idCode)
    {
        // Ids below 3 become special4D with default index 1. The first record match then sets both
        // dropDown.value and currentItem, so Update sees no change. If nothing matches,
        // currentItem keeps its earlier value.
        if (idCode < 3)
        {
            currentItem = 1;
            curGameId = special4D;
        }
        else
        {
            curGameId = idCode;
        }
        UIGame40Root.GetInstance().curGameId = curGameId;
        for (int i = 0; i < record.Count; i++)
        {
            if (curGameId == record[i])
            {
                dropDown.value = i;
                currentItem = i;
                break;
            }
        }
        allGame[currentItem].SetActive(true);
        gamePage.SetActive(true);
    }

    /// <summary>
    /// 概率计算方式
    /// </summary>
    /// <param name="money">下注金额</param>
    /// <param name="bedNumber">倍数</param>
    /// <param name="type">类型 1.2.3.4定位类型 -1，代表没有</param>
    /// <returns></returns>
    public double GetWinMoneyNoGuide(int money, int bedNumber, int type = 1)
    {
        // Both arguments must be positive, and the result is computed from bedNumber and the
        // room's disc_normal. Every room whose roomType equals curGameId is visited, so the last
        // match wins.
        if (money <= 0 || bedNumber <= 0)
        {
            Debug.Log("钱数或者类型不正确");
            return 0;
        }
        double num = 0f;
        for (int i = 0; i < gameStatus.roomLists.Length; i++)
        {
            if (curGameId == gameStatus.roomLists[i].roomType)
            {
                if (type < 0)
                {
                    // For negative type, the factor is bedNumber*(1+type); e.g. type -1 gives 0.
                    num = (bedNumber * type + bedNumber) * (gameStatus.roomLists[i].disc.disc_normal / 10000f);
                }
                else
                {
                    // For example, bedNumber 100 with disc_normal 9000 gives 100*0.9 = 90.
                    num = bedNumber * (gameStatus.roomLists[i].disc.disc_normal / 10000f);
                }
            }
        }
        return num;
    }

    public void ShowErrorTips(string text)
    {
        // Shows the tips page with the text; nothing happens if the page or its component cannot
        // be found.
        GameObject g = UIManager.ShowUI(UIManager.GetTipsPageType(), false);
        if (null != g)
        {
            UITipsPage page = g.GetComponent<UITipsPage>();
            if (null != page)
                page.OpenTipsPage(text, 1f);
        }
    }

    /// <summary>
    /// 赔率计算方式
    /// </summary>
    /// <param name="num">投注值</param>
    /// <param name="bedNumber">投注倍数</param>
    /// <param name="status">0,减 1.2.3.4.定位购买方式</param>
    /// <returns></returns>
    public double BettingMoney(int num, int bedNumber, int status)
    {
        // The result is num*(1-status), where num is first multiplied by (1+bedNumber) when
        // bedNumber is negative. For example, num 10 gives 10 for status 0, 0 for status 1 and -10
        // for status 2. The arithmetic is done in int and only then widened to double.
        if (num <= 0)
        {
            return 0;
        }
        double index = 0f;
        if (bedNumber < 0)
        {
            index = (num * bedNumber + num) - (num * bedNumber + num) * status;
        }
        else
        {
            index = num - num * status;
        }
        return index;
    }
}
