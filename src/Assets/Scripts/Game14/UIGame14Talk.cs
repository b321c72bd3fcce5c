/*
 * Shows a seat's chat bubble holding either an emotion sprite chosen by name or a line of text,
 * and hides it three seconds after the latest message. The file also declares the two player
 * modes, watching and playing.
 */
namespace Game14
{
    using UnityEngine;
    using UnityEngine.UI;

    // A seat's chat bubble: an emotion picture or a line of text, shown for a few seconds.
    public class UIGame14Talk : MonoBehaviour
    {
        [SerializeField]
        private GameObject mBubble;

        [SerializeField]
        private Image mEmotionImage;

        [SerializeField]
        private Text mChatText;

        private const float SHOW_TIME = 3f;

        public void ShowChatFloder(bool isEmo, string key, Sprite[] sprites)
        {
            this.mEmotionImage.gameObject.SetActive(isEmo);
            this.mChatText.gameObject.SetActive(!isEmo);
            if (isEmo)
            {
                // If several sprites share the name, the last one wins. If none matches, the image
                // keeps the sprite it already had.
                foreach (Sprite sprite in sprites)
                {
                    if (sprite.name == key)
                    {
                        this.mEmotionImage.sprite = sprite;
                    }
                }
            }
            else
            {
                this.mChatText.text = key;
            }
            this.mBubble.SetActive(true);
            // Cancelling first restarts the timer, so a message at 0 s followed by one at 2 s
            // keeps the bubble up until 5 s instead of hiding it at 3 s.
            this.CancelInvoke("HideChat");
            this.Invoke("HideChat", SHOW_TIME);
        }

        private void HideChat()
        {
            this.mBubble.SetActive(false);
        }
    }

    public enum PlayerMode
    {
        enPlayerMode_Watch,
        enPlayerMode_Game
    }
}
