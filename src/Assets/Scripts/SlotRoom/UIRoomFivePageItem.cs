/*
 * Drives one row of the room list. SetData fills in the room number, player name, balance and a
 * record summary from a UIRoomFivePage.DataItem, and stores the game and room ids that both button
 * handlers use later. Listeners are added in Start and removed in OnDestroy. The join button
 * enters the fixed room through LobbyManager. The button holding the history label opens the Game6
 * history page for this room and hides the room list.
 */
using System;
using System.Runtime.CompilerServices;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using DG.Tweening;

public class UIRoomFivePageItem : MonoBehaviour
{
	// Fields
	[SerializeField]
	private Text mNoText;
	[SerializeField]
	private Text mNameText;
	[SerializeField]
	private Text mHistoryText;
	[SerializeField]
	private Text mMoneyText;
	[SerializeField]
	private Button mJoinButton;
	[SerializeField]
	private Sprite mBtnRedSprite;
	[SerializeField]
	private Sprite mBtnGraySprite;
	private int mGameId;
	private int mRoomId;
	private int mCurTextCount;
	private bool isSDay = true;
	/// <summary>
	/// SetData indexes this array with a record's c minus 6. That makes c 6 and 7 both "FUL", 8
	/// "4K", and 12 "HROYAL", so c must lie between 6 and 12.
	/// </summary>
	private string[] cardType = new string[] { "FUL", "FUL", "4K", "STR", "5K", "ROYAL", "HROYAL" };

	// Properties
	public UIRoomFivePage.DataItem Data { get; set; }
	public int[] Betting { get; private set; }

	private void RegisterEvents()
	{
		mJoinButton.onClick.AddListener(OnClickJoinButton);
		// The history button is taken from the parent of mHistoryText, so the label must sit
		// directly under a GameObject that has a Button.
		mHistoryText.transform.parent.GetComponent<Button>().onClick.AddListener(OnClickHistory);
	}

	private static long GetTimeStamp(DateTime t)
	{
		return Convert.ToInt64((t - new DateTime(1970, 1, 1, 0, 0, 0)).TotalSeconds);
	}

	private void Start()
	{
		RegisterEvents();
	}

	private void OnEnable() { }

	private void RemoveEvents()
	{
		mJoinButton.onClick.RemoveListener(OnClickJoinButton);
		mHistoryText.transform.parent.GetComponent<Button>().onClick.RemoveListener(OnClickHistory);
	}

	public void SetBkgEnabled(bool b)
	{
		// Expects a child named "Bkg" that carries an Image.
		transform.Find("Bkg").GetComponent<Image>().enabled = b;
	}

	public bool IsBkgEnabled()
	{
		return transform.Find("Bkg").GetComponent<Image>().enabled;
	}

	private void OnDestroy()
	{
		RemoveEvents();
		mNoText = null;
		mNameText = null;
		mJoinButton = null;
		Betting = null;
	}

	private DateTime LongToTime(long l)
	{
		DateTime time = TimeZone.CurrentTimeZone.ToLocalTime(new DateTime(1970, 1, 1));
		time = time.AddSeconds(l);
		return time;
	}

	private void UpdateFontSize()
	{
		if (mCurTextCount <= 31)
		{
			mHistoryText.fontSize = 20;
		}
		else if (31 < mCurTextCount && mCurTextCount <= 63)
		{
			mHistoryText.fontSize = 18;
		}
		else if (63 < mCurTextCount && mCurTextCount <= 81)
		{
			mHistoryText.fontSize = 16;
		}
		else if (81 < mCurTextCount && mCurTextCount <= 88)
		{
			mHistoryText.fontSize = 15;
		}
		else if (88 < mCurTextCount && mCurTextCount <= 94)
		{
			mHistoryText.fontSize = 14;
		}
		else if (94 < mCurTextCount && mCurTextCount <= 111)
		{
			mHistoryText.fontSize = 12;
		}
		else if (111 < mCurTextCount && mCurTextCount <= 191)
		{
			mHistoryText.fontSize = 10;
		}
	}

	private bool IsDiffDay(int oldT, int newT)
	{
		int dayStart = oldT - (oldT + 28800) % 86400;
		if (oldT > newT)
		{
			if (newT < dayStart)
			{
				return true;
			}
		}
		else if (oldT < newT && newT - dayStart > 86400)
		{
			return true;
		}
		return false;
	}

	private void OnClickJoinButton()
	{
		print("enter room : " + name);
		LMMonoSingleton<SoundManager>.GetInstance().PlaySoundByKey(PokerSound.SevenPoker_CLICK);
		LMMonoSingleton<LobbyManager>.GetInstance().EnterGameSceneFixRoom(mGameId.ToString(), mRoomId.ToString(), -1L);
	}

	private void OnClickHistory()
	{
		LMMonoSingleton<SoundManager>.GetInstance().PlaySoundByKey(PokerSound.SevenPoker_CLICK);
		GameObject page = UIManager.ShowUI(Game6.UIGame6Config.S_GAME6_HISTORYPAGE, false);
		// The room list page is hidden whether or not the history page loaded; the room id is
		// passed only when the page and its component are found.
		UIManager.GetPage("UIRoomFivePage").SetActive(false);
		if (page != null)
		{
			Game6.UIGame6HistoryPage historyPage = page.GetComponent<Game6.UIGame6HistoryPage>();
			if (historyPage != null)
			{
				historyPage.ShowRoomHistory(mRoomId);
			}
		}
	}

	public void SetData(int gameId, UIRoomFivePage.DataItem item)
	{
		mCurTextCount = 0;
		mGameId = gameId;
		mRoomId = item.roomId;
		mNoText.text = item.roomId.ToString();
		// A room with no player shows the red "play" button and a blank name. An occupied room
		// shows the gray "view" button and the player's name.
		if (string.IsNullOrEmpty(item.playerName))
		{
			mJoinButton.GetComponentInChildren<Text>().text = LMMonoSingleton<LocManager>.GetInstance().GetText(LocKey.KEY_GAME6_PLAY);
			mJoinButton.GetComponent<Image>().sprite = mBtnRedSprite;
			mNameText.text = string.Empty;
		}
		else
		{
			mJoinButton.GetComponentInChildren<Text>().text = LMMonoSingleton<LocManager>.GetInstance().GetText(LocKey.KEY_GAME6_VIEW);
			mJoinButton.GetComponent<Image>().sprite = mBtnGraySprite;
			mNameText.text = item.playerName;
		}
		mMoneyText.text = GameHelper.GetMoneyStr(item.money);
		string cardText = string.Empty;
		string firstText = string.Empty;
		string secondText = string.Empty;
		// Records with t 2 are skipped. Records with t 1 go to the right-hand group and the rest
		// to the left-hand group, and any c of 9 or more is wrapped in red rich-text tags. For
		// example, records (t0,c8), (t1,c10), (t2,c6) give "4K  / <color=#FF0000FF>5K </color>".
		if (item.records.Length != 0)
		{
			for (int i = 0; i < item.records.Length; i++)
			{
				if (item.records[i].t == 2)
				{
					continue;
				}
				cardText = cardType[item.records[i].c - 6] + " ";
				if (item.records[i].t == 1)
				{
					if (item.records[i].c >= 9)
					{
						secondText = secondText + "<color=#FF0000FF>" + cardText + "</color>";
					}
					else
					{
						secondText += cardText;
					}
				}
				else if (item.records[i].c >= 9)
				{
					firstText = firstText + "<color=#FF0000FF>" + cardText + "</color>";
				}
				else
				{
					firstText += cardText;
				}
			}
		}
		mHistoryText.text = firstText + " / " + secondText;
		Data = item;
	}
}
