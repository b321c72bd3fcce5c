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
        SocketTool.GetInstance().RemoveListener(il.CMD_QUERY_RULES_NEWS, RequestNewsRule);
        mYesButton = null;
        mCloseButton = null;
        mContentText = null;
    }
    // Update is called once per frame
    void Update ()
    {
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
        SoundManager.getInstance().playSoundByIdx((int)SOUND_IDX_LIST.SND_UI_COMMON_BUTTON1);
        UIManager.getInstance().popView(UIViewID.EUI_ANNOUNCEMENT_PAGE);
    }

    void OnClickYes()
    {
        Debug.Log("关闭公告");
        SoundManager.getInstance().playSoundByIdx((int)SOUND_IDX_LIST.SND_UI_COMMON_BUTTON1);
        UIManager.getInstance().popView(UIViewID.EUI_ANNOUNCEMENT_PAGE);
        UIManager.getInstance().blockUI(UIViewID.EUI_GLOBAL_BLOCK_INPUT, false);
        //判断如果当前状态时游戏状态，则直接弹GameEndPage，否则请求重连
        if(LobbyManager.getInstance().getCurrentGameId()!=null)
        {
            GameManager.getInstance().ChangeGameState("CStateGame", false);
        }
        else
        {
            LoginManager.getInstance().UpDateToPageLook();
        }
    }

    public void RequestNewsRule(SocketProto proto)
    {
        UIManager.getInstance().popView(UIViewID.EUI_GLOBAL_BLOCK_INPUT);
        if (proto != null)
        {
            ClientProto.SC_CMD_RULES_NEWS msg = proto.Parse<ClientProto.SC_CMD_RULES_NEWS>();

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
        SocketTool.GetInstance().RegisterListener(il.CMD_QUERY_RULES_NEWS, RequestNewsRule);
        mCloseButton.gameObject.SetActive(false);
        mYesButton.gameObject.SetActive(false);
        showCloseButtonTime = Time.time + 5;
        RequestRulesAndNews();
    }

    public void RequestRulesAndNews()
    {
        UIManager.getInstance().blockUI(UIViewID.EUI_GLOBAL_BLOCK_INPUT, false);
        ClientProto.CS_CMD_RULES_NEWS cs_RulesAndNews = new ClientProto.CS_CMD_RULES_NEWS();
        cs_RulesAndNews.cmd = 66;
        cs_RulesAndNews.body = new ClientProto.CS_CMD_RULES_NEWS_body();
        cs_RulesAndNews.body.isRules = true;
        string jsonValue = JsonUtility.ToJson(cs_RulesAndNews);
        SocketTool.GetInstance().WaitForResponse(jsonValue, false);
    }
    private float showCloseButtonTime = -1;
}
