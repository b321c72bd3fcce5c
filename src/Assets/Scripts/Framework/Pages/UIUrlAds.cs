using UnityEngine;
using UnityEngine.UI;

// The advert page: the address the server gives is shown, opened on a click, and the page closes.
public class UIUrlAds : MonoBehaviour
{
    [SerializeField]
    private Text mUrlText;
    [SerializeField]
    private Button mOpenButton;
    [SerializeField]
    private Button mCloseButton;

    private string mUrl;

    private void Awake()
    {
        // mUrl is read when the button is clicked, so InitUrl may be called after Awake.
        mOpenButton.onClick.AddListener(() => Application.OpenURL(mUrl));
        mCloseButton.onClick.AddListener(() => UIManager.HideUI(UIManager.UIPageType_ADS));
    }

    public void InitUrl(string url)
    {
        mUrl = url;
        mUrlText.text = url;
    }
}
