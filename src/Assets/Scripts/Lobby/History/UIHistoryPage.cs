/*
 * Requests the game history from the server, fills a fixed set of list items with the returned
 * records and shows the details of the selected hand. OpenHistoryPage (or lwp) hides both panels,
 * subscribes HandleQueryHistoryEvent to EVENT_HISTORY, shows the loading page and sends the query.
 * The reply handler stores each record's JSON in mHistoryList in reverse order, binds the items
 * and selects the first record. Clicking an item reparses its stored JSON, and ShowHistory redraws
 * the room label, blinds, jackpot, community cards and seats. Which seat widgets are used comes
 * from UIGame4Root.mSetOpenSet, whose row for the table size marks the open widgets.
 */
using System.Collections.Generic;
using TexaspokerProto;
using System;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class UIHistoryPage : MonoBehaviour
{
    [SerializeField]
    private Button mBackButton;
    [SerializeField]
    private Image[] mPublicPokerArray;
    [SerializeField]
    private Text mRoomInfoIDText;
    [SerializeField]
    private Text mRoomInfoValueText;
    [SerializeField]
    private Text mGameUniqueId;
    /// <summary>
    /// Seat widgets in layout order; an index here is also the column index into
    /// UIGame4Root.mSetOpenSet and the index into mTableNum.
    /// </summary>
    [SerializeField]
    private UIGame4Player[] mGame4PlayerAray;
    [SerializeField]
    private UIHistoryPageItem[] mHistoryPageItemArray;
    [SerializeField]
    private GameObject mLeftRoot;
    [SerializeField]
    private GameObject mRightRoot;
    [SerializeField]
    private Text mJackpotValue;
    /// <summary>
    /// Seat-number labels, one for each entry of mGame4PlayerAray at the same index.
    /// </summary>
    [SerializeField]
    private Text[] mTableNum;

    private void Start()
    {
        Debug.Log("historyInStart:" + Time.realtimeSinceStartup);
    }

    /// <summary>
    /// Undoes exactly the subscriptions made in OnEnable, so each enable/disable cycle leaves one
    /// handler on the back button and on each item.
    /// </summary>
    private void OnDisable()
    {
        mBackButton.onClick.RemoveListener(OnBackClick);
        for (int i = 0; i < mHistoryPageItemArray.Length; i++)
        {
            EventTriggerListener.Get(mHistoryPageItemArray[i].gameObject).onClick -= OnHistoryItemClick;
        }
    }

    /// <summary>
    /// Runs when EVENT_HISTORY fires; data that is not a GameHistoryReply makes the cast throw
    /// InvalidCastException.
    /// </summary>
    private void HandleQueryHistoryEvent(int eventId, object data)
    {
        Debug.Log("HandleQueryHistoryEvent:" + Time.realtimeSinceStartup);
        GameHistoryReply history = (GameHistoryReply) data;
        mHistoryList.Clear();
        if (history.nb != null)
        {
            // Copies the records in reverse, so the reply's last entry becomes index 0 and is
            // shown first; a null list leaves mHistoryList empty.
            for (int i = history.nb.Count - 1; i >= 0; i--)
            {
                mHistoryList.Add(history.nb[i]);
            }
        }

        // With no records the method stops here, so both panels stay hidden as OpenHistoryPage
        // left them and the items are not refreshed.
        if (mHistoryList.Count > 0)
        {
            // Item i shows record i; with 3 records and 5 items, items 3 and 4 are hidden, and
            // records beyond the item count stay in mHistoryList without an item.
            for (int i = 0; i < mHistoryPageItemArray.Length; i++)
            {
                if (i < mHistoryList.Count)
                {
                    mHistoryPageItemArray[i].gameObject.SetActive(true);
                    mHistoryPageItemArray[i].SetHistory(mHistoryList[i]);
                }
                else
                {
                    mHistoryPageItemArray[i].gameObject.SetActive(false);
                }
            }
            // Shows the first record's details without changing any item's highlight; only
            // OnHistoryItemClick calls Select.
            SelectHistory(0);
            mLeftRoot.SetActive(true);
            mRightRoot.SetActive(true);
        }
    }

    /// <summary>
    /// Redraws the detail fields from one parsed record; selfChair, mxPlayer and the chair ids in
    /// memList decide which widget each player is drawn on.
    /// </summary>
    private void ShowHistory(GameHistory history)
    {
        mGameUniqueId.text = LMMonoSingleton<LocManager>.GetInstance().GetText(LocKey.KEY_GAME4_HISTORY_ROOMID_PRE) + history.uniqueId;
        var roomId = history.roomId;
        var roomType = history.roomType;
        var maxPlayer = history.mxPlayer;
        int id = roomId;
        string rooomId= string.Empty;
        // Pads the room number to three digits: 7 gives 007, 42 gives 042, and 123 or larger is
        // unchanged.
        if (id < 10)
        {
            rooomId = "00" + id.ToString() ;        }
        else if (id >= 10 && id < 100)
        {
            rooomId = "0" + id.ToString();
        }
        else
        {
            rooomId = id.ToString();
        }
        mRoomInfoIDText.text = LMMonoSingleton<LocManager>.GetInstance().GetText(LocKey.KEY_GAME4_TABLE) + GetRoomTypeName((RoomType) roomType) + " " + rooomId;
        mRoomInfoValueText.text = FormatChips(history.smallBlindCount) + "/" + FormatChips(history.bigBlindCount);
        // The jackpot line is shown only for a positive amount and hidden otherwise.
        if (history.JackPot > 0)
        {
            mJackpotValue.gameObject.SetActive(true);
            mJackpotValue.text = "Bought Jackpot : " + history.JackPot;
        }
        else
        {
            mJackpotValue.gameObject.SetActive(false);
        }

        // Hides every card slot first, then shows one slot per entry of publicCardList, so a
        // record with three cards leaves the remaining slots hidden; the list may not be longer
        // than mPublicPokerArray.
        for (int i = 0; i < mPublicPokerArray.Length; i++)
        {
            mPublicPokerArray[i].gameObject.SetActive(false);
        }
        int[] publicCards = history.publicCardList;
        for (int i = 0; i < publicCards.Length; i++)
        {
            mPublicPokerArray[i].gameObject.SetActive(true);
            mPublicPokerArray[i].sprite = MyTool.GetPokerSpriteByPokerInt(publicCards[i]);
        }

        List<UIGame4Player> playerList = new List<UIGame4Player>();
        // playerList is built so its index is the chair id: entry k holds open seat (startIndex +
        // k) mod maxPlayer. With maxPlayer 6 and selfChair 2, startIndex is 4 and the entries are
        // open seats 4, 5, 0, 1, 2, 3, so chair 2 lands on open seat 0, the seat the local player
        // also gets when selfChair is 0.
        int startIndex = GetStartIndex(history.selfChair, maxPlayer);
        Debug.LogError("IFrs:" + startIndex+":"+history.selfChair+":"+history.mxPlayer);
        // Activates the widgets marked open for maxPlayer; GetPlayerByChair counts the same row,
        // so shown widgets and chair lookups match.
        SetPlayerSeats(maxPlayer);
        playerList.Clear();
        for (int i = startIndex; i < maxPlayer; i++)
        {
            playerList.Add(GetPlayerByChair(i,maxPlayer));
        }
        for (int i = 0; i < startIndex; i++)
        {
            playerList.Add(GetPlayerByChair(i, maxPlayer));
        }

        for (int i = 0; i < mTableNum.Length; i++)
        {
            mTableNum[i].gameObject.SetActive(false);
        }

        // Labels each chair's widget with its chair id plus one, finding the widget's index by
        // searching mGame4PlayerAray; a null entry from GetPlayerByChair matches nothing and gets
        // no label.
        for (int ii = 0; ii < playerList.Count; ii++)
        {
            int tIdx = -1;
            for (int i = 0; i < mGame4PlayerAray.Length; i++)
            {
                if (playerList[ii] == mGame4PlayerAray[i])
                {
                    tIdx = i;
                    break;
                }
            }
            if (tIdx >= 0)
            {
                mTableNum[tIdx].gameObject.SetActive(true);
                mTableNum[tIdx].text = (ii + 1).ToString();
            }
        }
        // Each member is drawn on the widget for its chair id, and the second argument is true
        // only for the chair equal to history.Button.
        hisMemberInfo[] memList = history.memList;
        if (memList != null)
        {
            for (int i = 0; i < memList.Length; i++)
            {
                Debug.LogError("memList:" + i + ":" + memList[i].iChairId + ":" + playerList.Count);
                Debug.LogError("memList:" + playerList[memList[i].iChairId] + ":" + memList.Length);
                playerList[memList[i].iChairId].SetHistoryInfo(memList[i], memList[i].iChairId == history.Button);
            }
        }
    }

    /// <summary>
    /// Abbreviates a chip count to one decimal: 999 stays 999, 1500 gives 1.5k, 2000 gives 2k,
    /// 2345678 gives 2.3m and 1000000000 gives 1b. Values below 1000, negatives included, are
    /// printed unchanged.
    /// </summary>
    private string FormatChips(int value)
    {
        string result = string.Empty;
        if (value < 1000)
        {
            result = value.ToString();
        }
        else if (value >= 1000 && value < 1000000)
        {
            result = Math.Round(value / 1000.0f, 1) + "k";
        }
        else if (value >= 1000000 && value < 1000000000)
        {
            result = Math.Round(value / 1000000.0f, 1) + "m";
        }
        else if (value >= 1000000000)
        {
            result = Math.Round(value / 1000000000.0f, 1) + "b";
        }

        return result;
    }

    /// <summary>
    /// Returns the localized tab name for the room type, or an empty string for any value not
    /// listed in the switch.
    /// </summary>
    private string GetRoomTypeName(RoomType roomType)
    {
        string str = string.Empty;
        switch (roomType)
        {
            case RoomType.enRoomType_Smallest:
                str = LMMonoSingleton<LocManager>.GetInstance().GetText(LocKey.KEY_ROOMLIST_TAP_SAMLLEST);
                break;
            case RoomType.enRoomType_Small:
                str = LMMonoSingleton<LocManager>.GetInstance().GetText(LocKey.KEY_ROOMLIST_TAP_SAMLL);
                break;
            case RoomType.enRoomType_Medium:
                str = LMMonoSingleton<LocManager>.GetInstance().GetText(LocKey.KEY_ROOMLIST_TAP_MEDIUM);
                break;
            case RoomType.enRoomType_Large:
                str = LMMonoSingleton<LocManager>.GetInstance().GetText(LocKey.KEY_ROOMLIST_TAP_LARGE);
                break;
            case RoomType.enRoomType_VIP:
                str = LMMonoSingleton<LocManager>.GetInstance().GetText(LocKey.KEY_ROOMLIST_TAP_VIP);
                break;
        }

        return str;
    }

    /// <summary>
    /// Returns the widget that is the chairIndex-th open seat, counting from 0, in the mSetOpenSet
    /// row for maxPlayer; with marks 1, 0, 1, 1, chair 1 returns widget 2. A chair index not below
    /// the number of open seats logs an error and returns null.
    /// </summary>
    public UIGame4Player GetPlayerByChair(int chairIndex, int maxPlayer)
    {
        int c = 0;
        for (int i = 0; i < mGame4PlayerAray.Length; i++)
        {
            if (UIGame4Root.mSetOpenSet[maxPlayer, i] == 1)
            {
                if (chairIndex == c)
                {
                    return mGame4PlayerAray[i];
                }

                c++;
            }
        }

        Debug.LogError("收到比实际大的iChairId:" + chairIndex + " MaxPlayer:" + maxPlayer);

        return null;
    }

    /// <summary>
    /// Offset that rotates chair ids so selfChair maps to open seat 0: 0 when selfChair is 0,
    /// otherwise maxPlayer minus selfChair.
    /// </summary>
    private int GetStartIndex(int selfChair, int maxPlayer)
    {
        return selfChair == 0 ? 0 : maxPlayer - selfChair;
    }

    /// <summary>
    /// Unsubscribes only when a notifier instance already exists, checked through
    /// GetInstanceWithoutCreate, then drops the serialized references.
    /// </summary>
    private void OnDestroy()
    {
        if (LMMonoSingleton<GlobalEventNotify>.GetInstanceWithoutCreate() != null)
        {
            LMMonoSingleton<GlobalEventNotify>.GetInstanceWithoutCreate().RemoveEventListener(LobbyManager.EVENT_HISTORY, HandleQueryHistoryEvent);
        }

        mBackButton = null;
        mPublicPokerArray = null;
        mRoomInfoIDText = null;
        mRoomInfoValueText = null;
        mGame4PlayerAray = null;
        mHistoryPageItemArray = null;
        mLeftRoot = null;
        mRightRoot = null;
        mJackpotValue = null;
    }

    /// <summary>
    /// Item GameObjects must be named with their index in mHistoryPageItemArray ("0", "1", ...),
    /// since int.Parse throws on any other name. Clears every highlight, highlights the clicked
    /// item and shows the matching record.
    /// </summary>
    private void OnHistoryItemClick(GameObject item, UnityEngine.EventSystems.PointerEventData eventData)
    {
        int index = int.Parse(item.name);
        for (int i = 0; i < mHistoryPageItemArray.Length; i++)
        {
            mHistoryPageItemArray[i].Deselect();
        }
        mHistoryPageItemArray[index].Select();
        SelectHistory(index);
    }
    /// <summary>
    /// Any mark other than 0 activates a widget, while GetPlayerByChair counts only marks equal to
    /// 1.
    /// </summary>
    private void SetPlayerSeats(int maxPlayer)
    {
        for (int i = 0; i < mGame4PlayerAray.Length; i++)
        {
            if (UIGame4Root.mSetOpenSet[maxPlayer, i] == 0)
            {
                mGame4PlayerAray[i].gameObject.SetActive(false);
            }
            else
            {
                mGame4PlayerAray[i].gameObject.SetActive(true);
            }
        }
    }

    /// <summary>
    /// Same lookup as GetPlayerByChair: returns the chairIndex-th open widget for maxPlayer, or
    /// logs an error and returns null.
    /// </summary>
    public UIGame4Player bkky(int chairIndex, int maxPlayer)
    {
        int index = 0;
        for (int i = 0; i < mGame4PlayerAray.Length; i++)
        {
            if (UIGame4Root.mSetOpenSet[maxPlayer, i] == 1)
            {
                if (chairIndex == index)
                {
                    return mGame4PlayerAray[i];
                }

                index++;
            }
        }

        Debug.LogError("收到比实际大的iChairId:" + chairIndex + " MaxPlayer:" + maxPlayer);

        return null;
    }

    private void OnEnable()
    {
        mBackButton.onClick.AddListener(OnBackClick);
        for (int i = 0; i < mHistoryPageItemArray.Length; i++)
        {
            EventTriggerListener.Get(mHistoryPageItemArray[i].gameObject).onClick += OnHistoryItemClick;
        }
    }

    /// <summary>
    /// JSON text of each GameHistory record in display order; index i matches item i in
    /// mHistoryPageItemArray and the index parsed in OnHistoryItemClick.
    /// </summary>
    private List<string> mHistoryList = new List<string>();

    /// <summary>
    /// Parses the stored JSON again on every selection; index must be below mHistoryList.Count.
    /// </summary>
    private void SelectHistory(int index)
    {
        if (mHistoryList != null && mHistoryList.Count > 0)
        {
            string resP = mHistoryList[index];
            GameHistory history = JsonUtility.FromJson<GameHistory>(resP);
            if (history != null)
            {
                ShowHistory(history);
            }
        }
    }

    private void OnBackClick()
    {
        Debug.Log("关闭历史");

        LMMonoSingleton<SoundManager>.GetInstance().PlaySoundByKey(SOUND_IDX_LIST.SND_UI_COMMON_CLOSE);
        UIManager.HideUI("UIHistoryPage");
    }

    /// <summary>
    /// Hides both panels until a non-empty reply arrives, subscribes the reply handler, shows the
    /// loading page and sends the history query.
    /// </summary>
    public void OpenHistoryPage()
    {
        Debug.Log("openhistoryIn:" + Time.realtimeSinceStartup);
        mLeftRoot.SetActive(false);
        mRightRoot.SetActive(false);

        // Removing before adding keeps repeated opens from leaving the handler subscribed more
        // than once.
        LMMonoSingleton<GlobalEventNotify>.GetInstance().RemoveEventListener( LobbyManager.EVENT_HISTORY, HandleQueryHistoryEvent);
        LMMonoSingleton<GlobalEventNotify>.GetInstance().AddEventListener( LobbyManager.EVENT_HISTORY, HandleQueryHistoryEvent);
        UIManager.ShowUI(UIManager.UIPageType_Loading, false);
        string json = JsonUtility.ToJson(new ClientProto.CS_CMD_QUERY_GAMEHISTORY()
                        {
                            cmd = (int)MessageCmd.CMD_QUERY_GAMEHISTORY,
                            gameid = "4"
                        });
        NetManager.Send(json, false);
    }

    /// <summary>
    /// Performs the same steps as OpenHistoryPage, keeping the notifier in a local variable.
    /// </summary>
    public void lwp()
    {
        Debug.Log("openhistoryIn:" + Time.realtimeSinceStartup);
        mLeftRoot.SetActive(false);
        mRightRoot.SetActive(false);

        GlobalEventNotify notify = LMMonoSingleton<GlobalEventNotify>.GetInstance();
        notify.RemoveEventListener(LobbyManager.EVENT_HISTORY, HandleQueryHistoryEvent);
        notify.AddEventListener(LobbyManager.EVENT_HISTORY, HandleQueryHistoryEvent);
        UIManager.ShowUI(UIManager.UIPageType_Loading, false);
        var request = new ClientProto.CS_CMD_QUERY_GAMEHISTORY()
        {
            cmd = (int)MessageCmd.CMD_QUERY_GAMEHISTORY,
            gameid = "4"
        };
        NetManager.Send(JsonUtility.ToJson(request), false);
    }
}
