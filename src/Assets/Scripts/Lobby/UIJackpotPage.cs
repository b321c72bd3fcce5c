/*
 * Shows a jackpot winners page with two game choices and a row of prize tabs. Awake fills labels,
 * wires the tab and game buttons and subscribes HandleQueryJackpotWinList to the jackpot win-list
 * reply event. PopUI or a game button records the chosen game in mENCurGame and asks LobbyManager
 * for that game's list, showing a wait indicator. When the reply arrives, the handler stores it in
 * mShowData, rebuilds the tab labels for the current game and shows tab 0. SelectBar then fills
 * the result rows from the group that matches the tab, newest entry first.
 */
using ClientProto;
using UnityEngine;
using UnityEngine.UI;

public class UIJackpotPage : MonoBehaviour
{
    [SerializeField] private Button mBackButton;
    [SerializeField] private GameObject mWaitCircle;
    
    /// <summary>
    /// Awake wires indices 0–3 and setTapBarText reads mWinTypeStrs[i] from a four-slot array, so
    /// exactly four tabs are expected, each with a Button plus "Image" and "Text" children.
    /// </summary>
    [SerializeField] private Transform[] mTapBar;
    /// <summary>
    /// Each row needs date, name, prize, win and roomId Text children; the row count caps how many
    /// winners are shown.
    /// </summary>
    [SerializeField] private Transform[] mContent;
    [SerializeField] private Button mTexasItemButton;  
    [SerializeField] private Button mDuominoButton;  

    /// <summary>
    /// DEFAULT is the value mENCurGame holds before any game is picked, and refreshGameWinTypeStrs
    /// gives it the same labels as TEXAS.
    /// </summary>
    private enum EN_CurGame
    {
        DEFAULT = 0,
        TEXAS = 1,
        DOMINO = 2,
    }

    private EN_CurGame mENCurGame;

    /// <summary>
    /// Tab i shows the group whose jackPotType is i + 1, labelled with mWinTypeStrs[i].
    /// </summary>
    private string[] mWinTypeStrs;
    /// <summary>
    /// Null means no reply has arrived since the last reset, and SelectBar then leaves the rows
    /// untouched.
    /// </summary>
    private SC_CMD_QUERY_JACKPOT_WINLIST mShowData = null;

    private Color mBarTextChooseColor = new Color(1, 1, 1);
    private Color mBarTextNotChooseColor = new Color(0.3725490f, 0.5568628f, 0.8705882f, 1);

    /// <summary>
    /// Passing true lets tab 0 be highlighted even though mShowData was just cleared; rows stay
    /// hidden until the reply handler runs.
    /// </summary>
    private void initUI()
    {
        Debug.LogError("initUI");
        mShowData = null;
        SelectBar(0, true);
        for (int i = 0; i < mContent.Length; i++)
        {
            mContent[i].gameObject.SetActive(false);
        }
        mWaitCircle.gameObject.SetActive(true);
    }

    /// <summary>
    /// The game is recorded before the request so the reply handler picks this game's labels; rows
    /// from the previous game stay visible until the reply arrives.
    /// </summary>
    private void OnTexasClick(GameObject _item)
    {
        LMMonoSingleton<SoundManager>.GetInstance().PlaySoundByKey(SOUND_IDX_LIST.SND_UI_COMMON_BUTTON1);
        updateSelectMark(_item);
        mWaitCircle.gameObject.SetActive(true);

        mENCurGame = EN_CurGame.TEXAS;

        LMMonoSingleton<LobbyManager>.GetInstance().QueryJackpotWinList("4");
    }

    private void OnSelectTapBarIdx0()
    {
        SelectBar(0);
    }

    /// <summary>
    /// Labels follow mENCurGame at the moment the reply arrives, so the last game clicked decides
    /// them; the view always returns to tab 0.
    /// </summary>
    public void HandleQueryJackpotWinList(int _msgId, object _msgData)
    {
        Debug.LogError("HandleQueryJackpotWinList");
        mShowData = ((MsgPacket)_msgData).SC_CMD_QUERY_JACKPOT_WINLIST;
        mWaitCircle.gameObject.SetActive(false);
        refreshGameWinTypeStrs();
        setTapBarText();
        SelectBar(0);
    }
    
    /// <summary>
    /// Paired with the removal in OnDisable so repeated enable cycles do not stack duplicate close
    /// handlers.
    /// </summary>
    private void OnEnable()
    {
        mBackButton.onClick.AddListener(OnCloseJackpot);
    }
    /// <summary>
    /// Same request path as a Texas click but without the sound, after resetting the page to its
    /// waiting state.
    /// </summary>
    public void PopUI()
    {
        initUI();
        updateSelectMark(mTexasItemButton.gameObject);
        mENCurGame = EN_CurGame.TEXAS;
        LMMonoSingleton<LobbyManager>.GetInstance().QueryJackpotWinList("4");
    }
    void Start()
    {
      
    }

    private void OnSelectTapBarIdx1()
    {
        SelectBar(1);
    }

    private void OnSelectTapBarIdx2()
    {
        SelectBar(2);
    }

    void setTapBarText()
    {
        for (int i = 0; i < mTapBar.Length; i++)
        {
            mTapBar[i].Find("Text").GetComponent<Text>().text = mWinTypeStrs[i];
        }
    }

    private void OnclickTexas()
    {
        OnTexasClick(mTexasItemButton.gameObject);
    }

    private void OnSelectTapBarIdx3()
    {
        SelectBar(3);
    }
    /// <summary>
    /// Without data and without _ignoreShow it returns before changing anything; otherwise it moves
    /// the highlight to _tapIdx and, if data exists, fills rows.
    /// </summary>
    void SelectBar(int _tapIdx, bool _ignoreShow = false)
    {
        Debug.LogError("SelectBar：" + _tapIdx + ":" + mShowData);

        if (!_ignoreShow && mShowData == null) return;
        for (int i = 0; i < mTapBar.Length; ++i)
        {
            Transform _item = mTapBar[i];

            if (i == _tapIdx)//选中
            {
                _item.Find("Image").gameObject.SetActive(true);
                _item.Find("Text").GetComponent<Text>().color = mBarTextChooseColor;
            }
            else
            {
                _item.Find("Image").gameObject.SetActive(false);
                _item.Find("Text").GetComponent<Text>().color = mBarTextNotChooseColor;
            }
        }

        if (mShowData != null)
        {
            int _playNum = 0;
            JackPotGroup _group = null;
            if (mShowData.body != null && mShowData.body.jackpotGroupList != null)
            {
                // The loop does not break, so if several groups share a jackPotType the last one
                // wins. _playNum is only set together with _group, so a nonzero _playNum implies
                // _group is not null.
                for (int i = 0; i < mShowData.body.jackpotGroupList.Length; ++i)
                {
                    if (mShowData.body.jackpotGroupList[i].jackPotType == _tapIdx + 1)
                    {
                        _group = mShowData.body.jackpotGroupList[i];
                        _playNum = (mShowData.body.jackpotGroupList[i].itemList == null ? 0 : mShowData.body.jackpotGroupList[i].itemList.Length);
                    }
                }
            }
            int _index = 0;
            string _prizeName = mWinTypeStrs[_tapIdx];
            if (_group != null)
            {
                // nextSaveIndex is treated as the slot for the next entry, so the newest entry
                // sits one before it; at 0 it wraps to the last slot.
                _index = _group.nextSaveIndex - 1;
                if (_index < 0)
                {
                    _index = _playNum - 1;
                }
            }

            for (int i = 0; i < mContent.Length; ++i)
            {
                // Rows past the number of stored items are hidden, and all rows hide when no group
                // matched.
                if (_playNum > i)
                {
                    JackPotItem _data = _group.itemList[_index];
                    mContent[i].Find("date").GetComponent<Text>().text = _data.date;
                    mContent[i].Find("name").GetComponent<Text>().text = _data.name;
                    mContent[i].Find("prize").GetComponent<Text>().text = _prizeName;
                    mContent[i].Find("win").GetComponent<Text>().text = _data.win.ToString();
                    mContent[i].Find("roomId").GetComponent<Text>().text = _data.roomId.ToString();
                    mContent[i].gameObject.SetActive(true);
                    // Walking backwards with wraparound lists newest first: with five items and
                    // nextSaveIndex 2, rows show slots 1, 0, 4, 3, 2.
                    _index--;
                    if (_index < 0)
                    {
                        _index = _playNum - 1;
                    }
                }
                else
                {
                    mContent[i].gameObject.SetActive(false);
                }
            }
        }

    }



    /// <summary>
    /// A new four-slot array is built each time; any game other than DOMINO gets the TEXAS labels.
    /// </summary>
    void refreshGameWinTypeStrs()
    {
        mWinTypeStrs = new string[4];
        switch (mENCurGame)
        {
            case EN_CurGame.TEXAS:
                mWinTypeStrs[0] = LMMonoSingleton<LocManager>.GetInstance().GetText(LocKey.KEY_GAME4_CARDTYPE_ROYAL_FLUSH);
                mWinTypeStrs[1] = LMMonoSingleton<LocManager>.GetInstance().GetText(LocKey.KEY_GAME4_CARDTYPE_STRAIGHT_FLUSH);
                mWinTypeStrs[2] = LMMonoSingleton<LocManager>.GetInstance().GetText(LocKey.KEY_GAME4_CARDTYPE_4KIND);
                mWinTypeStrs[3] = LMMonoSingleton<LocManager>.GetInstance().GetText(LocKey.KEY_GAME4_CARDTYPE_FULL_HOUSE);
                break;
            case EN_CurGame.DOMINO:
                mWinTypeStrs[0] = LMMonoSingleton<LocManager>.GetInstance().GetText(LocKey.KEY_GAME5_WIN_TYPE_SIX_GOD);
                mWinTypeStrs[1] = LMMonoSingleton<LocManager>.GetInstance().GetText(LocKey.KEY_GAME5_WIN_TYPE_TWIN_SERIES);
                mWinTypeStrs[2] = LMMonoSingleton<LocManager>.GetInstance().GetText(LocKey.KEY_GAME5_WIN_TYPE_BIG_SERIES);
                mWinTypeStrs[3] = LMMonoSingleton<LocManager>.GetInstance().GetText(LocKey.KEY_GAME5_WIN_TYPE_SMALL_SERIES);
                break;
            default:
                mWinTypeStrs[0] = LMMonoSingleton<LocManager>.GetInstance().GetText(LocKey.KEY_GAME4_CARDTYPE_ROYAL_FLUSH);
                mWinTypeStrs[1] = LMMonoSingleton<LocManager>.GetInstance().GetText(LocKey.KEY_GAME4_CARDTYPE_STRAIGHT_FLUSH);
                mWinTypeStrs[2] = LMMonoSingleton<LocManager>.GetInstance().GetText(LocKey.KEY_GAME4_CARDTYPE_4KIND);
                mWinTypeStrs[3] = LMMonoSingleton<LocManager>.GetInstance().GetText(LocKey.KEY_GAME4_CARDTYPE_FULL_HOUSE);
                break;
        }
    }

    private void OnCloseJackpot()
    {
        Debug.Log("关闭 Jackpot");
        LMMonoSingleton<SoundManager>.GetInstance().PlaySoundByKey(SOUND_IDX_LIST.SND_UI_COMMON_CLOSE);
        UIManager.HideUI("UIJackpotPage");
    }
    void OnDisable()
    {
        mBackButton.onClick.RemoveListener(OnCloseJackpot);
    }
    /// <summary>
    /// Any object other than the Texas button marks the Domino button, so exactly one mark is
    /// active.
    /// </summary>
    void updateSelectMark(GameObject _item)
    {
        if (_item == mTexasItemButton.gameObject)
        {
            mTexasItemButton.transform.Find("Mark").gameObject.SetActive(true);
            mDuominoButton.transform.Find("Mark").gameObject.SetActive(false);
        }
        else
        {
            mTexasItemButton.transform.Find("Mark").gameObject.SetActive(false);
            mDuominoButton.transform.Find("Mark").gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Listeners added here run once for the component's lifetime; the initial labels use
    /// mENCurGame's default value, which maps to the TEXAS labels.
    /// </summary>
    void Awake()
    {
        mTexasItemButton.gameObject.transform.Find("Value").GetComponent<Text>().text = LMMonoSingleton<LocManager>.GetInstance().GetText(LocKey.KEY_HOME_GAME4);
        mDuominoButton.gameObject.transform.Find("Value").GetComponent<Text>().text = LMMonoSingleton<LocManager>.GetInstance().GetText(LocKey.KEY_HOME_GAME5);
        LMMonoSingleton<GlobalEventNotify>.GetInstance().AddEventListener((int)MessageCmd.CMD_QUERY_JACKPOT_WINLIST, HandleQueryJackpotWinList);
        mTapBar[0].GetComponent<Button>().onClick.AddListener(OnSelectTapBarIdx0);
        mTapBar[1].GetComponent<Button>().onClick.AddListener(OnSelectTapBarIdx1);
        mTapBar[2].GetComponent<Button>().onClick.AddListener(OnSelectTapBarIdx2);
        mTapBar[3].GetComponent<Button>().onClick.AddListener(OnSelectTapBarIdx3);


        mTexasItemButton.onClick.AddListener(OnclickTexas);
        mDuominoButton.onClick.AddListener(OnClickDomino);
        refreshGameWinTypeStrs();
        setTapBarText();

        updateSelectMark(mTexasItemButton.gameObject);
    }
    /// <summary>
    /// The event hub is a singleton, so the handler is removed here; otherwise the hub would keep a
    /// reference to it after this page is gone.
    /// </summary>
    void OnDestroy()
    {
        mBackButton = null;
        LMMonoSingleton<GlobalEventNotify>.GetInstance().RemoveEventListener((int)MessageCmd.CMD_QUERY_JACKPOT_WINLIST, HandleQueryJackpotWinList);
    }

    void OnClickDomino()
    {
        OnDominoClick(mDuominoButton.gameObject);
    }
    /// <summary>
    /// Mirrors OnTexasClick but records DOMINO and requests list "5".
    /// </summary>
    void OnDominoClick(GameObject _item)
    {
        LMMonoSingleton<SoundManager>.GetInstance().PlaySoundByKey(SOUND_IDX_LIST.SND_UI_COMMON_BUTTON1);
        updateSelectMark(_item);
        mWaitCircle.gameObject.SetActive(true);

        mENCurGame = EN_CurGame.DOMINO;

        LMMonoSingleton<LobbyManager>.GetInstance().QueryJackpotWinList("5");
    }
}
