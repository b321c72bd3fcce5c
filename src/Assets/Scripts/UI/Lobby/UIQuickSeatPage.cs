/*
 * Lets the player pick a table type, a player count and a speed from three rows of tabs, then asks
 * LobbyManager for a quick-seat room that matches those choices. OpenQuickSeatPage wires the
 * button listeners, draws the current selections and then does one of two things. If LobbyManager
 * already holds open-room info for the same game, it filters the tabs at once. Otherwise it
 * requests that info, and the QUICKSEAT_INFO_RESP event runs the same filter when the reply
 * arrives. OnSeatOptionChange hides the player and speed tabs that the open-room list does not
 * offer and moves the static selections onto offered values. After each search request the search
 * button is blocked for one second, and Update turns it back on.
 */
using UnityEngine;
using System;
using UnityEngine.UI;
using DG.Tweening;
using Spine;
using Spine.Unity;
using ClientProto;
using AnimationState = Spine.AnimationState;
using UnityEngine.SceneManagement;


public class UIQuickSeatPage : MonoBehaviour
{
    [SerializeField]
	private Button mSearchBtn;
    [SerializeField]
    private Button[] mTableLimitTapBar;
    [SerializeField]
    private Button[] mPlayerLimitTapBar;
    [SerializeField]
    private Button[] mSpeedLimitTapBar;
    [SerializeField]
    private Button mCloseButton;
    /// <summary>
    /// These selections are static, so every instance shares them and they persist after the page
    /// closes. They are tab positions: the table and player values sent to the server are these
    /// plus 2.
    /// </summary>
    public static int sTableLimitIndex = 0;
    public static int sPlayerLimitIndex = 0;
    public static int sSpeedLimitIndex = 0;

    private Color mTextChooseBlack = new Color(0f / 255f, 0f / 255f, 0f / 255f, 255f / 255f);
    private Color mTextUnChooseWhite = new Color(255f / 255f, 255f / 255f, 255f / 255f, 255f / 255f);

    private string mGameId = string.Empty;

    /// <summary>
    /// A value of -1 means no re-enable is pending. Otherwise it holds the
    /// Time.realtimeSinceStartup moment after which Update re-enables the search button.
    /// </summary>
    private float mNextShowSearchButtonTime = -1f;

	void Start () {
		
	}

    /// <summary>
    /// Changing the table re-runs filtering, because which player counts and speeds exist depends
    /// on the table type.
    /// </summary>
    private void OnTableLimitTap(int tableLimit)
    {
        Debug.LogError("onClick:" + tableLimit);
        LMMonoSingleton<SoundManager>.GetInstance().PlaySoundByKey(SOUND_IDX_LIST.SND_UI_COMMON_BUTTON1);
        sTableLimitIndex = tableLimit;
        UpdateTableLimitTabState();
        OnSeatOptionChange();
    }

    private void OnPlayerLimitTap(int playerLimit)
    {
        Debug.LogError("onClick:" + playerLimit);
        LMMonoSingleton<SoundManager>.GetInstance().PlaySoundByKey(SOUND_IDX_LIST.SND_UI_COMMON_BUTTON1);
        sPlayerLimitIndex = playerLimit;
        UpdatePlayerLimitTabState();
        OnSeatOptionChange();
    }

    /// <summary>
    /// No filtering runs after a speed tap, since no other row depends on speed.
    /// </summary>
    private void OnSpeedLimitTap(int speedLimitIndex)
    {
        Debug.LogError("onClick:" + speedLimitIndex);
        LMMonoSingleton<SoundManager>.GetInstance().PlaySoundByKey(SOUND_IDX_LIST.SND_UI_COMMON_BUTTON1);
        sSpeedLimitIndex = speedLimitIndex;
        UpdateSpeedLimitTabState();
    }

    void UpdateTableLimitTabState()
    {
        for (int i = 0; i < mTableLimitTapBar.Length; ++i)
        {
            UpdateTabState(mTableLimitTapBar[i], i == sTableLimitIndex);
        }
    }
    void UpdatePlayerLimitTabState()
    {
        Debug.LogError("UIQuickSeatPage.sPlayerLimitIndex" + sPlayerLimitIndex);
        for (int i = 0; i < mPlayerLimitTapBar.Length; ++i)
        {
            UpdateTabState(mPlayerLimitTapBar[i], i == sPlayerLimitIndex);
        }
    }

    void UpdateSpeedLimitTabState()
    {
        for (int i = 0; i < mSpeedLimitTapBar.Length; ++i)
        {
            UpdateTabState(mSpeedLimitTapBar[i], i == sSpeedLimitIndex);
        }
    }

    /// <summary>
    /// Marks as chosen only the tab whose array position equals sPlayerLimitIndex.
    /// </summary>
    void UpdatePlayerBtn()
    {
        Debug.LogError("UIQuickSeatPage.sPlayerLimitIndex" + sPlayerLimitIndex);
        for (int i = 0; i < mPlayerLimitTapBar.Length; ++i)
        {
            UpdateTabState(mPlayerLimitTapBar[i], i == sPlayerLimitIndex);
        }
    }
    void UpdateTableBtn()
    {
        for (int i = 0; i < mTableLimitTapBar.Length; ++i)
        {
            UpdateTabState(mTableLimitTapBar[i], i == sTableLimitIndex);
        }
    }

    public void OpenQuickSeatPage(string gameId)
    {
        mGameId = gameId;

        // OnDestroy removes this listener again.
        GlobalEventNotify.GetInstance().AddEventListener((int)GlobalEventNotifyEnum.QUICKSEAT_INFO_RESP,OnQuickseatInfoResp);


        for (int i = 0; i < mTableLimitTapBar.Length; ++i)
        {
            Button button = mTableLimitTapBar[i];
            // Each tab's GameObject name is parsed as its index, so tabs must be named "0", "1"
            // and so on; any other name makes int.Parse throw. The per-iteration local gives each
            // lambda its own button.
            button.onClick.AddListener(() => OnTableLimitTap(int.Parse(button.gameObject.name)));
        }

        for (int i = 0; i < mPlayerLimitTapBar.Length; ++i)
        {
            Button button = mPlayerLimitTapBar[i];
            button.onClick.AddListener(() => OnPlayerLimitTap(int.Parse(button.gameObject.name)));
        }

        for (int i = 0; i < mSpeedLimitTapBar.Length; ++i)
        {
            Button button = mSpeedLimitTapBar[i];
            button.onClick.AddListener(() => OnSpeedLimitTap(int.Parse(button.gameObject.name)));
        }


        mSearchBtn.onClick.AddListener(OnSeatBtnClick);
        mCloseButton.onClick.AddListener(OnCloseButtonTap);
        Debug.LogError("OpenQuickSeatPage");

        UpdateTableBtn();
        UpdatePlayerBtn();
        UpdateSpeedLimitTabState();

        // Fresh info is requested when none is cached or the cached game id differs. Otherwise the
        // cached info is filtered at once.
        if (LMMonoSingleton<LobbyManager>.GetInstance().GetQuickSeetInfo() == null
            || LMMonoSingleton<LobbyManager>.GetInstance().GetQuickSeetGameId().CompareTo(gameId) != 0)
        {
            LMMonoSingleton<LobbyManager>.GetInstance().SetQuickSeatGame(gameId);
            LMMonoSingleton<LobbyManager>.GetInstance().RequestOpenRommInfo(mGameId);
        }
        else
        {
            OnSeatOptionChange();
        }
    }

    void OnQuickseatInfoResp(int eventId, object data)
    {
        ClientProto.SC_CMD_QUICKSEAT_INFO_body info = LMMonoSingleton<LobbyManager>.GetInstance().GetQuickSeetInfo();
        if (info != null)
        {
            OnSeatOptionChange();
        }
    }

    /// <summary>
    /// Filters in two passes. The player pass runs first, because the speed pass matches on the
    /// possibly corrected player index.
    /// </summary>
    void OnSeatOptionChange()
    {
        ClientProto.SC_CMD_QUICKSEAT_INFO_body info = LMMonoSingleton<LobbyManager>.GetInstance().GetQuickSeetInfo();
        if (info != null)
        {
            bool playerFound = false;
            int minPlayerIndex = 10000;
            for (int i = 0; i < mPlayerLimitTapBar.Length; ++i)
            {
                mPlayerLimitTapBar[i].gameObject.SetActive(false);
            }
            for (int i = 0; i < mSpeedLimitTapBar.Length; ++i)
            {
                mSpeedLimitTapBar[i].gameObject.SetActive(false);
            }
            // An entry counts when roomType equals table index + 2 and maxPlayer is 2 to 9. For
            // example, table index 1 matches roomType 3, and maxPlayer 6 shows player tab 4. The
            // player tab array therefore needs up to eight entries.
            for (int i = 0; i < info.openThings.Length; ++i)
            {
                if (sTableLimitIndex + 2 == info.openThings[i].roomType && info.openThings[i].maxPlayer < 10 && info.openThings[i].maxPlayer > 1)
                {
                    int playerIndex = info.openThings[i].maxPlayer - 2;
                    if (playerIndex == sPlayerLimitIndex)
                    {
                        playerFound = true;
                    }
                    if (minPlayerIndex > playerIndex)
                    {
                        minPlayerIndex = playerIndex;
                    }
                    if (!mPlayerLimitTapBar[playerIndex].gameObject.activeSelf)
                    {
                        mPlayerLimitTapBar[playerIndex].gameObject.SetActive(true);
                    }
                }
            }
            Debug.LogError("player:" + sPlayerLimitIndex + ":" + playerFound + ":" + minPlayerIndex);
            // If the current player choice is not offered, the smallest offered index is used
            // instead. When nothing matched, minPlayerIndex keeps its 10000 start value, so a
            // value above 100 resets the choice to 0.
            if (!playerFound)
            {
                if (minPlayerIndex > 100)
                {
                    sPlayerLimitIndex = 0;
                }
                else
                {
                    sPlayerLimitIndex = minPlayerIndex;
                }
            }

            bool speedFound = false;
            int minSpeedIndex = 10000;
            for (int i = 0; i < info.openThings.Length; ++i)
            {
                // isFast maps to speed index 1 and normal to 0, so the speed tab array needs two
                // entries. Speed falls back the same way as players.
                if (sTableLimitIndex + 2 == info.openThings[i].roomType && sPlayerLimitIndex + 2 == info.openThings[i].maxPlayer)
                {
                    int speedIndex = info.openThings[i].isFast ? 1 : 0;
                    if (sSpeedLimitIndex == speedIndex)
                    {
                        speedFound = true;
                    }
                    if (minSpeedIndex > speedIndex)
                    {
                        minSpeedIndex = speedIndex;
                    }
                    if (!mSpeedLimitTapBar[speedIndex].gameObject.activeSelf)
                    {
                        mSpeedLimitTapBar[speedIndex].gameObject.SetActive(true);
                    }
                }
            }
            if (!speedFound)
            {
                if (minSpeedIndex > 100)
                {
                    sSpeedLimitIndex = 0;
                }
                else
                {
                    sSpeedLimitIndex = minSpeedIndex;
                }
            }
            // The indices may have changed above, so the highlights are redrawn. The table tabs
            // are left as they are because filtering never changes the table selection.
            UpdatePlayerBtn();
            UpdateSpeedLimitTabState();
        }
    }

    /// <summary>
    /// A chosen tab shows its child "Image" and black text. An unchosen tab hides the image and
    /// uses white text. A tab missing either child is left unchanged for that part.
    /// </summary>
    void UpdateTabState(Button tapState, bool choose)
    {
        Transform BottomObj = tapState.transform.Find("Image");
        if (null != BottomObj)
        {
            if (choose)
            {
                BottomObj.gameObject.SetActive(true);
            }
            else
            {
                BottomObj.gameObject.SetActive(false);
            }
        }
        Transform text = tapState.transform.Find("Text");
        if (null != text)
        {
          if (choose)
            {
                text.GetComponent<Text>().color = mTextChooseBlack;
            }
            else
            {
                text.GetComponent<Text>().color = mTextUnChooseWhite;
            }
        }
    }
	// Update is called once per frame
    void Update()
    {
        // Re-enables the Button component once the one-second block set in OnSeatBtnClick has
        // passed, then clears the timer.
        if (mNextShowSearchButtonTime > 0f && (Time.realtimeSinceStartup > mNextShowSearchButtonTime))
        {
            mNextShowSearchButtonTime = -1f;
            mSearchBtn.enabled = true;
        }
    }

    void OnEnable()
    {
    }
    void OnDisable()
    {
    }
	void OnSeatBtnClick()
	{
		// Turning off the Button component blocks repeat requests. The request sends table index +
		// 2, player index + 2 (for example, index 4 sends 6 players) and the raw speed index.
		mSearchBtn.enabled = false;
		mNextShowSearchButtonTime = Time.realtimeSinceStartup + 1f;
        LMMonoSingleton<SoundManager>.GetInstance().PlaySoundByKey(SOUND_IDX_LIST.SND_UI_COMMON_BUTTON1);
        LMMonoSingleton<LobbyManager>.GetInstance().RequestQuickseatGameRoom(mGameId, sTableLimitIndex + 2, sPlayerLimitIndex + 2,sSpeedLimitIndex);
    }

    void OnDestroy()
    {
        // Unregistering happens only if the notifier singleton already exists at teardown.
        if (null != LMMonoSingleton<GlobalEventNotify>.GetInstanceWithoutCreate())
        {
            GlobalEventNotify.GetInstance().RemoveEventListener((int)GlobalEventNotifyEnum.QUICKSEAT_INFO_RESP, OnQuickseatInfoResp);
        }
    }
    void OnCloseButtonTap()
    {
        LMMonoSingleton<SoundManager>.GetInstance().PlaySoundByKey(SOUND_IDX_LIST.SND_UI_COMMON_CLOSE);
        // Hides the page through UIManager by its name.
        UIManager.HideUI("UIQuickSeatPage");
    }

    /// <summary>
    /// Sets the speed choice and redraws only the speed tabs, without filtering.
    /// </summary>
    void OnSpeedTap(int speedTap)
    {
        Debug.LogError("onClick:" + speedTap);
        LMMonoSingleton<SoundManager>.GetInstance().PlaySoundByKey(SOUND_IDX_LIST.SND_UI_COMMON_BUTTON1);
        sSpeedLimitIndex = speedTap;
        UpdateSpeedLimitTabState();
    }
}
