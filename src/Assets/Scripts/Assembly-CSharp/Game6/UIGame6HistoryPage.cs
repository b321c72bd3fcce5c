using UnityEngine;
using UnityEngine.UI;

namespace Game6
{
    // Game6's hand history page; its rows are UIGame6HistoryPageItem.
    public class UIGame6HistoryPage : MonoBehaviour
    {
        public class HistoryItem
        {
            public int[] Card;
        }

        [SerializeField] private Button mCloseButton;
        [SerializeField] private Text mRoomText;

        private void Start()
        {
            mCloseButton.onClick.AddListener(() => UIManager.HideUI(UIGame6Config.S_GAME6_HISTORYPAGE));
        }

        // The history of a machine of the list: the page names the machine.
        public void ShowRoomHistory(int roomId)
        {
            mRoomText.text = roomId.ToString();
        }
    }
}
