/*
 * Drives the slot-machine room screen. It keeps a table of server-reported slot games keyed by
 * game id, draws every card in the horizontal and vertical layouts from that table, and opens a
 * game's page when a card is chosen. Awake prunes the card arrays before OnEnable and Start use
 * them. Start wires the buttons, initialises each card's downloader, either reopens the game the
 * player came back from or shows a tip, and subscribes to the room-list event. Update polls the
 * lobby for the game list while the list is shown, each reply widens the gap, and a successful
 * open stops polling until ShowGameList restarts it.
 */
using DG.Tweening;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

using ClientProto;
using Evrolia;

//老虎机包括以下游戏
//FiveDragon，CashCave，SuperDragonDeluxe，SuperDragon，Party Bird，NostrumGems
//逻辑：ViewForDragons处理水平滚动相关，本脚本处理竖屏点击事件和游戏状态
internal sealed class UIRoomSlotMachine : MonoBehaviour
{
    [Header("Horizontal")]
    [SerializeField] private Button m_CloseButton;
    [SerializeField] private Button m_BankButton;
    [SerializeField] private GameObject m_GameListRoot;
    [SerializeField] private ViewForDragons m_DragonScroll;
    /// <summary>
    /// Cards of the horizontal layout. Awake may shrink this array and rename its entries, and each
    /// card's object name is the key looked up in _slotGameList.
    /// </summary>
    [SerializeField] private UIRoomSlotMachineItem[] m_SlotMachineItemArray;

    [Header("Vertical")]
    [Space(10)]
    [SerializeField] private Button m_CloseButtonV;
    [SerializeField] private Button m_BankButtonV;
    [SerializeField] private GameObject m_GameListRootV;
    [SerializeField] private ViewForDragons m_DragonScrollV;
    /// <summary>
    /// Vertical counterpart of m_SlotMachineItemArray, pruned and keyed the same way.
    /// </summary>
    [SerializeField] private UIRoomSlotMachineItem[] m_SlotMachineItemArrayV;

    private enum EnCurGameStatus
    {
        None,
        FiveDragon,
    }

    /// <summary>
    /// This event carries an M2C_RoomListInfo payload, which OnMessageNotifyHandle casts to without
    /// checking.
    /// </summary>
    private const int RoomSlotGameStatusEventId = LobbyManager.EVENT_ROOM_LIST;

    /// <summary>
    /// Polling runs only while this is None. ShowGameList resets it to None.
    /// </summary>
    private EnCurGameStatus _enCurGameStatus = EnCurGameStatus.None;
    /// <summary>
    /// Held game pages. When one is non-null, its Open method reactivates it, and DestroyAllGames
    /// hides its table page and drops the reference.
    /// </summary>
    private GameObject _dragonPageGo;
    private GameObject _cashcovePageGo;
    private GameObject _sdDeluxePageGo;
    private GameObject _superDragonPageGo;
    private GameObject _birdpartyPageGo;
    private GameObject _NostrumGemsPageGo;
    /// <summary>
    /// Page name of the game last opened through PageOpenByGameID_AfterForceUpdate. DestroyAllGames
    /// hides that page and resets this to null.
    /// </summary>
    private string _pageOpenByGameIDStr;

    //Key:GameSiteId
    private Dictionary<string, ClientProto.SoltUnitInfo> _slotGameList = new Dictionary<string, ClientProto.SoltUnitInfo>();

    internal static readonly string GameDragonId = "17";
    internal static readonly string GameCashCoveId = "18";
    internal static readonly string GameSuperDragonId = "19";
    internal static readonly string GameSuperDragonDeluxeId = "20";
    internal static readonly string GameNostrumGemsID = "25";

    /// <summary>
    /// Seconds to wait after a server reply before the next request.
    /// </summary>
    private float _requestLockTime = 40f;// 锁定请求时间
    /// <summary>
    /// Seconds before another request is sent when no reply has yet pushed the timer out.
    /// </summary>
    private float _messageWaitTime = 5f;//请求的等待时间
    /// <summary>
    /// Time of the next poll. The value -1 stops polling, which JumpOrOpenGame sets once a game
    /// page opens.
    /// </summary>
    private float _nextRequestTime = -1f;

    /// <summary>
    /// These two values fill the format arguments of the open-room tip text.
    /// </summary>
    private string _showTipsLeft = "1";
    private string _showTipsRight = "100";

    /// <summary>
    /// Game ids copied from the login game list on the first reply that finds them. While this list
    /// is empty, no filter is applied.
    /// </summary>
    private List<string> _serverGameIds = new List<string>();

    private void OnEnable()
    {
        // Runs after Awake has pruned the arrays, so RefreshUI sees the final cards. Because the
        // table was just cleared, every card shows the no-game state until the first reply
        // arrives.
        UIManager.HideUI("UISlotMachineResPage");
        _slotGameList.Clear();
        RefreshUI();

        // Makes the poll due at once, so the next Update sends a request.
        _nextRequestTime = Time.time;

    }

    /// <summary>
    /// Opens a game page by a numeric id string and reports whether that page is now active. An
    /// empty or non-numeric id returns false. If the id maps to the page already recorded, the
    /// method returns true at once; otherwise any other recorded page is hidden first. A pending
    /// download prompt returns false before the lobby is asked to enter the game.
    /// </summary>
    private bool PageOpenByGameID_AfterForceUpdate(string gameID)
    {

        int gamevalue = 0;
        if (int.TryParse(gameID, out gamevalue))
        {
            string pageName = GameListUtils.GetPageName(gamevalue, GameListUtils.GamePageType.RoomPage, 0);

            if (_pageOpenByGameIDStr == pageName)
            {
                return true;
            }
            else
            {
                if (!string.IsNullOrEmpty(_pageOpenByGameIDStr))
                {
                    UIManager.HideUI(_pageOpenByGameIDStr);
                }
            }
            // 判断资源是否已经下载

            if (CheckIsNewGameByID(((GameListUtils.SlotGameId)gamevalue).ToString(), LocManager.GetInstance().GetText(LocKey.KEY_EVROLIA_DOWNLOAD_PROMPT_CONTENT), GetItemGameObjectsByGameId(gameID)))
            {
                // A true result means the download prompt is showing, so the game is not entered
                // this time.
                return false;
            }




            //游戏资源是否加载完成，如果加载完成直接显示
            LobbyManager.GetInstance().EnterGameSceneFixRoom(gameID, string.Empty, -1L);
            // The page is looked up right after the enter call. Only if it is already active is it
            // recorded and success reported.
            GameObject pageGO = UIManager.GetPage(pageName);
            if (pageGO != null && pageGO.activeSelf)
            {
                _pageOpenByGameIDStr = pageName;
                return true;
            }
            else
            {
                return false;
            }

        }
        else
        {
            return false;
        }
    }

    /// <summary>
    /// Collects the objects of every card in both layouts whose id equals gameId, horizontal cards
    /// first. CheckIsNewGameByID lets the downloader of the first one show the prompt.
    /// </summary>
    private GameObject[] GetItemGameObjectsByGameId(string gameId)
    {
        List<GameObject> itemGos = new List<GameObject>();
        foreach (var item in m_SlotMachineItemArray)
        {
            if (item.id == gameId)
            {
                itemGos.Add(item.gameObject);
            }
        }
        foreach (var item in m_SlotMachineItemArrayV)
        {
            if (item.id == gameId)
            {
                itemGos.Add(item.gameObject);
            }
        }
        return itemGos.ToArray();
    }

    /// <summary>
    /// Opens the card at index in the horizontal array, using its object name. A null array or an
    /// out-of-range index is ignored.
    /// </summary>
    internal void EnterGame(int index)
    {
        if (m_SlotMachineItemArray == null)
            return;
        if (index < 0 || index >= m_SlotMachineItemArray.Length)
            return;
        JumpOrOpenGame(m_SlotMachineItemArray[index].name);

    }

    internal void OpenBankPage()
    {
        SoundManager.GetInstance().PlaySoundByKey(LocKeySound.FIVEDRAGON_CLICK);
        UIManager.ShowUI("UIBankGartaroPage", false);
    }

    private void RefreshForceUpdateInfo()
    {
        // Runs from Awake, so each array holds only the cards this build should show by the time
        // OnEnable refreshes them.
        m_SlotMachineItemArray = ForceUpdateGetNewSlotMachineItem(m_SlotMachineItemArray);
        m_SlotMachineItemArrayV = ForceUpdateGetNewSlotMachineItem(m_SlotMachineItemArrayV);
    }

    private void RefreshUI()
    {
        RefreshItems(m_SlotMachineItemArray);
        RefreshItems(m_SlotMachineItemArrayV);
    }

    /// <summary>
    /// A card whose name is a key in _slotGameList gets that info; every other card shows the
    /// no-game state.
    /// </summary>
    private void RefreshItems(UIRoomSlotMachineItem[] items)
    {
        if (items == null)
        {
            return;
        }
        foreach (var item in items)
        {
            SoltUnitInfo slotInfo;
            if (_slotGameList.TryGetValue(item.name, out slotInfo))
            {
                item.SetSlotInfo(slotInfo);
            }
            else
            {
                item.ShowNoGame();
            }
        }
    }

    /// <summary>
    /// Chooses between the old and new variants of the Dragon and CashCove cards. Each flag array
    /// pairs a variant id with whether that variant is on, so exactly one id of each pair is
    /// enabled. Cards with other ids pass through unchanged. Null results from
    /// ReplaceForceUpdateItem are dropped, and every remaining card is then activated.
    /// </summary>
    private UIRoomSlotMachineItem[] ForceUpdateGetNewSlotMachineItem(UIRoomSlotMachineItem[] items)
    {
        List<UIRoomSlotMachineItem> newItems = new List<UIRoomSlotMachineItem>(items);
        GameListUtils.SlotGameId[] dragonIds = { GameListUtils.SlotGameId.SlotMachine, GameListUtils.SlotGameId.FiveDragonNew };
        bool[] dragonEnabled = { !GameListUtils.IsFiveDragonNew, GameListUtils.IsFiveDragonNew };
        GameListUtils.SlotGameId[] cashCoveIds = { GameListUtils.SlotGameId.CashCove, GameListUtils.SlotGameId.CashCoveNew };
        bool[] cashCoveEnabled = { !GameListUtils.IsCashCoveNew, GameListUtils.IsCashCoveNew };

        // items and newItems are indexed in parallel here. This works because nulls are removed
        // only after the loop.
        for (int i = 0; i < newItems.Count; i++)
        {
            if (items[i].id == GameDragonId)
            {
                newItems[i] = ReplaceForceUpdateItem(items[i], dragonIds, dragonEnabled);
            }
            else if (items[i].id == GameCashCoveId)
            {
                newItems[i] = ReplaceForceUpdateItem(items[i], cashCoveIds, cashCoveEnabled);
            }
        }

        newItems.RemoveAll(item => item == null);
        newItems.ForEach(item => item.gameObject.SetActive(true));
        return newItems.ToArray();
    }

    /// <summary>
    /// Scans the ids from last to first for the one equal to the card's object name. Example with
    /// IsFiveDragonNew true: a card named after FiveDragonNew matches at index 1 with its flag on,
    /// so it is kept and renamed to the number of SlotMachine. A card named after SlotMachine
    /// matches at index 0 with its flag off, so it is destroyed. A card that matches no id also
    /// returns null.
    /// </summary>
    private UIRoomSlotMachineItem ReplaceForceUpdateItem(UIRoomSlotMachineItem item, GameListUtils.SlotGameId[] gameIds, bool[] enabledFlags)
    {
        for (int i = gameIds.Length - 1; i >= 0; i--)
        {
            if (item.gameObject.name != ((int)gameIds[i]).ToString())
            {
                continue;
            }
            if (enabledFlags[i])
            {
                // Renaming to the first id gives the kept variant the same _slotGameList key
                // whichever variant it was.
                item.gameObject.name = ((int)gameIds[0]).ToString();
                return item;
            }
            item.gameObject.SetActive(false);
            Destroy(item.gameObject);
            return null;
        }
        return null;
    }

    /// <summary>
    /// Tells the bank page's UIBankRecordPage that clicks come from the lobby. If that page or
    /// component is absent, only the sound plays.
    /// </summary>
    internal void BankRecordClick()
    {
        SoundManager.GetInstance().PlaySoundByKey(LocKeySound.FIVEDRAGON_CLICK);

        GameObject sourceGo = UIManager.GetPage("UIBankGartaroPage");

        if (sourceGo != null)
        {

            UIBankRecordPage bankPageScript = sourceGo.GetComponent<UIBankRecordPage>();

            if (bankPageScript != null)
            {
                bankPageScript.SetClickEvent(UIBankRecordPageWlClick.PageType.Lobby);

            }

        }
    }

    /// <summary>
    /// Order matters here. The scroll views are started and set to page 1 before
    /// OnMessageBackHandle_Start may open a game page over them, and that call also subscribes to
    /// the room-list event.
    /// </summary>
    void Start()
    {
        SoundManager.GetInstance().StopAllEffects();

        SoundManager.GetInstance().PlayMusicByKey(LocKeySound.FIVEDRAGON_BG_LOBBY, true);
        if (m_CloseButton != null)
        {
            m_CloseButton.onClick.AddListener(CloseSlotMachineGames);
        }
        if (m_CloseButtonV != null)
        {
            m_CloseButtonV.onClick.AddListener(CloseSlotMachineGames);
        }

        if (m_DragonScroll != null)
        {
            m_DragonScroll.MyStart();
            m_DragonScroll.JumpToPage(1);
        }

        if (m_DragonScrollV != null)
        {
            m_DragonScrollV.MyStart();
            m_DragonScrollV.JumpToPage(1);
        }

        if (m_BankButton != null)
        {
            m_BankButton.onClick.AddListener(OpenBankPage);
        }
        if (m_BankButtonV != null)
        {
            m_BankButtonV.onClick.AddListener(OpenBankPage);
        }
        OnMessageBackHandle_Start();
    }

    /// <summary>
    /// Hides this screen only while the home page exists; otherwise the click just plays the sound.
    /// </summary>
    internal void CloseSlotMachineGames()
    {
        SoundManager.GetInstance().PlaySoundByKey(LocKeySound.FIVEDRAGON_CLICK);

        if (UIManager.GetPage(UIManager.UIPageType_Home) != null)
        {
            UIManager.HideUI("UIRoomSlotMachine");
        }
    }

    /// <summary>
    /// Set in Awake and cleared in OnDestroy, so GetInstance returns null before Awake and after
    /// destruction.
    /// </summary>
    static UIRoomSlotMachine _instance;

    internal static UIRoomSlotMachine GetInstance()
    {
        return _instance;
    }


    private void Awake()
    {
        _instance = this;
        RefreshForceUpdateInfo();
    }

    void OnDestroy()
    {
        // Clears the instance first, then hides any open game pages, then unhooks the listeners
        // and switches the music.
        _instance = null;

        DestroyAllGames();
        RemoveCloseBtnClickEvent();
    }
    //删除关闭按钮点击事件
    private void RemoveCloseBtnClickEvent()
    {
        if (m_CloseButton != null)
        {
            m_CloseButton.onClick.RemoveListener(CloseSlotMachineGames);
        }
        if (m_CloseButtonV != null)
        {
            m_CloseButtonV.onClick.RemoveListener(CloseSlotMachineGames);
        }

        if (m_BankButton != null)
        {
            m_BankButton.onClick.RemoveListener(OpenBankPage);
        }
        if (m_BankButtonV != null)
        {
            m_BankButtonV.onClick.RemoveListener(OpenBankPage);
        }
        // Also drops the room-list subscription made in OnMessageBackHandle_Start. The check skips
        // removal when no notifier instance exists.
        if (GlobalEventNotify.GetInstanceWithoutCreate() != null)
        {
            GlobalEventNotify.GetInstanceWithoutCreate().RemoveEventListener(RoomSlotGameStatusEventId, OnMessageNotifyHandle);
        }
        if (SoundManager.GetInstanceWithoutCreate() != null)
        {
            // Replaces the room music that Start began with the login music.
            SoundManager.GetInstanceWithoutCreate().PlayMusicByKey(MUSIC_IDX_LIST.MUSIC_LOGIN, true);
        }
    }

    /// <summary>
    /// Returns from a game page to the list. It shows both list roots, hides the game pages, and
    /// resets the enter action and status so polling can run. It then requests the game list at
    /// once.
    /// </summary>
    internal void ShowGameList()
    {
        _nextRequestTime = Time.time;
        if (m_GameListRoot != null)
        {
            m_GameListRoot.SetActive(true);
        }
        if (m_GameListRootV != null)
        {
            m_GameListRootV.SetActive(true);
        }
        DestroyAllGames();
        RefreshUI();
        GameManager.GetInstance().SetEnterGameAction(enEnterGameAction.enFunc_SlotMachine);
        _enCurGameStatus = EnCurGameStatus.None;
        LobbyManager.GetInstance().RequestGamesList();
        _nextRequestTime = Time.time;
    }

    /// <summary>
    /// 机器收到消息更新状态
    /// </summary>
    internal void OnMessageBackHandle_Start()
    {
        // Every card's downloader is initialised before any Open call, because CheckIsNewGameByID
        // reads them.
        UIDoItemDownScp itemDownScp = null;
        if (m_SlotMachineItemArray != null)
        {
            foreach (var item in m_SlotMachineItemArray)
            {
                itemDownScp = item.GetComponent<UIDoItemDownScp>();
                if (itemDownScp != null)
                {
                    itemDownScp.Init();
                }
            }
        }
        if (m_SlotMachineItemArrayV != null)
        {
            foreach (var item in m_SlotMachineItemArrayV)
            {
                itemDownScp = item.GetComponent<UIDoItemDownScp>();

                if (itemDownScp != null)
                {
                    itemDownScp.Init();
                }
            }
        }

        // The current enter action names the game the player came back from, and that game's page
        // is opened again.
        if (GameManager.GetInstance().CurFunctionEnum == enEnterGameAction.enFunc_FiveDragon)
        {
            OpenDragonPage();
        }
        else if (GameManager.GetInstance().CurFunctionEnum == enEnterGameAction.enFunc_CashCove)
        {
            OpenCashcovePage();
        }
        else if (GameManager.GetInstance().CurFunctionEnum == enEnterGameAction.enFunc_SDDeluxe)
        {
            OpenSuperDragonDeluxePage();
        }
        else if (GameManager.GetInstance().CurFunctionEnum == enEnterGameAction.enFunc_SuperDragon)
        {
            OpenSuperDragonPage();
        }
        else if (GameManager.GetInstance().CurFunctionEnum == enEnterGameAction.enFunc_BirdParty)
        {
            // back from its table (which is the game's page here): the room shows its list; the card enters again
            GameManager.GetInstance().SetEnterGameAction(enEnterGameAction.enFunc_SlotMachine);
        }
        else if (GameManager.GetInstance().CurFunctionEnum == enEnterGameAction.enFunc_NostrumGems)
        {
            OpenNostrumGemsPage();
        }
        else if (PageOpenByGameID_AfterForceUpdate(GameManager.GetInstance().CurFunOpenVal))
        {
            // Clearing the stored id once its page opens keeps it from being reopened on a later
            // Start.
            GameManager.GetInstance().CurFunOpenVal = string.Empty;
        }
        else
        {
            // No page was opened, so the open-room tip is shown for two seconds, with
            // _showTipsLeft and _showTipsRight filled into its format.
            GameObject searchPage = UIManager.GetPage(UIManager.GetTipsPageType());
            if (searchPage != null)
            {
                UITipsPage component = searchPage.GetComponent<UITipsPage>();
                if (component != null)
                {
                    string rangeStr = string.Format(LocManager.GetInstance().GetText(LocKey.KEY_EVROLIA_OPEN_ROOM_TIPS), _showTipsLeft, _showTipsRight);
                    component.OpenTipsPage(rangeStr, 2f);
                }
            }
        }





        // Subscribed here rather than in OnEnable, so it stays registered until OnDestroy removes
        // it.
        GlobalEventNotify.GetInstance().AddEventListener(RoomSlotGameStatusEventId, OnMessageNotifyHandle);
    }
    /// <summary>
    /// Hides the table page of each held game page, found by LobbyManager.GetTableKey on its id,
    /// plus the page opened by id. Each reference is then forgotten, so a second call does nothing.
    /// </summary>
    private void DestroyAllGames()
    {
        if (_dragonPageGo != null)
        {
            UIManager.HideUI(LobbyManager.GetTableKey(GameDragonId));
            _dragonPageGo = null;
        }
        if (_cashcovePageGo != null)
        {
            UIManager.HideUI(LobbyManager.GetTableKey(GameCashCoveId));
            _cashcovePageGo = null;
        }
        if (_sdDeluxePageGo != null)
        {
            UIManager.HideUI(LobbyManager.GetTableKey(GameSuperDragonDeluxeId));
            _sdDeluxePageGo = null;
        }
        if (_superDragonPageGo != null)
        {
            UIManager.HideUI(LobbyManager.GetTableKey(GameSuperDragonId));
            _superDragonPageGo = null;
        }
        if (_birdpartyPageGo != null)
        {
            UIManager.HideUI(LobbyManager.GetTableKey("21"));
            _birdpartyPageGo = null;
        }
        if (_NostrumGemsPageGo != null)
        {
            UIManager.HideUI(LobbyManager.GetTableKey(GameNostrumGemsID));
            _NostrumGemsPageGo = null;
        }

        if (_pageOpenByGameIDStr != null)
        {
            UIManager.HideUI(_pageOpenByGameIDStr);
            _pageOpenByGameIDStr = null;
        }
    }

    /// <summary>
    /// Returns true only when the first target carrying a UIDoItemDownScp reports a new game and
    /// its ShowDownloadPrompt returns true; callers then stop. Targets without that component are
    /// skipped, and finding none gives false. Because of the &amp;&amp;, the prompt is shown only
    /// when IsNewGame is true.
    /// </summary>
    private bool CheckIsNewGameByID(string gameName, string promptContent, params GameObject[] targets)
    {
        if (targets == null)
        {
            return false;
        }

        List<UIDoItemDownScp> downScps = new List<UIDoItemDownScp>();
        foreach (GameObject target in targets)
        {
            UIDoItemDownScp downScp = target.GetComponent<UIDoItemDownScp>();
            if (downScp != null)
            {
                downScps.Add(downScp);
            }
        }

        if (downScps.Count == 0)
        {
            Debug.Log("------------ no data-------------");
            return false;
        }

        return downScps[0].IsNewGame() && downScps[0].ShowDownloadPrompt(promptContent, () =>
        {
            for (int i = 1; i < downScps.Count; i++)
            {
                downScps[i].StartDownload();
            }
        });
    }

    /// <summary>
    /// All Open methods follow the same pattern. A pending download prompt returns false. A held
    /// page is reactivated; otherwise the lobby is asked to enter the game through
    /// EnterGameSceneFixRoom. The result is true only when a held page is active.
    /// </summary>
    private bool OpenNostrumGemsPage()
    {
        if (CheckIsNewGameByID(GameListUtils.NostrumGemsName, LocManager.GetInstance().GetText(LocKey.KEY_EVROLIA_DOWNLOAD_PROMPT_CONTENT), GetItemGameObjectsByGameId(GameNostrumGemsID)))
        {
            return false;
        }
        if (_NostrumGemsPageGo != null)
        {
            _NostrumGemsPageGo.SetActive(true);
        }
        else
        {
            LobbyManager.GetInstance().EnterGameSceneFixRoom(GameNostrumGemsID, string.Empty, -1L);

        }
        return _NostrumGemsPageGo != null && _NostrumGemsPageGo.activeSelf == true;
    }

    // 猫庄，active为false时，判断是否下载请求资源；true时，更新页面
    private bool OpenCashcovePage()
    {
        // Uses its own download prompt key, as do the SuperDragon pages.
        if (CheckIsNewGameByID(GameListUtils.SlotGameId.CashCove.ToString(), LocManager.GetInstance().GetText(LocKey.KEY_GAME18_DOWNLOAD_PROMPT_CONTENT), GetItemGameObjectsByGameId(GameCashCoveId)))
        {
            return false;
        }

        if (_cashcovePageGo != null)
        {
            _cashcovePageGo.SetActive(true);
        }
        else
        {
            LobbyManager.GetInstance().EnterGameSceneFixRoom(GameCashCoveId, string.Empty, -1L);
        }
        return _cashcovePageGo != null && _cashcovePageGo.activeSelf == true;
    }

    // 如果页面active为false，判断需要下载请求资源且更新active属性
    private bool OpenDragonPage()
    {
        if (CheckIsNewGameByID(GameListUtils.FiveDragonName, LocManager.GetInstance().GetText(LocKey.KEY_EVROLIA_DOWNLOAD_PROMPT_CONTENT_5DRAGON), GetItemGameObjectsByGameId(GameDragonId)))
        {
            return false;
        }
        if (_dragonPageGo != null)
        {
            _dragonPageGo.SetActive(true);
        }
        else
        {
            LobbyManager.GetInstance().EnterGameSceneFixRoom(GameDragonId, string.Empty, -1L);

        }
        return _dragonPageGo != null && _dragonPageGo.activeSelf == true;
    }

    private bool OpenSuperDragonDeluxePage()
    {
        if (CheckIsNewGameByID(GameListUtils.SlotGameId.SuperDragonDeluxe.ToString(), LocManager.GetInstance().GetText(LocKey.KEY_GAME20_DOWNLOAD_PROMPT_CONTENT), GetItemGameObjectsByGameId(GameSuperDragonDeluxeId)))
        {
            return false;
        }
        if (_sdDeluxePageGo != null)
        {
            _sdDeluxePageGo.SetActive(true);
        }
        else
        {
            LobbyManager.GetInstance().EnterGameSceneFixRoom(GameSuperDragonDeluxeId, string.Empty, -1L);
        }
        return _sdDeluxePageGo != null && _sdDeluxePageGo.activeSelf == true;
    }

    private bool OpenSuperDragonPage()
    {
        if (CheckIsNewGameByID(GameListUtils.SlotGameId.SuperDragon.ToString(), LocManager.GetInstance().GetText(LocKey.KEY_GAME19_DOWNLOAD_PROMPT_CONTENT), GetItemGameObjectsByGameId(GameSuperDragonId)))
        {
            return false;
        }
        if (_superDragonPageGo != null)
        {
            _superDragonPageGo.SetActive(true);
        }
        else
        {
            LobbyManager.GetInstance().EnterGameSceneFixRoom(GameSuperDragonId, string.Empty, -1L);
        }
        return _superDragonPageGo != null && _superDragonPageGo.activeSelf == true;
    }

    /// <summary>
    /// Called only from JumpOrOpenGame. Coming back from this game goes through the enter-action
    /// reset in OnMessageBackHandle_Start instead.
    /// </summary>
    private bool OpenBirdpartyPage()
    {
        if (CheckIsNewGameByID(GameListUtils.SlotGameId.BirdsParty.ToString(), LocManager.GetInstance().GetText(LocKey.KEY_EVROLIA_DOWNLOAD_PROMPT_CONTENT), GetItemGameObjectsByGameId("21")))
        {
            return false;
        }
        if (_birdpartyPageGo != null)
        {
            _birdpartyPageGo.SetActive(true);
        }
        else
        {
            LobbyManager.GetInstance().EnterGameSceneFixRoom("21", string.Empty, -1L);
        }
        return _birdpartyPageGo != null && _birdpartyPageGo.activeSelf == true;

    }

    private void Update()
    {
        NextTimeRequestUIRoomSlotMachineGameStatus();
    }
    /// <summary>
    /// 定时请求
    /// </summary>
    private void NextTimeRequestUIRoomSlotMachineGameStatus()
    {
        // Polls only when polling is not stopped by -1, the poll is due, and the status is None.
        // Example: a request at 10 s sets the next poll to 15 s, and a reply at 11 s moves it to
        // 51 s.
        if (_nextRequestTime != -1 && Time.time >= _nextRequestTime && _enCurGameStatus == EnCurGameStatus.None)
        {
            LobbyManager.GetInstance().RequestGamesList();

            _nextRequestTime = Time.time + _messageWaitTime;
        }

    }

    private void OnMessageNotifyHandle(int EventId, object data)
    {
        // The payload must be an M2C_RoomListInfo; any other type makes this cast throw.
        ClientProto.M2C_RoomListInfo notifyData = (ClientProto.M2C_RoomListInfo)data;
        if (LoginManager.GetInstance().GetGameList().gamelist != null && LoginManager.GetInstance().GetGameList().gamelist.Length > 0)
        {
            // The login list is copied only while the cache is empty. It is cleared again only
            // when the login list turns up empty.
            if (_serverGameIds.Count == 0)
            {
                for (int i = 0; i < LoginManager.GetInstance().GetGameList().gamelist.Length; i++)
                {
                    _serverGameIds.Add(LoginManager.GetInstance().GetGameList().gamelist[i].gameid);
                }
            }
        }
        else
        {
            if (_serverGameIds.Count > 0)
            {
                _serverGameIds.Clear();
            }
        }

        if (notifyData.gamelist != null)
        {
            foreach (var item in notifyData.gamelist)
            {
                // An empty id cache lets every reported game through.
                if ((_serverGameIds.Count == 0 || _serverGameIds.Contains(item.gameId))
                    )
                {

                    // Existing entries are replaced, so each card shows the latest info.
                    if (_slotGameList.ContainsKey(item.gameId))
                    {
                        _slotGameList[item.gameId] = item;
                    }
                    else
                    {
                        _slotGameList.Add(item.gameId, item);
                    }
                }


            }
            // Cards are redrawn only when the reply carries a list.
            RefreshUI();
        }
        // Every reply, with or without a list, pushes the next poll _requestLockTime seconds
        // ahead.
        _nextRequestTime = Time.time + _requestLockTime;

    }

    /// <summary>
    /// 跳转页面
    /// </summary>
    internal void JumpOrOpenGame(string item)
    {
        bool result = false;
        // Only games present in the table can open. Any other name leaves result false and the
        // list stays shown.
        if (_slotGameList.ContainsKey(item))
        {
            if (item == GameDragonId)
            {
                // With the new-variant flag on, the game opens through
                // PageOpenByGameID_AfterForceUpdate with the id string given here, not through
                // OpenDragonPage.
                if (GameListUtils.IsFiveDragonNew)
                {
                    result = PageOpenByGameID_AfterForceUpdate("1017");
                }
                else
                {
                    result = OpenDragonPage();
                }
            }
            else if (item == GameCashCoveId)
            {
                // Same choice for CashCove, keyed on its own new-variant flag.
                if (GameListUtils.IsCashCoveNew)
                {
                    result = PageOpenByGameID_AfterForceUpdate("1018");
                }
                else
                {
                    result = OpenCashcovePage();
                }

            }
            else if (item == GameSuperDragonId)
            {
                result = OpenSuperDragonPage();
            }
            else if (item == GameSuperDragonDeluxeId)
            {
                result = OpenSuperDragonDeluxePage();
            }
            else if (item.Equals("21"))
            {
                result = OpenBirdpartyPage();
            }
            else if (item == GameNostrumGemsID)
            {
                result = OpenNostrumGemsPage();
            }

        }
        // Both lists are hidden and polling stops only after the page is confirmed active.
        if (result)
        {
            _nextRequestTime = -1;//搜索界面时停止搜索机器状态
            if (m_GameListRoot != null)
            {
                m_GameListRoot.SetActive(false);
            }

            if (m_GameListRootV != null)
            {
                m_GameListRootV.SetActive(false);
            }
        }
    }
}
