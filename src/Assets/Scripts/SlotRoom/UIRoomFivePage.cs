/*
 * Start listens for the room-list event, then asks the lobby for the games list. Each reply is
 * searched for game 6; its privateData JSON is parsed into DataList, and ShowRooms draws one copy
 * of the row template per room.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

// The Game6 machine list: game 6's entry in the rooms' states (event 35) carries its machines, one row each.
public class UIRoomFivePage : MonoBehaviour
{
	[Serializable]
	public class Record
	{
		public int t;
		public int c;
	}

	[Serializable]
	public class DataItem
	{
		public int roomId;
		public string playerName;
		public long money;
		public Record[] records;
	}

	[Serializable]
	public class DataList
	{
		public DataItem[] rooms;
	}

	private const int GameId = 6;

	// Fields
	[SerializeField]
	private Button mCloseButton;
	[SerializeField]
	private UIRoomFivePageItem mItemTemplate;

	private void Start()
	{
		mCloseButton.onClick.AddListener(OnClickClose);
		GlobalEventNotify.GetInstance().AddEventListener(LobbyManager.EVENT_ROOM_LIST, OnRoomList);
		LMMonoSingleton<LobbyManager>.GetInstance().RequestGamesList();
	}

	private void OnDestroy()
	{
		// Removes the listener so that the global notifier does not call a destroyed page.
		GlobalEventNotify.GetInstance().RemoveEventListener(LobbyManager.EVENT_ROOM_LIST, OnRoomList);
	}

	private void OnClickClose()
	{
		UIManager.HideUI("UIRoomFivePage");
	}

	private void OnRoomList(int eventId, object data)
	{
		foreach (ClientProto.SoltUnitInfo info in ((ClientProto.M2C_RoomListInfo)data).gamelist)
		{
			// Ids are compared as strings, so GameId becomes "6"; each entry for it rebuilds the
			// list.
			if (info.gameId == GameId.ToString())
			{
				ShowRooms(JsonUtility.FromJson<DataList>(info.privateData).rooms);
			}
		}
	}

	private void ShowRooms(DataItem[] rooms)
	{
		Transform content = mItemTemplate.transform.parent;
		// Every row except the template is removed before the new rows are made, so a repeated
		// reply does not stack rows on the old ones.
		foreach (Transform row in content)
		{
			if (row != mItemTemplate.transform)
			{
				Destroy(row.gameObject);
			}
		}
		foreach (DataItem room in rooms)
		{
			UIRoomFivePageItem item = Instantiate(mItemTemplate, content);
			item.name = "Room" + room.roomId;
			item.gameObject.SetActive(true);
			item.SetData(GameId, room);
		}
	}
}
