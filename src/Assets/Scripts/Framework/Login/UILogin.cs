/*
 * Starts the login screen. It hands the lobby and game music clips to LoginManager, plays the
 * login track unless music is switched off, and then picks a server from the first IP entry of the
 * game config.
 */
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
        LoginManager.GetInstance().SetBackground(mLobbyBGMClip, mGameBGMClip);

        // A stored MUSIC_OFF value of 0, which is also the default when the key is unset, means
        // music is on. Any other value skips the login track.
        int musicIndex = PlayerPrefs.GetInt(PrefsKey.MUSIC_OFF, 0);
        if (musicIndex == 0)
             SoundManager.GetInstance().PlayMusicByKey(MUSIC_IDX_LIST.MUSIC_LOGIN, false);

        RequestLoginServer();
    }

    void RequestLoginServer() {
        JosnConfigData data = GameManager.GetInstance().GetConfigData();
        if (data != null)
        {
            List<IPData> dataIp = data.ip_data;
            if (dataIp != null && dataIp.Count>0)
            {
                // Only the first entry is used. A non-empty ip labels the screen "Test Mode" and
                // connects to that ip and port. An empty one clears the label and calls
                // NetManager.RestartBoot. With no config or no entries, nothing happens.
                IPData dataView = dataIp[0];
                if (dataView.ip != null && dataView.ip != string.Empty)
                {
                    showTestWord.text = "Test Mode";
                }
                else
                {
                    showTestWord.text = string.Empty;
                }
                UIManager.ShowUI(UIManager.UIPageType_LockScreen, false);
                if (dataView.ip != null && dataView.ip != string.Empty)
                {
                    Boot.GetInstance().ConnectToServer(dataView.ip,dataView.port);
                }
                else
                {
                    NetManager.RestartBoot();
                }
            }
        }
    }
}
