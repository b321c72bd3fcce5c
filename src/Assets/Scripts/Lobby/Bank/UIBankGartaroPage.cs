/*
 * Drives a bank panel with a withdraw tab and a transaction-history tab. OpenBankPage records the
 * lobby flag and code and subscribes to two global reply events. Start sends the first tab query,
 * and later tab clicks send further queries through LobbyManager. Query replies reach
 * handQueryBankEvent, which routes them to the withdraw form or the history list, while
 * handQueryMemberBackRsp reports a submitted withdrawal and then reloads the history tab. The form
 * keeps the last balance reply so a submitted amount can be checked against it, and submits are
 * throttled by a timestamp kept in PlayerPrefs.
 */
using System.Text.RegularExpressions;
using ClientProto;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class UIBankGartaroPage : MonoBehaviour
{

    [SerializeField]
    protected Button mBackButton = null;
    [SerializeField]
    protected Button[] mBankTapArray = null;
    [SerializeField]
    protected GameObject mWithdrawPage = null;
    [SerializeField]
    protected GameObject mHistoryPage = null;


    [SerializeField]
    protected UITakeCoinInputNumPage mInputNumPage = null;
    [SerializeField]
    protected Button mWithdrawSubmit = null;
    [SerializeField]
    protected Text mWithdrawBalance = null;
    [SerializeField]
    protected InputField mWithdrawPassword = null;
    [SerializeField]
    protected Text mWithdrawAmount = null;
    /// <summary>
    /// Last withdraw-tab reply, set only by handQueryWithdrawRsp. OnClickWithdrawSubmit reads its
    /// balance, so a submit depends on that reply having arrived first.
    /// </summary>
    protected SC_CMD_QUERY_BANK_WITHDRAW mQueryWithdrawCache = null;

    [SerializeField]
    protected GameObject mHistoryItemTemplate = null;
    [SerializeField]
    protected GameObject mHistoryItemContent = null;
    [SerializeField]
    protected Button mHistoryRefreshBtn = null;

    /// <summary>
    /// Hides the lock screen, then acts on the first non-null field in the order withdraw, status,
    /// refusal. px and pu are only logged, so a reply carrying none of the three fields only
    /// removes the lock screen.
    /// </summary>
    protected void handQueryBankEvent(int eventid, object param)
    {
        UIManager.HideUI(UIManager.UIPageType_LockScreen);
        _queryBankParam param_t = (_queryBankParam)param;
        Debug.LogError("handQueryBankEvent"+(param_t.px!= null)+":"+ (param_t.pu != null) + ":" + (param_t.withdraw != null) + ":" + (param_t.status != null) + ":" + (param_t.refusal != null));
        if (param_t.withdraw != null)
        {
            handQueryWithdrawRsp(param_t.withdraw);
        }
        else
        if (param_t.status != null)
        {
            handQueryActionRsp(param_t.status);
        }
        else
        if (param_t.refusal != null)
        {
            RspInsertBank (param_t.refusal);
        }
    }
   /// <summary>
   /// Passed unchanged, together with tbcode, to every QueryBankTab call.
   /// </summary>
   protected bool isLobby = true;
    protected string tbcode = string.Empty;
    protected string mDepositValueCache = string.Empty;
    protected string mWithdrawValueCache = string.Empty;
    /// <summary>
    /// Must run before Start, for example right after the page is shown, so that isLobby and tbcode
    /// reach the first QueryBankTab call. With isEsWithdraw true, the first two tab buttons, their
    /// container's background image and the submit button are hidden.
    /// </summary>
    public virtual void OpenBankPage(bool isEsWithdraw,bool isLobby_t = true,string tbcode_t="")
    {
             Debug.LogError ("OpenBankPage");
        isLobby = isLobby_t;
        tbcode = tbcode_t;
        if (isEsWithdraw) {
            mBankTapArray [0].gameObject.SetActive (false);
            mBankTapArray [1].gameObject.SetActive (false);
            mBankTapArray [0].transform.parent.GetComponent<Image> ().enabled = false;
            mWithdrawSubmit.gameObject.SetActive (false);
        }
        // These are removed in OnDestroy rather than OnDisable, so replies still reach the page
        // while it is inactive.
        LMMonoSingleton<GlobalEventNotify>.GetInstance().AddEventListener((int)eGlobalEvent.BankQueryReply, handQueryBankEvent);
        LMMonoSingleton<GlobalEventNotify>.GetInstance().AddEventListener((int)eGlobalEvent.BankWithdrawReply, handQueryMemberBackRsp);
    }
    /// <summary>
    /// Undoes OnEnable's button and tab subscriptions, so disabling and re-enabling the page leaves
    /// one handler per button instead of stacking them.
    /// </summary>
    protected virtual void OnDisable()
    {
        Debug.LogError("removeClick");
        mBackButton.onClick.RemoveListener(onBtnClose);
        for (int i = 0; i < mBankTapArray.Length; i++)
        {
            EventTriggerListener.Get(mBankTapArray[i].gameObject).onClick -= OnClickBankTap;
        }
    }
    protected virtual void OnDestroy()
    {
        mBackButton = null;
        mBankTapArray = null;
        LMMonoSingleton<GlobalEventNotify>.GetInstance().RemoveEventListener((int)eGlobalEvent.BankQueryReply, handQueryBankEvent);
        LMMonoSingleton<GlobalEventNotify>.GetInstance().RemoveEventListener((int)eGlobalEvent.BankWithdrawReply, handQueryMemberBackRsp);
    }  
    /// <summary>
    /// True only when the string is one or more ASCII digits; an empty string fails because of the
    /// + quantifier.
    /// </summary>
    private bool LegalPhoneNum(string phoneNum)
    {
        string Format = "^[0-9]+$";
        Regex reg = new Regex(Format);
        return reg.IsMatch(phoneNum);
       
    }
    /// <summary>
    /// Start runs once, so these three listeners are added a single time, unlike the back and tab
    /// handlers that OnEnable re-adds. QueryBankTab(2, ...) is the same request a click on a tab
    /// button named "1" makes, since OnClickBankTap sends 1 plus the parsed name.
    /// </summary>
    protected virtual void Start()
    {
        mHistoryRefreshBtn.onClick.AddListener(PressHistoryRefreshButton);
        mWithdrawAmount.transform.parent.GetComponent<Button>().onClick.AddListener(onClickCoinNum);
        mWithdrawSubmit.onClick.AddListener(OnClickWithdrawSubmit);
        LMMonoSingleton<LobbyManager>.GetInstance().QueryBankTab(2, isLobby,tbcode);
        mInputNumPage.Init();
    }

    void Update()
    {
    }

    /// <summary>
    /// Shared OK-button callback for the notice boxes; it only clears the lock screen.
    /// </summary>
    private void OnBtnCallback_InsertBank(enConfirmSelected result)
    {
        UIManager.HideUI(UIManager.UIPageType_LockScreen);
    }

    private void ShowNoticeMessage(string msg)
    {
        string title = LMMonoSingleton<LocManager>.GetInstance().GetText(LocKey.KEY_NOTICE_TITLE);
        GameObject msgBoxGameObj = UIManager.ShowUI(UIManager.GetMessageBoxPageType(), false);
        if (msgBoxGameObj != null)
        {
            UIMessageBoxPage msgBoxPage = msgBoxGameObj.GetComponent<UIMessageBoxPage>();
            if (msgBoxPage != null)
                msgBoxPage.InitMessageBoxPage(enMessageBoxType.enMessageBoxType_OK, title, msg, OnBtnCallback_InsertBank);
        }
    }

    /// <summary>
    /// On success, shows a localized confirmation and reloads the tab of mBankTapArray[1] from the
    /// server. On failure, passes errmsg to GameManager's error-code tip and leaves showStr empty,
    /// so no second box appears. A null reply shows nothing.
    /// </summary>
    protected virtual void handQueryMemberBackRsp(int eventID, object param)
    {
        UIManager.HideUI(UIManager.UIPageType_LockScreen);

        _insertBackParam insertBack = (_insertBackParam)param;

        string showStr = string.Empty;
        Debug.LogError("insertBack:"+insertBack.pz +":"+ insertBack.pu +":"+ insertBack.reply );
        bool result=false;
        if (insertBack.reply != null)
        {
            if (insertBack.reply.body.result)
            {
                showStr = LMMonoSingleton<LocManager>.GetInstance().GetText(LocKey.KEY_BANK_DOING_WITHDRAW_OK);

                OnClickBankTap(mBankTapArray[1].gameObject);
            }
            else
            {
                showStr = string.Empty;
                GameManager.ShowMessageTipsWithErrorCode(insertBack.reply.body.errmsg, GameManager.enTipsType.enType_Box, string.Empty);
			}
        }

        if (!string.IsNullOrEmpty(showStr))
        {
            GameObject msgBoxGameObj = UIManager.ShowUI(UIManager.GetMessageBoxPageType(), false);
            if (msgBoxGameObj != null)
            {
                UIMessageBoxPage msgBoxPage = msgBoxGameObj.GetComponent<UIMessageBoxPage>();
                if (msgBoxPage != null)
                    msgBoxPage.InitMessageBoxPage(enMessageBoxType.enMessageBoxType_OK, LMMonoSingleton<LocManager>.GetInstance().GetText(LocKey.KEY_NOTICE_TITLE), showStr, OnBtnCallback_InsertBank);
            }
        }
    }

    /// <summary>
    /// The click-interval check comes first and saves the new timestamp as soon as it passes, so
    /// even a submit later rejected for its amount starts a fresh wait.
    /// </summary>
    void OnClickWithdrawSubmit()
    {
        if (!JudgeClickInterval("TIME_CLICL_WITHDRAW_GARTARO"))
		{
			return;
		}
        

        // tMsg stays null only while the amount is valid; any non-null value is shown as a tip,
        // and no request is sent.
        string tMsg = null;
        if (checkStrNotNull(mWithdrawAmount.text))
        {
             // getCoinNum returns -1 for text that does not parse, so unparseable and negative
             // amounts both take this branch; zero passes.
             if (getCoinNum(mWithdrawAmount.text) < 0)
            {
                tMsg = LMMonoSingleton<LocManager>.GetInstance().GetText(LocKey.KEY_BANK_WITHDRAW_WITHDRAWAMOUNT) +
               LMMonoSingleton<LocManager>.GetInstance().GetText(LocKey.KEY_CHECK_STRING_MUST_NUMBER);
            }
        }
        else
        {
            tMsg = LMMonoSingleton<LocManager>.GetInstance().GetText(LocKey.KEY_BANK_WITHDRAW_WITHDRAWAMOUNT) +
                LMMonoSingleton<LocManager>.GetInstance().GetText(LocKey.KEY_CHECK_STRING_NOT_NULL);
        }


        if (tMsg == null)
        {

            // An amount equal to the cached balance is accepted; only a strictly larger one is
            // refused. For example, a balance of 500 and an amount of "500" call insertBank(500).
            long balanceValue = getCoinNum(mWithdrawAmount.text);
            if (balanceValue > mQueryWithdrawCache.body.balance)
            {
                tMsg = LMMonoSingleton<LocManager>.GetInstance().GetText(LocKey.KEY_BANK_WITHDRAW_WITHDRAWAMOUNT) + " > "
                    + LMMonoSingleton<LocManager>.GetInstance().GetText(LocKey.KEY_BANK_WITHDRAW_BALANCE);

            }
            else
            {
                LMMonoSingleton<LobbyManager>.GetInstance().insertBank(balanceValue);
            }


        }

        if (tMsg != null)
        {
            GameObject tipsGameObj = UIManager.ShowUI(UIManager.GetTipsPageType(), false);
            if (tipsGameObj != null)
            {
                UITipsPage tipsPage = tipsGameObj.GetComponent<UITipsPage>();
                if (tipsPage != null)
                    tipsPage.OpenTipsPage(tMsg, 1);
            }
        }
    }

    private bool checkStrNotNull(string str)
    {
        if (str == null)
            return false;
        if (str.Trim().Length < 1)
            return false;
        return true;
    }

    /// <summary>
    /// Trims the text and removes commas before parsing, so " 1,250 " yields 1250. Any other
    /// character or a value outside the long range yields -1.
    /// </summary>
    private long getCoinNum(string coinStr)
    {
        string tNumStr = coinStr.Trim().Replace(",", string.Empty);
        long tNum = -1;
        if (long.TryParse(tNumStr, out tNum))
            return tNum;
        return -1;
    }

	//秒为单位   比如600秒就是10分钟   
	protected long m_LIntervalsTime = 60 ;

	/// <summary>
	/// Stores the last passing click in PlayerPrefs, as whole seconds since 1970 under the given
	/// key, so the wait outlives the page. A missing key reads as "0", which lets the first click
	/// pass. For example, a stored 1000 and a current 1045 give a difference of 45, which is not
	/// greater than 60, so the box is shown and false is returned; a difference of exactly 60 is
	/// also refused.
	/// </summary>
	bool JudgeClickInterval(string strPlayPrefsKey){
		long ILastClickTimer = long.Parse(PlayerPrefs.GetString(strPlayPrefsKey, "0"));  
		System.DateTime dtLastClickTimer = new System.DateTime(1970,1,1,0,0,0,System.DateTime.Now.Kind).AddSeconds(ILastClickTimer) ;
		long TimeDifference = System.Convert.ToInt64((System.DateTime.Now - dtLastClickTimer).TotalSeconds); 
		if(TimeDifference > m_LIntervalsTime) { 
            System.DateTime dtCurClickTimer = new System.DateTime(1970,1,1,0,0,0,System.DateTime.Now.Kind);
			long ICurClickTimer = System.Convert.ToInt64((System.DateTime.Now - dtCurClickTimer).TotalSeconds) ;
			
			PlayerPrefs.SetString(strPlayPrefsKey, ICurClickTimer.ToString()) ;
			return true;
		}
		else
		{  
            // This text states a one-minute interval on its own, independent of m_LIntervalsTime,
            // so the two must be changed together.
            string strTips = "The interval between two clicks of the button is one minute.";
            GameObject msgBoxGameObj = UIManager.ShowUI(UIManager.GetMessageBoxPageType(), false);
            if (msgBoxGameObj != null)
            {
                UIMessageBoxPage msgBoxPage = msgBoxGameObj.GetComponent<UIMessageBoxPage>();
                if (msgBoxPage != null)
                    msgBoxPage.InitMessageBoxPage(enMessageBoxType.enMessageBoxType_OK,"Please wait", strTips, ReWithdrawBtnCallback);
            }
			return false;
		}
	}
	private static void ReWithdrawBtnCallback (enConfirmSelected result)
	{
        
        UIManager.HideUI(UIManager.UIPageType_LockScreen);
	}  
    /// <summary>
    /// Handles the refusal field of a query reply: a false result clears the lock screen and shows
    /// the error-code tip for errmsg.
    /// </summary>
    private void RspInsertBank(SC_CMD_QUERY_BANK param)
    {
        if (!param.body.result)
        {
            UIManager.HideUI(UIManager.UIPageType_LockScreen);
            GameManager.ShowMessageTipsWithErrorCode(param.body.errmsg, GameManager.enTipsType.enType_Box, string.Empty);
        }
        else if (param.body.isShowInsertBank)
        {
            
        }
    }

    /// <summary>
    /// True only when the length equals tNumLen exactly; the characters themselves are not checked.
    /// </summary>
    private bool legalStr(string tWithdrawAmountStr, int tNumLen)
    {
        if (tWithdrawAmountStr.Length == tNumLen)
            return true;
        return false;
    }

    /// <summary>
    /// Each tab button's GameObject name must parse as an integer, because it selects the query: a
    /// button named "1" sends QueryBankTab(2, ...). Every sibling under the same parent is reset to
    /// a hidden "Image" child and black "Text", then the clicked one gets its image shown and white
    /// text, so one tab looks selected. The data arrives later through handQueryBankEvent.
    /// </summary>
    void OnClickBankTap(GameObject targetbtn, PointerEventData evtData = null)
    {
        Debug.Log("银行切页");
        int pageIndex = int.Parse(targetbtn.name);

        Transform tParent = targetbtn.transform.parent;

        for (int nIndex = 0; nIndex < tParent.childCount; nIndex++)
        {

            GameObject tChildImageObj = tParent.GetChild(nIndex).Find("Image").gameObject;
            if (tChildImageObj != null)
            {
                tChildImageObj.SetActive(false);
            }

            GameObject tChildTextObj = tParent.GetChild(nIndex).Find("Text").gameObject;
            if (tChildTextObj != null)
            {
                Text tChildText = tChildTextObj.GetComponent<Text>();
                if (tChildText != null)
                {
                    tChildText.color = Color.black;
                }
            }

        }
        GameObject tImageObj = targetbtn.transform.Find("Image").gameObject;
        if (tImageObj != null)
        {
            tImageObj.SetActive(true);
        }

        GameObject tTextObj = targetbtn.transform.Find("Text").gameObject;
        if (tTextObj != null)
        {
            Text tText = tTextObj.GetComponent<Text>();
            if (tText != null)
            {
                tText.color = Color.white;
            }
        }

        LMMonoSingleton<LobbyManager>.GetInstance().QueryBankTab(1 + pageIndex, isLobby,tbcode);

    }
    /// <summary>
    /// Plays the button sound, clears the lock screen and leaves closing the bank to LobbyManager.
    /// </summary>
    void onBtnClose()
    {
        Debug.Log("关闭银行");
        LMMonoSingleton<SoundManager>.GetInstance().PlaySoundByKey(SOUND_IDX_LIST.SND_UI_COMMON_BUTTON1);
        UIManager.HideUI(UIManager.UIPageType_LockScreen);
        LMMonoSingleton<LobbyManager>.GetInstance().closeBank();
    }

    /// <summary>
    /// Logs each ancestor's name, then subscribes the back button and every tab; OnDisable removes
    /// the same handlers.
    /// </summary>
    protected virtual void OnEnable()
    {
        for (Transform ptr = transform.parent; ptr != null; ptr = ptr.parent)
        {
            Debug.LogError("parent:" + ptr.name);
        }
        mBackButton.onClick.AddListener(onBtnClose);
        Debug.LogError("addClick");
        for (int i = 0; i < mBankTapArray.Length; i++)
        {
            EventTriggerListener.Get(mBankTapArray[i].gameObject).onClick += OnClickBankTap;
        }
    }

    /// <summary>
    /// Caches the reply for the submit check, shows the formatted balance with empty password and
    /// amount fields, and shows the withdraw page in place of the history page.
    /// </summary>
    void handQueryWithdrawRsp(SC_CMD_QUERY_BANK_WITHDRAW param)
    {
        ClearWithdrawInfo();

        mQueryWithdrawCache = param;

        mWithdrawBalance.text = GameHelper.GetMoneyStr(param.body.balance);
        mWithdrawPassword.text = string.Empty;
        mWithdrawAmount.text = string.Empty;

        mWithdrawPage.gameObject.SetActive (true);
        mHistoryPage.gameObject.SetActive (false);
    }

    void ClearWithdrawInfo()
    {
        mWithdrawBalance.text = string.Empty;
        mWithdrawPassword.text = string.Empty;
        mWithdrawAmount.text = string.Empty;
    }
    /// <summary>
    /// Returns yyyy-MM-dd only when DateTime.TryParse accepts the string and it contains a
    /// slash-separated group of one or two digits, one or two digits and four digits; any other
    /// input gives null. How the first two groups are read is left to TryParse and the current
    /// culture.
    /// </summary>
    public string getDateTime(string strData)
    {
        System.DateTime tValue;
        if (System.DateTime.TryParse(strData, out tValue))
        {
            string strPattern = @"(\d{1,2})/(\d{1,2})/(\d{4})";
            Regex reg = new Regex(strPattern);
            if (reg.IsMatch(strData))
            {
                return tValue.ToString("yyyy-MM-dd");
            }
            else
            {
                return null;
            }

        }
        else
        {
            return null;
        }
    }

    /// <summary>
    /// Reloads history through the same path as clicking the tab of mBankTapArray[1].
    /// </summary>
    void PressHistoryRefreshButton()
    {
        OnClickBankTap(mBankTapArray[1].gameObject);
   }

    /// <summary>
    /// Rebuilds the list from scratch: old rows are destroyed, then one template clone is made per
    /// entry of trans, in array order. The clone's child Texts named time, depositWithdraw, amount
    /// and status receive the entry's time, ket, nominal and status strings.
    /// </summary>
    void handQueryActionRsp(SC_CMD_QUERY_BANK_STATUS param)
    {

        ClearHistoryItemTemplate();

        GameObject tHistoryObj = null;

        for (int nIndex = 0; nIndex < param.body.trans.Length; nIndex++)
        {
            tHistoryObj = Instantiate(mHistoryItemTemplate);
            tHistoryObj.SetActive(true);
            // SetParent keeps the world transform by default, so scale and local position are
            // reset afterwards to keep a carried-over scale or offset off the row.
            tHistoryObj.transform.SetParent(mHistoryItemContent.transform);
            tHistoryObj.transform.localScale = new Vector3(1, 1, 1);
            tHistoryObj.transform.localPosition = Vector3.zero;
            tHistoryObj.transform.Find("time").GetComponent<Text>().text = param.body.trans[nIndex].time;
            tHistoryObj.transform.Find("depositWithdraw").GetComponent<Text>().text = param.body.trans[nIndex].ket;
            tHistoryObj.transform.Find("amount").GetComponent<Text>().text = param.body.trans[nIndex].nominal;


            tHistoryObj.transform.Find("status").GetComponent<Text>().text = param.body.trans[nIndex].status;
           
        }
        mWithdrawPage.gameObject.SetActive (false);
        mHistoryPage.gameObject.SetActive (true);
    }
    /// <summary>
    /// Destroy is deferred until the end of the frame, so childCount does not drop while this loop
    /// walks down to index 0.
    /// </summary>
    void ClearHistoryItemTemplate()
    {
        for (int nIndex = mHistoryItemContent.transform.childCount - 1; nIndex >= 0; nIndex--)
        {
            Destroy(mHistoryItemContent.transform.GetChild(nIndex).gameObject);
        }
    }

    /// <summary>
    /// Points the shared number pad's callback at this page before showing it, replacing any
    /// callback it held.
    /// </summary>
    void onClickCoinNum()
    {
        mInputNumPage.onInputOk = onInputNumCallback;
        mInputNumPage.ClearNumText();
        mInputNumPage.gameObject.SetActive(true);
    }

    /// <summary>
    /// OnClickWithdrawSubmit later parses this formatted text; getCoinNum strips commas, so comma
    /// separators from GetMoneyStr would not block parsing.
    /// </summary>
    void onInputNumCallback(long tnum)
    {
        mWithdrawAmount.text = GameHelper.GetMoneyStr(tnum);
    }
}
