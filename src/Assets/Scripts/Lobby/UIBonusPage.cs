/*
 * Bonus page with a back button and a share button whose listeners are added in OnEnable and
 * removed in OnDisable. Back plays the close sound and hides the page through UIManager under the
 * name UIBonusPage; share plays the button sound and only writes a log line.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIBonusPage : MonoBehaviour
{
    [SerializeField]
    private Button mBackButton;
    [SerializeField]
    private Button mShareButton;

    private void Start()
    {
    }

    private void OnShareClick()
    {
        LMMonoSingleton<SoundManager>.GetInstance().PlaySoundByKey(SOUND_IDX_LIST.SND_UI_COMMON_BUTTON1);
        Debug.Log("分享");
    }

    private void OnEnable()
    {
        mBackButton.onClick.AddListener(OnBackClick);
        mShareButton.onClick.AddListener(OnShareClick);
    }

    public void bkkm()
    {
    }

    private void OnDisable()
    {
        mBackButton.onClick.RemoveListener(OnBackClick);
        mShareButton.onClick.RemoveListener(OnShareClick);
    }

    private void OnBackClick()
    {
        Debug.Log("关闭Bonus");
        LMMonoSingleton<SoundManager>.GetInstance().PlaySoundByKey(SOUND_IDX_LIST.SND_UI_COMMON_CLOSE);
        UIManager.HideUI("UIBonusPage");
    }

    private void OnDestroy()
    {
        mBackButton = null;
        mShareButton = null;
    }

    public void lwm()
    {
    }
}
