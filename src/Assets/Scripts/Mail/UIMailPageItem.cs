/*
 * One row of the mail list. SetMail stores the mail, the owning UIMailPage and the box flag, and
 * shows the title, the date and an unread marker. Clicking the row opens the owner's read panel.
 * The delete and read buttons send read-mail requests directly, and UIMailPage.RecvReadMail
 * handles the replies and finds this row again through GetMailId.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIMailPageItem : MonoBehaviour
{
    [SerializeField]
    private Button mButton;
    [SerializeField]
    private Text mContentDesText;
    [SerializeField]
    private Text mDateDesText;
    [SerializeField]
    private Button mDelButton;
    [SerializeField]
    private Button mReadButton;
    [SerializeField]
    private Image mRedImage;

    /// <summary>
    /// Set by SetMail, which RecvQueryMail calls right after instantiation and before any click can
    /// reach this row.
    /// </summary>
    private UIMailPage mMailPage;
    private ClientProto.MailItem mMail;
    private bool mIsInBox = false;

    void OnItemButtonClick()
    {
        // Requests mark-as-read only for unread inbox mail. For example, isReaded false in the
        // inbox gives true, while any outbox mail gives false.
        mMailPage.ShowMailReadPage(mMail, !mMail.isReaded && mIsInBox);
    }

    public void SetMail(ClientProto.MailItem mailItem, UIMailPage mailPage, bool isInBox)
    {
        // The read button is always hidden here, so only the delete button and the row click are
        // usable.
        mReadButton.gameObject.SetActive(false);

        mMail = mailItem;
        mMailPage = mailPage;
        mIsInBox = isInBox;

        mContentDesText.text = mailItem.title;
        mDateDesText.text = mailItem.date;

        // The red marker shows only for unread inbox mail. Outbox rows never show it, whatever
        // isReaded holds.
        if (mailItem.isReaded || !isInBox)
        {
            mRedImage.gameObject.SetActive(false);
        }
        else
        {
            mRedImage.gameObject.SetActive(true);
        }
    }

    void Start()
    {
    }

    /// <summary>
    /// 监听协议回包事件
    /// </summary>
    void OnEnable()
    {
        mButton.onClick.AddListener(OnItemButtonClick);
        mDelButton.onClick.AddListener(OnDelButtonClick);
        mReadButton.onClick.AddListener(OnReadButtonClick);
    }

    /// <summary>
    /// 移除协议监听事件
    /// </summary>
    void OnDisable()
    {
        mButton.onClick.RemoveListener(OnItemButtonClick);
        mDelButton.onClick.RemoveListener(OnDelButtonClick);
        mReadButton.onClick.RemoveListener(OnReadButtonClick);
    }

    /// <summary>
    /// Builds the same request as UIMailPage.ReadMail with isRead true, and also shows the loading
    /// page that RecvReadMail hides.
    /// </summary>
    void OnReadButtonClick()
    {
        UIManager.ShowUI(UIManager.UIPageType_Loading, false);

        ClientProto.CS_CMD_READ_MAIL cs = new ClientProto.CS_CMD_READ_MAIL();
        cs.cmd = (int)MessageCmd.CMD_READ_MAIL;
        cs.body = new ClientProto.CS_CMD_READ_MAIL_body();
        cs.body.isRead = true;
        cs.body.mailId = mMail.mailid;
        string jsonString = JsonUtility.ToJson(cs);
        NetManager.Send(jsonString, false);
    }

    /// <summary>
    /// The same request with isRead false, which RecvReadMail treats as a delete and answers by
    /// destroying this row.
    /// </summary>
    void OnDelButtonClick()
    {
        UIManager.ShowUI(UIManager.UIPageType_Loading, false);

        ClientProto.CS_CMD_READ_MAIL cs = new ClientProto.CS_CMD_READ_MAIL();
        cs.cmd = (int)MessageCmd.CMD_READ_MAIL;
        cs.body = new ClientProto.CS_CMD_READ_MAIL_body();
        cs.body.isRead = false;
        cs.body.mailId = mMail.mailid;
        string jsonString = JsonUtility.ToJson(cs);
        NetManager.Send(jsonString, false);
    }

    public void RefreshToRead()
    {
        // Updating the stored copy makes later clicks pass read as false, so the mail is not
        // requested as read again.
        mMail.isReaded = true;

        mRedImage.gameObject.SetActive(false);
    }

    public string GetMailId()
    {
        return mMail.mailid;
    }

    private void OnDestroy()
    {
        mButton = null;
        mContentDesText = null;
        mDateDesText = null;
        mDelButton = null;
        mReadButton = null;
    }
}
