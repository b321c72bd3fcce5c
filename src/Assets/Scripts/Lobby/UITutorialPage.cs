/*
 * A tutorial page whose back button plays a click sound and hides the tutorial page. Its play
 * button plays an announcement sound and opens a fixed tutorial link. Listeners live from OnEnable
 * to OnDisable, and OnDestroy drops the serialized references.
 */
using UnityEngine;
using UnityEngine.UI;

public class UITutorialPage : MonoBehaviour
{

	[SerializeField]
	private Button mBackButton;

    [SerializeField]
    private Button mPlayButton;

    [SerializeField]
    private GameObject mRootObj;

    [SerializeField]
    private GameObject mItemPrefab;
	  
	// Use this for initialization
	void Start ()
    {
		
	}

    void OnEnable()
    {
        mBackButton.onClick.AddListener(this.closeHandle);
        mPlayButton.onClick.AddListener(this.OpenURLHandle);
    }

    private void OnDisable()
    {
        mBackButton.onClick.RemoveListener(closeHandle);
        mPlayButton.onClick.RemoveListener(OpenURLHandle);
    }

    void OnDestroy()
    {
        mBackButton = null;
        mPlayButton = null;
        mRootObj = null;
        mItemPrefab = null;
    }

    public void PopGameList() 
    {
        // The game list comes from LoginManager. A null body or a null gamelist array makes this a
        // no-op.
        ClientProto.SC_CMD_GAMELIST_body gameList = LoginManager.GetInstance().GetGameList();
        if (gameList != null && gameList.gamelist != null)
        {
            for (int i = 0; i < gameList.gamelist.Length; i++)
            {
                ClientProto.GameDefineInfo defineInfo = gameList.gamelist[i];
                string strPoker = defineInfo.name;
            }
        }
    }

    void closeHandle() 
    {
        Debug.Log("关闭邮件");
        SoundManager.GetInstance().PlaySoundByKey(SOUND_IDX_LIST.SND_UI_COMMON_BUTTON1);
        UIManager.HideUI(UIManager.UIPageType_Tutorial);
    }

    void OpenURLHandle() 
    {
        SoundManager.GetInstance().PlaySoundByKey(SOUND_IDX_LIST.SND_UI_GAME_ANNONCE);
        Debug.Log("打开教程链接");
        // Application.OpenURL passes the address to the operating system, so the link opens
        // outside the app while this page stays shown.
        Application.OpenURL("https://youtu.be/FEnRBKoZjcc");
    }
}
