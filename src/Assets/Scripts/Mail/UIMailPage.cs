/*
 * Drives the mail window. The inbox and outbox tabs each send a query-mailbox request through
 * NetManager and clear the list. RecvQueryMail then builds one UIMailPageItem row per returned
 * mail under mRootObject. Clicking a row calls back into ShowMailReadPage, which fills the read
 * panel and may send a read-mail request. The same request with isRead false deletes a mail, and
 * RecvReadMail then marks or removes the matching row. The compose page is opened from here, its
 * send reply is handled here and refreshes the current box, and mSelectedInbox tells every refresh
 * which box to query.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.EventSystems;

public class UIMailPage : MonoBehaviour
{
    [SerializeField]
    private Button mBackButton;
    [SerializeField]
    private Button mInboxButton;
    [SerializeField]
    private Button mOutboxButton;
    [SerializeField]
    private Button mSendButton;

    /// <summary>
    /// Parent of the list rows. Every child must carry UIMailPageItem, because RecvReadMail calls
    /// GetComponent on each child it scans and uses the result directly.
    /// </summary>
    [SerializeField]
    private GameObject mRootObject;
    /// <summary>
    /// Cloned once per mail in RecvQueryMail.
    /// </summary>
    [SerializeField]
    private GameObject mMailItemPrefab;

    [SerializeField]
    private Image mInboxImage;
    [SerializeField]
    private Image mOutboxImage;

    /// <summary>
    /// These two sprites are swapped between mInboxImage and mOutboxImage to show which tab is
    /// active.
    /// </summary>
    [SerializeField]
    private Sprite mSelectSprite;
    [SerializeField]
    private Sprite mUnSelectSprite;

    /// <summary>
    /// Shown by ShowMailReadPage and hidden again by the close, delete and reply buttons.
    /// </summary>
    [SerializeField]
    private GameObject mReadPage;
    [SerializeField]
    private Text mReadPageTitle;
    [SerializeField]
    private Text mReadPageDate;
    [SerializeField]
    private Text mReadPageContent;
    [SerializeField]
    private Button mReadPageDeleteBtn;
    [SerializeField]
    private Button mReadPageReplyBtn;
    [SerializeField]
    private Button mReadPageCloseBtn;

    /// <summary>
    /// The mail last opened in the read panel. Delete sends its mailid, so it relies on
    /// ShowMailReadPage having run first.
    /// </summary>
    private ClientProto.MailItem mNowReadMail;

    //自己的userid 难以判断信件是自己发的还是别人收到的 所以用个变量来判断一下处于哪个窗口
    private bool mSelectedInbox = true;

    //关闭按钮被按下
    void OnCloseButtonClick()
    {
        Debug.Log("关闭邮件");

        LMMonoSingleton<SoundManager>.GetInstance().PlaySoundByKey(SOUND_IDX_LIST.SND_UI_COMMON_BUTTON1);

        UIManager.HideUI("UIMailPage");
    }

    //发信箱按钮被点击
    void OnOutboxButtonClick()
    {
        LMMonoSingleton<SoundManager>.GetInstance().PlaySoundByKey(SOUND_IDX_LIST.SND_UI_COMMON_BUTTON1);

        Debug.Log("发信箱");
        // The flag is set before querying, so RefreshMailBox and the refresh after a successful
        // send stay on the outbox.
        mSelectedInbox = false;

        mInboxImage.sprite = mUnSelectSprite;
        mOutboxImage.sprite = mSelectSprite;

        QueryMail(mSelectedInbox);
    }

    //收信箱按钮被按下
    void OnInboxButtonClick()
    {
        Debug.Log("收信箱");
        LMMonoSingleton<SoundManager>.GetInstance().PlaySoundByKey(SOUND_IDX_LIST.SND_UI_COMMON_BUTTON1);

        mSelectedInbox = true;

        mInboxImage.sprite = mSelectSprite;
        mOutboxImage.sprite = mUnSelectSprite;

        QueryMail(mSelectedInbox);
    }

    //刷新当前邮箱
    public void RefreshMailBox()
    {
        // Both sprites are recomputed from the flag, so the tabs always match the box about to be
        // queried.
        mInboxImage.sprite = mSelectedInbox ? mSelectSprite : mUnSelectSprite;
        mOutboxImage.sprite = mSelectedInbox ? mUnSelectSprite : mSelectSprite;

        QueryMail(mSelectedInbox);
    }

    //发送按钮点击
    void OnSendButtonClick()
    {
        LMMonoSingleton<SoundManager>.GetInstance().PlaySoundByKey(SOUND_IDX_LIST.SND_UI_COMMON_BUTTON1);

        Debug.Log("发送");

        // Both the returned object and its UISendMailPage are null-checked, and nothing more
        // happens if either is missing.
        GameObject sendPageObj = UIManager.ShowUI("UISendMailPage", false);

        if (sendPageObj != null)
        {
            UISendMailPage uiSendPage = sendPageObj.GetComponent<UISendMailPage>();
            if (uiSendPage != null)
            {
                uiSendPage.SetRecieverName(string.Empty);
            }
        }
    }

    //邮件阅读界面关闭
    public void OnMailReadPageCloseButtonClick()
    {
        mReadPage.gameObject.SetActive(false);
    }

    //邮件阅读删除
    public void OnMailReadPageDeleteButtonClick()
    {
        // Delete is a read-mail request with isRead false. The loading page shown next is hidden
        // again when RecvReadMail runs.
        mReadPage.gameObject.SetActive(false);

        ReadMail(mNowReadMail.mailid, false);
        UIManager.ShowUI(UIManager.UIPageType_Loading, false);
    }

    //邮件阅读回复
    public void OnMailReadPageReplyButtonClick()
    {
        mReadPage.gameObject.SetActive(false);

        // Reply reuses the Send path, so the compose page opens with an empty receiver, just as
        // for a new mail.
        OnSendButtonClick();
    }

    /// <summary>
    /// Fills the panel and keeps the item for delete. Rows pass read as true only for unread inbox
    /// mail. For example, an unread outbox mail arrives with read false and sends no request.
    /// </summary>
    public void ShowMailReadPage(ClientProto.MailItem item, bool read)
    {
        mNowReadMail = item;

        mReadPage.gameObject.SetActive(true);
        mReadPageTitle.text = item.title;
        mReadPageDate.text = item.date;
        mReadPageContent.text = item.information;
        if (read)
        {
            //请求读取信件 读取信件需要把isRead设置成true不会删除 不然会删除
            ReadMail(mNowReadMail.mailid, true);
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
        // The three Recv handlers are registered here and removed in OnDisable, which ties them to
        // the period the page is enabled.
        NetManager.AddCmdCallback(MessageCmd.CMD_QUERY_MAILBOX, RecvQueryMail);
        NetManager.AddCmdCallback(MessageCmd.CMD_READ_MAIL, RecvReadMail);
        NetManager.AddCmdCallback(MessageCmd.CMD_SEND_MAIL, RecvSendMail);

        // onClick.AddListener does not skip duplicates. The matching removals in OnDisable keep a
        // re-enabled page from handling each click twice.
        mBackButton.onClick.AddListener(OnCloseButtonClick);
        mInboxButton.onClick.AddListener(OnInboxButtonClick);
        mOutboxButton.onClick.AddListener(OnOutboxButtonClick);
        mSendButton.onClick.AddListener(OnSendButtonClick);

        mReadPageCloseBtn.onClick.AddListener(OnMailReadPageCloseButtonClick);
        mReadPageDeleteBtn.onClick.AddListener(OnMailReadPageDeleteButtonClick);
        mReadPageReplyBtn.onClick.AddListener(OnMailReadPageReplyButtonClick);
    }

    /// <summary>
    /// 移除协议监听事件
    /// </summary>
    void OnDisable()
    {
        NetManager.RemoveCmdCallback(MessageCmd.CMD_QUERY_MAILBOX, RecvQueryMail);
        NetManager.RemoveCmdCallback(MessageCmd.CMD_READ_MAIL, RecvReadMail);
        NetManager.RemoveCmdCallback(MessageCmd.CMD_SEND_MAIL, RecvSendMail);

        mBackButton.onClick.RemoveListener(OnCloseButtonClick);
        mInboxButton.onClick.RemoveListener(OnInboxButtonClick);
        mOutboxButton.onClick.RemoveListener(OnOutboxButtonClick);
        mSendButton.onClick.RemoveListener(OnSendButtonClick);

        mReadPageCloseBtn.onClick.RemoveListener(OnMailReadPageCloseButtonClick);
        mReadPageDeleteBtn.onClick.RemoveListener(OnMailReadPageDeleteButtonClick);
        mReadPageReplyBtn.onClick.RemoveListener(OnMailReadPageReplyButtonClick);
    }

    void OnDestroy()
    {
        // Drops the serialized references when the page object is destroyed.
        mBackButton = null;
        mInboxButton = null;
        mOutboxButton = null;
        mSendButton = null;
        mRootObject = null;
        mMailItemPrefab = null;
        mInboxImage = null;
        mOutboxImage = null;
        mSelectSprite = null;
        mUnSelectSprite = null;
    }

    //查询邮件
    private void QueryMail(bool isInbox)
    {
        // This loading page is hidden at the top of RecvQueryMail.
        UIManager.ShowUI(UIManager.UIPageType_Loading, false);

        ClientProto.CS_CMD_QUERY_MAILBOX cs = new ClientProto.CS_CMD_QUERY_MAILBOX();
        cs.cmd = (int)MessageCmd.CMD_QUERY_MAILBOX;
        cs.body = new ClientProto.CS_CMD_QUERY_MAILBOX_body();
        cs.body.isInBox = isInbox;
        string jsonString = JsonUtility.ToJson(cs);
        NetManager.Send(jsonString, false);

        // Old rows are cleared right after sending, not when the reply arrives. RecvQueryMail only
        // adds rows, so without this step rows from the previous query would remain.
        DeletePageItem();
    }

    //读取邮件
    private void ReadMail(string mailId, bool read)
    {
        // Shows no loading page itself. The delete path shows one and the mark-as-read path from
        // ShowMailReadPage does not, but RecvReadMail hides it either way.
        ClientProto.CS_CMD_READ_MAIL cs = new ClientProto.CS_CMD_READ_MAIL();
        cs.cmd = (int)MessageCmd.CMD_READ_MAIL;
        cs.body = new ClientProto.CS_CMD_READ_MAIL_body();
        cs.body.isRead = read;
        cs.body.mailId = mailId;
        string jsonString = JsonUtility.ToJson(cs);
        NetManager.Send(jsonString, false);
    }

    //回应查询邮箱
    void RecvQueryMail(NetMessage msgIn)
    {
        // Loading is hidden before the null check, so a null message still clears it.
        UIManager.HideUI(UIManager.UIPageType_Loading);

        if (msgIn != null)
        {
            ClientProto.SC_CMD_QUERY_MAILBOX recvMsg = msgIn.Parse<ClientProto.SC_CMD_QUERY_MAILBOX>();

            Debug.LogError("queryMail:" + recvMsg.body.mailList.Length);

            GameObject mailItem = null;
            // Rows are created in reply order. An empty mailList leaves the list empty, because
            // QueryMail already removed the old rows.
            for (int i = 0; i < recvMsg.body.mailList.Length; i++)
            {
                mailItem = Object.Instantiate(mMailItemPrefab);
                mailItem.SetActive(true);
                // SetParent keeps the world transform by default, so scale and local position are
                // reset afterwards. This places the row at the parent's origin at scale 1.
                mailItem.transform.SetParent(mRootObject.transform);
                mailItem.transform.localScale = new Vector3(1, 1, 1);
                mailItem.transform.localPosition = Vector3.zero;

                // The box flag comes from the reply, not from mSelectedInbox, so each row reflects
                // the box the server answered for.
                mailItem.GetComponent<UIMailPageItem>().SetMail(recvMsg.body.mailList[i], this, recvMsg.body.isInBox);
            }
        }
    }

    //回应读信件
    void RecvReadMail(NetMessage msgIn)
    {
        UIManager.HideUI(UIManager.UIPageType_Loading);

        if (msgIn != null)
        {
            ClientProto.SC_CMD_READ_MAIL recvMsg = msgIn.Parse<ClientProto.SC_CMD_READ_MAIL>();

            // isRead echoes the request: true is a mark-as-read reply and false a delete reply.
            // Each branch looks for the row whose GetMailId equals mailId.
            if (recvMsg.body.result)
            {
                if (recvMsg.body.isRead == true)
                {
                    UIMailPageItem item = null;
                    //把返回的信件标记为已读
                    for (int i = mRootObject.transform.childCount - 1; i >= 0; i--)
                    {
                        // Scans children from last to first and stops at the first match. If no
                        // row has the id, nothing changes.
                        item = mRootObject.transform.GetChild(i).GetComponent<UIMailPageItem>();
                        if (item.GetMailId() == recvMsg.body.mailId)
                        {
                            item.RefreshToRead();
                            break;
                        }
                    }
                }
                else
                {
                    //删除返回的信件
                    UIMailPageItem item = null;
                    for (int i = mRootObject.transform.childCount - 1; i >= 0; i--)
                    {
                        item = mRootObject.transform.GetChild(i).GetComponent<UIMailPageItem>();
                        if (item.GetMailId() == recvMsg.body.mailId)
                        {
                            // The whole row GameObject is destroyed, not just its component, so
                            // the row leaves the list at the end of the frame.
                            Destroy(mRootObject.transform.GetChild(i).gameObject);
                            break;
                        }
                    }

                    // The success text comes from LocManager and is passed to OpenTipsPage with
                    // 1.0f. The tip is skipped if the page or its component is missing.
                    string tipsContent = LMMonoSingleton<LocManager>.GetInstance().GetText(LocKey.KEY_BANK_READ_DELETE_OK);
                    GameObject tips = UIManager.ShowUI(UIManager.GetTipsPageType(), false);
                    if (tips != null)
                    {
                        UITipsPage tipsPage = tips.GetComponent<UITipsPage>();
                        if (tipsPage != null)
                        {
                            tipsPage.OpenTipsPage(tipsContent, 1.0f);
                        }
                    }
                }
            }
            else
            {
                // Shows the server's errmsg together with a localized text chosen by request kind,
                // read failure or delete failure.
                if (recvMsg.body.isRead == true)
                {
                    GameManager.ShowMessageTipsWithErrorCode(recvMsg.body.errmsg, GameManager.enTipsType.enType_Box, LMMonoSingleton<LocManager>.GetInstance().GetText(LocKey.KEY_BANK_READ_MAIL_FAIL));
                }
                else
                {
                    GameManager.ShowMessageTipsWithErrorCode(recvMsg.body.errmsg, GameManager.enTipsType.enType_Box, LMMonoSingleton<LocManager>.GetInstance().GetText(LocKey.KEY_BANK_READ_DELETE_FAIL));
                }
            }
        }
    }

    //回应发邮件
    void RecvSendMail(NetMessage msgIn)
    {
        Debug.LogError("sendMail");
        UIManager.HideUI(UIManager.UIPageType_Loading);

        if (msgIn != null)
        {
            ClientProto.SC_CMD_SEND_MAIL recvMsg = msgIn.Parse<ClientProto.SC_CMD_SEND_MAIL>();

            // On success the compose page is hidden, a tip is shown, and the current box is
            // queried again so the list reflects the sent mail.
            if (recvMsg.body.result)
            {
                //关闭邮件编辑界面
                UIManager.HideUI("UISendMailPage");
                string tipsContent = LMMonoSingleton<LocManager>.GetInstance().GetText(LocKey.KEY_BANK_SEND_MAIL_OK);
                GameObject tipsObj = UIManager.ShowUI(UIManager.GetTipsPageType(), false);
                if (tipsObj != null)
                {
                    UITipsPage tips = tipsObj.GetComponent<UITipsPage>();
                    if (tips != null)
                    {
                        tips.OpenTipsPage(tipsContent, 1.0f);
                    }
                }
                //成功后刷新
                QueryMail(mSelectedInbox);
            }
            else
            {
                // On failure the compose page stays open and only the error tip is shown.
                GameManager.ShowMessageTipsWithErrorCode(recvMsg.body.errmsg, GameManager.enTipsType.enType_Box, string.Empty);
            }
        }
    }

    //删除所有页面内容
    void DeletePageItem()
    {
        // Walks the children backwards by index. Destroy is deferred, so childCount stays fixed
        // during the loop.
        for (int i = mRootObject.transform.childCount - 1; i >= 0; i--)
        {
            Destroy(mRootObject.transform.GetChild(i).gameObject);
        }
    }
}
