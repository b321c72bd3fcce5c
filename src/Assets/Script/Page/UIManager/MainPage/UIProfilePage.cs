/*
 * Fills the profile page from LoginManager's account info each time LoadingUserInformationPage is
 * called; the close button hides the page by its name.
 */
using UnityEngine;
using UnityEngine.UI;

// The player's profile: the logged-in player's head picture, name, id and coins.
public class UIProfilePage : MonoBehaviour
{
    [SerializeField]
    private Image mHeadImage;
    [SerializeField]
    private Text mNameText;
    [SerializeField]
    private Text mIdText;
    [SerializeField]
    private Text mChipsText;
    [SerializeField]
    private Button mCloseButton;

    private void Awake()
    {
        mCloseButton.onClick.AddListener(() => UIManager.HideUI("UIProfilePage"));
    }

    public void LoadingUserInformationPage()
    {
        ClientProto.AccountBaseInfo account = LoginManager.GetInstance().GetAccountBaseInfo();
        if (account == null)
        {
            // With no account, the fields keep whatever they showed before.
            return;
        }
        int iconId;
        // A non-numeric icon leaves iconId at 0, so head picture 0 is requested.
        int.TryParse(account.icon, out iconId);
        mHeadImage.sprite = GameHelper.GetHeadImageID(iconId);
        mNameText.text = account.name;
        mIdText.text = account.id;
        mChipsText.text = GameHelper.GetMoneyStr(account.coin);
    }
}
