/*
 * Sends a mail from three input fields: the send button shows the loading page and posts a
 * CS_CMD_SEND_MAIL request as JSON, and the close button hides this page by its UI name.
 */
using UnityEngine;
using UnityEngine.UI;

// The page that writes a mail: the receiver, the title and the text; the mail page handles the reply.
public class UISendMailPage : MonoBehaviour
{
    [SerializeField]
    private InputField mReceiverInput;
    [SerializeField]
    private InputField mTitleInput;
    [SerializeField]
    private InputField mContentInput;
    [SerializeField]
    private Button mSendButton;
    [SerializeField]
    private Button mCloseButton;

    private void Awake()
    {
        mSendButton.onClick.AddListener(OnSendButtonClick);
        mCloseButton.onClick.AddListener(() => UIManager.HideUI("UISendMailPage"));
    }

    public void SetRecieverName(string name)
    {
        // The receiver can be filled in before the page shows; the player can still edit it.
        mReceiverInput.text = name;
    }

    private void OnSendButtonClick()
    {
        // The fields go out as typed; this page stays open while the loading page shows.
        UIManager.ShowUI(UIManager.UIPageType_Loading, false);
        ClientProto.CS_CMD_SEND_MAIL cs = new ClientProto.CS_CMD_SEND_MAIL();
        cs.cmd = (int)MessageCmd.CMD_SEND_MAIL;
        cs.body = new ClientProto.CS_CMD_SEND_MAIL_body();
        cs.body.receiver = mReceiverInput.text;
        cs.body.title = mTitleInput.text;
        cs.body.information = mContentInput.text;
        NetManager.Send(JsonUtility.ToJson(cs), false);
    }
}
