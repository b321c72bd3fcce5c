using UnityEngine;
using UnityEngine.UI;

namespace PointGame
{
    // A seat's chat bubble: the line said (or the emotion's name), shown for a few seconds.
    public class UIPointTalk : MonoBehaviour
    {
        private const float SHOW_TIME = 3f;

        [SerializeField]
        private Text mChatText;

        public void CreateChat(bool isEmotion, string chat, Sprite[] frames)
        {
            mChatText.text = chat;
            gameObject.SetActive(true);
            // The pending hide is cancelled first, so a new line gets its full three seconds.
            // Invoke finds HideChat by name.
            CancelInvoke("HideChat");
            Invoke("HideChat", SHOW_TIME);
        }

        private void HideChat()
        {
            gameObject.SetActive(false);
        }
    }
}
