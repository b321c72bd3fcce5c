using UnityEngine;
using UnityEngine.UI;

// The banner at the top of the screen that shows a push notification's text.
public class NotificationTopTipsPage : MonoBehaviour
{
    [SerializeField]
    private Text mMsgText;

    /// <summary>
    /// Replaces the banner text. This class does not decide when the banner shows or hides.
    /// </summary>
    public void SetMsg(string msg)
    {
        mMsgText.text = msg;
    }
}
