using System;
using UnityEngine;
using UnityEngine.UI;

namespace Game6
{
    // Game6's hand history page, opened from the machine list: it asks the server for the machine's past hands
    // (sub-command 16) and shows a UIGame6HistoryPageItem row for each, in place of the rows shown before; closing it
    // goes back to the list.
    public class UIGame6HistoryPage : MonoBehaviour
    {
        [Serializable]
        public class HistoryItem
        {
            public int[] Card;
        }

        [SerializeField] private Button mCloseButton;
        [SerializeField] private Text mRoomText;
        [SerializeField] private UIGame6HistoryPageItem mItemTemplate;

        private void Awake()
        {
            // Registered in Awake rather than Start, so the listener exists as soon as the page is
            // instantiated.
            GlobalEventNotify.GetInstance().AddEventListener(LobbyManager.EVENT_GAME_MESSAGE, OnGameMessage);
        }

        private void Start()
        {
            mCloseButton.onClick.AddListener(OnClose);
        }

        private void OnDestroy()
        {
            GlobalEventNotify.GetInstance().RemoveEventListener(LobbyManager.EVENT_GAME_MESSAGE, OnGameMessage);
        }

        private void OnClose()
        {
            UIManager.HideUI(UIGame6Config.S_GAME6_HISTORYPAGE);
            GameObject list = UIManager.GetPage("UIRoomFivePage");
            if (list != null)
            {
                list.SetActive(true);
            }
        }

        // The history of a machine of the list: the page names the machine and asks for its hands.
        public void ShowRoomHistory(int roomId)
        {
            mRoomText.text = roomId.ToString();
            Poker7Proto.CS_SUBS_QUERY_HISTORY req = new Poker7Proto.CS_SUBS_QUERY_HISTORY();
            req.roomId = roomId;
            UIManager.SendGameMessage(MessageCmd.CMD_GAME_MESSAGE, "6", 16, JsonUtility.ToJson(req));
        }

        private void OnGameMessage(int eventId, object data)
        {
            Poker7Proto.GameMessageData msg = data as Poker7Proto.GameMessageData;
            // The page hears every game message and takes only the ones that carry a history list.
            if (msg == null || msg.history == null || msg.history.list == null)
            {
                return;
            }
            // Destroy takes effect at the end of the frame, so removing rows while walking the
            // parent's children does not upset the loop. The template row itself is kept, and only
            // its copies are shown.
            foreach (Transform row in mItemTemplate.transform.parent)
            {
                if (row != mItemTemplate.transform)
                {
                    Destroy(row.gameObject);
                }
            }
            for (int i = 0; i < msg.history.list.Length; i++)
            {
                UIGame6HistoryPageItem item = Instantiate(mItemTemplate, mItemTemplate.transform.parent);
                item.name = "Hand" + i;
                item.gameObject.SetActive(true);
                item.SetHistoryItem(msg.history.list[i]);
            }
        }
    }
}
