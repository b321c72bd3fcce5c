using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UILogin : MonoBehaviour
{
    [SerializeField]
    private Text showTestWord;

    [SerializeField]
    private AudioClip mLobbyBGMClip;

    [SerializeField]
    private AudioClip mGameBGMClip;

	// Use this for initialization
	void Start ()
    {
        LoginManager.getInstance().InitLoginWindowMusicClip(mLobbyBGMClip, mGameBGMClip);

        int musicIndex = PlayerPrefs.GetInt(AppGlobal.L_PREFS_MUSIC_ON, 0);
        if (musicIndex == 0)
             SoundManager.getInstance().playMusicByIdx((int)MUSIC_IDX_LIST.MUSIC_LOGIN, false);

        RequestLoginServer();
    }

    void RequestLoginServer() {
        JosnConfigData data = GameManager.getInstance().GetConfigData();
        if (data != null)
        {
            List<IPData> dataIp = data.ip_data;
            if (dataIp != null && dataIp.Count>0)
            {
                IPData dataView = dataIp[0];
                if (dataView.ip != null && dataView.ip != string.Empty)
                {
                    showTestWord.text = "Test Mode";
                }
                else
                {
                    showTestWord.text = string.Empty;
                }
                UIManager.getInstance().blockUI(UIViewID.EUI_GLOBAL_BLOCK_INPUT, false);
                if (dataView.ip != null && dataView.ip != string.Empty)
                {
                    Boot.getInstance().LinkTo(dataView.ip,dataView.port);
                }
                else
                {
                    SocketTool.GetInstance().ConnectToServer();
                }
            }
        }
    }
}
