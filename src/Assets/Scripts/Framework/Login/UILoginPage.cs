/*
 * Drives the login form. Awake registers this page as the static instance, fills the language
 * dropdown, restores the last account and shows, once, any reason LoginManager left for returning
 * here. Login checks both fields before calling LoginManager.RequestLogin. A language choice is
 * applied through LocManager first and then reported through LoginManager.
 */
using UnityEngine;
using UnityEngine.UI;

// The login page's form: account and password, Login and Register, and the language choice.
public class UILoginPage : MonoBehaviour
{
    private static UILoginPage mInstance;

    [SerializeField]
    private InputField mAccountInput;
    [SerializeField]
    private InputField mPasswordInput;
    [SerializeField]
    private Button mLoginButton;
    [SerializeField]
    private Button mRegisterButton;
    [SerializeField]
    private UIDropDown mLanguageDropDown;
    [SerializeField]
    private GameObject mLogo;

    public static UILoginPage GetSearchInstance()
    {
        return mInstance;
    }

    private void Awake()
    {
        // GetSearchInstance returns this page until OnDestroy clears it, and null before any page
        // has woken.
        mInstance = this;
        mLoginButton.onClick.AddListener(OnClickLogin);
        mRegisterButton.onClick.AddListener(OnClickRegister);
        mLanguageDropDown.ClearDropDown();
        // The current language goes first, then the rest of EN, TH and IN in that order, so with
        // TH current the list reads TH, EN, IN.
        mLanguageDropDown.SetDropDownItem(UIDropDown.GetSystemLanguage());
        foreach (string language in new[] { "EN", "TH", "IN" })
        {
            if (language != UIDropDown.GetSystemLanguage())
            {
                mLanguageDropDown.SetDropDownItem(language);
            }
        }
        mLanguageDropDown.onValueChange = OnLanguageChange;
        // The saved account is restored, and the password always starts blank.
        SetAccountAndPassword(PlayerPrefs.GetString(PrefsKey.ACCOUNT, string.Empty), string.Empty);
        // why the client came back here (it gave up reconnecting)
        if (!string.IsNullOrEmpty(LoginManager.GetInstance().mBackLoginReason))
        {
            GameManager.ShowMessageTipsWithErrorCode(LoginManager.GetInstance().mBackLoginReason, GameManager.enTipsType.enType_Box, string.Empty);
            // Cleared after showing, so the message appears only once.
            LoginManager.GetInstance().mBackLoginReason = string.Empty;
        }
    }

    private void OnDestroy()
    {
        // Only the registered page clears the field, so a page destroyed after a newer one woke
        // leaves the newer one in place.
        if (mInstance == this)
        {
            mInstance = null;
        }
    }

    public void SetAccountAndPassword(string account, string password)
    {
        mAccountInput.text = account;
        mPasswordInput.text = password;
    }

    public void ShowLogo()
    {
        mLogo.SetActive(true);
    }

    private void OnClickLogin()
    {
        if (string.IsNullOrEmpty(mAccountInput.text) || string.IsNullOrEmpty(mPasswordInput.text))
        {
            // With both fields empty, the account message wins.
            LocKey key = string.IsNullOrEmpty(mAccountInput.text) ? LocKey.KEY_LOGINPAGE_ACCOUNT_EMPTY : LocKey.KEY_LOGINPAGE_PASSWORD_EMPTY;
            UIManager.ShowUI(UIManager.GetTipsPageType(), false).GetComponent<UITipsPage>().OpenTipsPage(LocManager.GetInstance().GetText(key), 1f);
            return;
        }
        LoginManager.GetInstance().RequestLogin(mAccountInput.text, mPasswordInput.text);
    }

    private void OnClickRegister()
    {
        UIManager.ShowUI(UIManager.UIPageType_Register, false);
    }

    private void OnLanguageChange(string language)
    {
        LocManager.GetInstance().SetLanguage(language);
        LoginManager.GetInstance().RequestLanguageChoose();
    }
}
