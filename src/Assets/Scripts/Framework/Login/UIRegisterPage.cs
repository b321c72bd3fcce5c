using UnityEngine;
using UnityEngine.UI;

// The register page: a new account's name, password, e-mail and phone go to the server (cmd 2).
public class UIRegisterPage : MonoBehaviour
{
    [SerializeField]
    private InputField mAccountInput;
    [SerializeField]
    private InputField mPasswordInput;
    [SerializeField]
    private InputField mEmailInput;
    [SerializeField]
    private InputField mPhoneInput;
    [SerializeField]
    private Button mOkButton;
    [SerializeField]
    private Button mCloseButton;

    private void Awake()
    {
        // Fields are sent as typed, empty ones included; nothing is checked here.
        mOkButton.onClick.AddListener(() => LoginManager.GetInstance().RequestRegister(mAccountInput.text, mPasswordInput.text, mEmailInput.text, mPhoneInput.text));
        // Closing only hides the page; nothing is sent.
        mCloseButton.onClick.AddListener(() => UIManager.HideUI(UIManager.UIPageType_Register));
    }
}
