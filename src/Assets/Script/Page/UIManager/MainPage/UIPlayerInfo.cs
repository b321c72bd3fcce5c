/*
 * Shows the logged-in account's name, chip balance and head icon, and opens the profile page when
 * the head button is pressed. Start fills all three fields once from LoginManager's account info.
 * After that, global notifier events drive updates: the head-icon event refreshes icon and name,
 * and the chips event refreshes the balance. Listeners are added in OnEnable and removed in
 * OnDisable, so the component reacts only while enabled. Each handler ignores the event payload
 * and re-reads the current account.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIPlayerInfo : MonoBehaviour
{
    [SerializeField]
    Button mHeadButton;

    [SerializeField]
    Image mHeadImage;

    [SerializeField]    
    Text mNameText;

    [SerializeField]
    Text mChipsText;

    /// <summary>
    /// Selects how chips are shown. When it equals 6, the raw coin value is divided by 100 with
    /// integer division before formatting, so 12345 coins are shown as the formatted value of 123.
    /// </summary>
    [SerializeField]
    int CurId;

    /// <summary>
    /// Handles the head-icon update event. The event id and data are not used; the account is
    /// fetched again from LoginManager.
    /// </summary>
    void OnUpdateHeadImg(int eventId, object data)
    {
		int icon_id = 0;
        ClientProto.AccountBaseInfo account = LoginManager.GetInstance().GetAccountBaseInfo();
        if (account != null)
        {
            string icon = account.icon;
			// A null or empty icon string maps to icon id 0. Any other value must be integer text,
			// because int.Parse throws on anything else.
			if (null == icon || (null != icon && 0 == icon.Length))
			{
				icon_id = 0;
			}
			else
			{
				icon_id = int.Parse(icon);
			}
        }
        // The lookup also runs when there is no account, using id 0. The sprite is replaced only
        // when the lookup returns non-null, so a failed lookup keeps the previous image.
        Sprite newHeadIcon = GameHelper.GetHeadImageID(icon_id);
        if (newHeadIcon != null && mHeadImage != null)
        {
            mHeadImage.sprite = newHeadIcon;
        }
        if (account != null)
        {
            mNameText.text = account.name;
        }
    }

    private void OnDisable()
    {
        // Removal goes through GetInstanceWithoutCreate and is skipped when that returns null, so
        // disabling never calls GetInstance the way OnEnable does.
        if (GlobalEventNotify.GetInstanceWithoutCreate() != null)
        {            
            GlobalEventNotify.GetInstanceWithoutCreate().RemoveEventListener((int)Constant.EventDefine.OnHeadIconUpdate, OnUpdateHeadImg);
			GlobalEventNotify.GetInstanceWithoutCreate().RemoveEventListener((int)Constant.EventDefine.OnPlayerChipsUpdatePost, OnPlayerChipsUpdatePost);
        }  
        mHeadButton.onClick.RemoveListener(OnProfileBtnOnClick);
    }

    private void OnDestroy()
    {
        // References are dropped here on destroy. Unity calls OnDisable before OnDestroy, so
        // OnDisable still has mHeadButton when it unregisters the click.
        mHeadButton = null; 
        mHeadImage = null;  
        mNameText = null;   
        mChipsText = null;  
    }

    private void OnProfileBtnOnClick()
    {
        Debug.Log("弹出用户详情");

        SoundManager.GetInstance().PlaySoundByKey(SOUND_IDX_LIST.SND_UI_COMMON_BUTTON1);

        // ShowUI returns the page's GameObject. LoadingUserInformationPage is called only when
        // both that object and its UIProfilePage component exist.
        GameObject page = UIManager.ShowUI("UIProfilePage", false);
        if(page != null)
        {
            UIProfilePage uipage = page.GetComponent<UIProfilePage>();
            if (uipage != null)
            {
                uipage.LoadingUserInformationPage();
            }
        }
    }

    void OnButtonClick()
    {
        Debug.Log("弹出用户详情");

        SoundManager.GetInstance().PlaySoundByKey(SOUND_IDX_LIST.SND_UI_COMMON_BUTTON1);

        GameObject page = UIManager.ShowUI("UIProfilePage", false);
        if (page != null)
        {
            UIProfilePage uipage = page.GetComponent<UIProfilePage>();
            if (uipage != null)
            {
                uipage.LoadingUserInformationPage();
            }
        }
    }

    private void OnEnable()
    {
        GlobalEventNotify.GetInstance().AddEventListener((int)Constant.EventDefine.OnHeadIconUpdate, OnUpdateHeadImg);
		GlobalEventNotify.GetInstance().AddEventListener((int)Constant.EventDefine.OnPlayerChipsUpdatePost, OnPlayerChipsUpdatePost);
        mHeadButton.onClick.AddListener(OnProfileBtnOnClick);
    }

    void UnInit ()
    {
        if (GlobalEventNotify.GetInstanceWithoutCreate() != null)
        {         
            GlobalEventNotify.GetInstanceWithoutCreate().RemoveEventListener((int)Constant.EventDefine.OnHeadIconUpdate, OnUpdateHeadImg);
			GlobalEventNotify.GetInstanceWithoutCreate().RemoveEventListener((int)Constant.EventDefine.OnPlayerChipsUpdatePost, OnPlayerChipsUpdatePost);
        }    
        mHeadButton.onClick.RemoveListener(OnProfileBtnOnClick);
    }

	private void RefreshInfo()
	{
		ClientProto.AccountBaseInfo account = LoginManager.GetInstance().GetAccountBaseInfo();
		if (account != null)
		{
			string accountName = account.name;
			mNameText.text = accountName;

			long mChipsNum = account.coin;
			if(CurId == 6)
			{
				mChipsNum = mChipsNum / 100;
			}

			// The same divide-by-100 rule for CurId 6 is repeated in Start and in both chip
			// handlers, so a change to the rule must be made in each place.
			mChipsText.text = GameHelper.GetMoneyStr(mChipsNum);

			int icon_id = 0;
			string icon = account.icon;
			if (null == icon || (null != icon && 0 == icon.Length))
			{
				icon_id = 0;
			}
			else
			{
				icon_id = int.Parse(icon);
			}
			Sprite newHeadIcon = GameHelper.GetHeadImageID(icon_id);
			if (newHeadIcon != null)
			{
				mHeadImage.sprite = newHeadIcon;
			}
		}
	}

	void Start()
	{
		ClientProto.AccountBaseInfo account = LoginManager.GetInstance().GetAccountBaseInfo();
		if(account != null)
		{
			string accountName = account.name;
			mNameText.text = accountName;

			long mChipsNum = account.coin;
			if(CurId == 6)
			{
				mChipsNum = mChipsNum / 100;
			}
			
			mChipsText.text = GameHelper.GetMoneyStr(mChipsNum);

			int icon_id = 0;
			string icon = account.icon;
			if(null == icon || (null != icon && 0 == icon.Length))
			{
				icon_id = 0;
			}
			else
			{
				icon_id = int.Parse(icon);
			}
			Sprite newHeadIcon = GameHelper.GetHeadImageID(icon_id);
			if(newHeadIcon != null)
			{
				mHeadImage.sprite = newHeadIcon;
			}
		}
		
	}

    private void OnChipsUpdated(int id, object param)
    {
        ClientProto.AccountBaseInfo account = LoginManager.GetInstance().GetAccountBaseInfo();
        if (account != null)
        {
            long mChipsNum = account.coin;
			if(CurId == 6)
			{
				mChipsNum = mChipsNum / 100;
			}
            mChipsText.text = GameHelper.GetMoneyStr(mChipsNum);
        }
    }

    /// <summary>
    /// Handles the chips-update event. Only the chip text is rewritten; the name and icon are left
    /// as they are.
    /// </summary>
    void OnPlayerChipsUpdatePost(int eventId, object data)
    {
        ClientProto.AccountBaseInfo account = LoginManager.GetInstance().GetAccountBaseInfo();
        if (account != null)
        {
            long mChipsNum = account.coin;
			if(CurId == 6)
			{
				mChipsNum = mChipsNum / 100;
			}
            mChipsText.text = GameHelper.GetMoneyStr(mChipsNum);
        }
    }
}
