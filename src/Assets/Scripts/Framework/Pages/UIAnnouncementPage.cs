/*
 * Shows a rules text fetched from the server and lets the player confirm or dismiss it.
 * UpDateRulesAndNews registers RequestNewsRule for the reply, hides both buttons, arms a
 * five-second timer and sends the query behind the lock screen. A successful rules reply shows the
 * text and the yes button, and a failed one shows the close button. Confirming continues into the
 * game state or the game scene.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIAnnouncementPage : MonoBehaviour
{

	[SerializeField]
	private Button mCloseButton;

    [SerializeField]
    private Button mYesButton;
    [SerializeField]
    private Text mContentText;

	// Use this for initialization
	void Start ()
    {
		
	}

    private void OnDestroy()
    {
        // Unregisters the reply handler added in UpDateRulesAndNews, so a later reply is not
        // routed to this page after it is destroyed.
        NetManager.RemoveCmdCallback(MessageCmd.CMD_QUERY_RULES_NEWS, RequestNewsRule);
        mYesButton = null;
        mCloseButton = null;
        mContentText = null;
    }
    // Update is called once per frame
    void Update ()
    {
        // A showCloseButtonTime of -1 means no timer is armed. It is set back to -1 once it fires,
        // so the close button is activated once per request. Example: a request at Time.time 10
        // sets 15, and after that the close button appears if the yes button is still hidden.
        if (showCloseButtonTime > 0
            && !mYesButton.gameObject.activeSelf
            && Time.time > showCloseButtonTime)
        {
            mCloseButton.gameObject.SetActive(true);
            showCloseButtonTime = -1;
        }
    }

    void OnEnable()
    {
        // These are paired with the removals in OnDisable, so re-enabling the page does not stack
        // duplicate handlers.
        mYesButton.onClick.AddListener(this.OnClickYes);
        mCloseButton.onClick.AddListener(this.OnClickClose);
    }

    private void OnDisable()
    {
        mYesButton.onClick.RemoveListener(this.OnClickYes);
        mCloseButton.onClick.RemoveListener(this.OnClickClose);
    }

    private void OnClickClose()
    {
        Debug.Log("关闭公告");
        SoundManager.GetInstance().PlaySoundByKey(SOUND_IDX_LIST.SND_UI_COMMON_BUTTON1);
        UIManager.HideUI(UIManager.UIPageType_Announce);
    }

    void OnClickYes()
    {
        Debug.Log("关闭公告");
        SoundManager.GetInstance().PlaySoundByKey(SOUND_IDX_LIST.SND_UI_COMMON_BUTTON1);
        UIManager.HideUI(UIManager.UIPageType_Announce);
        UIManager.ShowUI(UIManager.UIPageType_LockScreen, false);
        //判断如果当前状态时游戏状态，则直接弹GameEndPage，否则请求重连
        if(LobbyManager.GetInstance().GetCurrentData() != null)
        {
            UpdateManager.ChangeState("CStateGame", false);
        }
        else
        {
            LoginManager.GetInstance().GotoGameScene();
        }
    }

    public void RequestNewsRule(NetMessage proto)
    {
        UIManager.HideUI(UIManager.UIPageType_LockScreen);
        if (proto != null)
        {
            ClientProto.SC_CMD_RULES_NEWS msg = proto.Parse<ClientProto.SC_CMD_RULES_NEWS>();

            // A successful reply that is not flagged as rules changes nothing here, leaving the
            // timer in Update to reveal the close button.
            if (msg.body.result)
            {
                if (msg.body.isRules)
                {
                    mContentText.text = msg.body.content;
                    mYesButton.gameObject.SetActive(true);
                }
            }
            else
            {
                mCloseButton.gameObject.SetActive(true);
            }
        }
    }

    //邮件服务器访问规则和新闻
    public void UpDateRulesAndNews(string iRulesAndNewsLable)
    {
        NetManager.AddCmdCallback(MessageCmd.CMD_QUERY_RULES_NEWS, RequestNewsRule);
        mCloseButton.gameObject.SetActive(false);
        mYesButton.gameObject.SetActive(false);
        showCloseButtonTime = Time.time + 5;
        RequestRulesAndNews();
    }

    public void RequestRulesAndNews()
    {
        UIManager.ShowUI(UIManager.UIPageType_LockScreen, false);
        ClientProto.CS_CMD_RULES_NEWS cs_RulesAndNews = new ClientProto.CS_CMD_RULES_NEWS();
        cs_RulesAndNews.cmd = (int)MessageCmd.CMD_QUERY_RULES_NEWS;
        cs_RulesAndNews.body = new ClientProto.CS_CMD_RULES_NEWS_body();
        cs_RulesAndNews.body.isRules = true;
        string jsonValue = JsonUtility.ToJson(cs_RulesAndNews);
        NetManager.Send(jsonValue, false);
    }
    private float showCloseButtonTime = -1;
}
