using UnityEngine;
using UnityEngine.UI;

// A seat's chat bubble: a line of text or an emotion, for a few seconds.
public class UIGame4Talk : MonoBehaviour
{
    [SerializeField] private Text mTalkText;
    [SerializeField] private Image mEmotionImage;

    public void ShowChat(bool isEmotion, string text, Sprite[] frames)
    {
        mTalkText.text = isEmotion ? string.Empty : text;
        mEmotionImage.sprite = isEmotion ? frames[0] : null;
        gameObject.SetActive(true);
        CancelInvoke("Hide");
        Invoke("Hide", 3f);
    }

    private void Hide()
    {
        gameObject.SetActive(false);
    }
}
