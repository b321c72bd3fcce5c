/*
 * Bootstraps the app on a persistent object and adapts UI scaling to the screen. Awake decides
 * once, from the screen aspect, whether Update should keep retuning every CanvasScaler. Start
 * initialises the update, sound, game and network managers, hooks the connect callbacks and
 * subscribes to Firebase Cloud Messaging topics. Each frame, Update drives UpdateManager and the
 * network heartbeat before any scaler work. Connection results steer the red alert page and the
 * ad-URL request, and push notifications appear as a top tip.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using URUtil;
using DG.Tweening;
using SimpleJSON;

public partial class Boot : LMMonoSingleton<Boot>
{
	/// <summary>
	/// Sprites handed out by GetSpritesByType for type "4"; that type has no table1Img sprite, so
	/// that slot stays null.
	/// </summary>
	[Header("Special for textas")]
	[SerializeField]
	private Sprite m_HuanpiBgTexas;
	[SerializeField]
	private Sprite m_HuanpiBgTexasV;
	[SerializeField]
	private Sprite m_HuanpiTableTexas;
	[SerializeField]
	private Sprite m_HuanpiChairTexas;
	/// <summary>
	/// Sprites for type "5"; the two table sprites fill table0Img and table1Img, and chairImg stays
	/// null.
	/// </summary>
	[Header("Special for domino")]
	[SerializeField]
	private Sprite m_HuanpiBgDomino;
	[SerializeField]
	private Sprite m_HuanpiBgDominoV;
	[SerializeField]
	private Sprite m_HuanpiTableDomino5;
	[SerializeField]
	private Sprite m_HuanpiTableDomino7;

	/// <summary>
	/// Slot indices into the array built by GetSpritesByType; total is the slot count (5) and must
	/// stay last so the array covers every slot.
	/// </summary>
	internal enum TexImage
	{
		bgImg,
		table0Img,
		table1Img,
		chairImg,
		bgImgV,
		total
	}

	/// <summary>
	/// Starts two GetIpListPost coroutines at once on this object, one per server-list URL, so both
	/// requests run independently.
	/// </summary>
	public void ReconnectHandle()
	{
		StartCoroutine(GetIpListPost("http://203.0.113.10/server.dat"));
		StartCoroutine(GetIpListPost("http://203.0.113.11/server.dat"));
    }

    private static Boot _instance;

	/// <summary>
	/// Set only in Awake and never cleared in this code; while it is false, Update skips all scaler
	/// work.
	/// </summary>
	private bool needChangeCanvasScaler = false;

    private string _deviceToken = string.Empty;

    public static Boot Instance { get { return _instance; } }

	void Awake()
	{
		// Assigned first so Instance is usable from Start and from the event callbacks.
		_instance = this;

        //虚拟分辨率和实际分辨率同比率情况下，按照大屏幕来处理，动态缩放
        if (Screen.width > Screen.height)
        {
            // 1.7777778 is 16:9; 2340x1080 gives 2.17 and sets the flag, while 2048x1536 (1.33)
            // leaves it false.
            if ((float)Screen.width / Screen.height > 1.7777778f)
            {
                needChangeCanvasScaler = true;
            }
        }

        else
        {
            // 0.5625 is 9:16; a portrait screen wider than that, e.g. 1536x2048 (0.75), returns
            // with the flag false, while 1080x2340 (0.46) falls through and sets it.
            if ((float)Screen.width / Screen.height > 0.5625f)
            {
                return;
            }

            needChangeCanvasScaler = true;
        }
	}
         
    void Start()
    {

        Debug.Log ("streamingAssetsPath " + Application.streamingAssetsPath);
		Debug.Log("persistentDataPath " + Application.persistentDataPath);

        Debug.LogError("AppID:" + Application.identifier);

        // -1 is Unity's SleepTimeout.NeverSleep, so the screen stays awake while the app runs.
        Screen.sleepTimeout = -1;

        // Keeps this object alive across scene loads, together with the per-frame manager updates
        // and the event subscriptions made below.
        DontDestroyOnLoad(gameObject);

		UpdateManager.Init();
		SoundManager.GetInstance().Init();
		GameManager.GetInstance().Init();
		CreateTargets();
        
		// Start runs once per component, so these handlers are attached only once.
		NetManager.Init();
		NetManager.ConnectResult += ConnectSuccessedCallBack;
		NetManager.ConnectError += ConnectFailedCallBack;

		// The token handler stores the registration token in deviceToken, and the message handler
		// shows notification bodies as a top tip.
		Firebase.Messaging.FirebaseMessaging.TokenReceived += OnTokenReceived;
		Firebase.Messaging.FirebaseMessaging.MessageReceived += OnMessageReceived;

		// 订阅默认顶通
		Firebase.Messaging.FirebaseMessaging.Subscribe("/topics/alluser");
		// firebase 的包的fromId
		Firebase.Messaging.FirebaseMessaging.Subscribe("/topics/" + GetCurrentPackageName());
		//古早android的topic
		Firebase.Messaging.FirebaseMessaging.Subscribe("/topics/android");
    }

	public static string GetCurrentPackageName()
	{
		// On a Windows player the first NORMAL_APP_ID entry is used; elsewhere the app identifier
		// is used. Dots are stripped (com.example.game becomes comexamplegame), and Start appends
		// the result to /topics/.
		string idStr = Application.platform == RuntimePlatform.WindowsPlayer ? LoginManager.NORMAL_APP_ID[0] : Application.identifier;
		idStr = idStr.Replace(".", string.Empty);
		Debug.LogError("idSTR:" + idStr);
		return idStr;
	}

		void Update()
		{
			UpdateManager.Update();
			NetManager.CheckHeartBeat();
			if (needChangeCanvasScaler)
			{
				// Only frames whose count is divisible by 3 do the scaler pass, so the
				// FindObjectsOfType scan runs on about one frame in three and new canvases are
				// picked up within three frames.
				if (Time.frameCount % 3 != 0)
				{
					return;
				}

                // Each pass rescans all active CanvasScalers, so scalers created after Awake are
                // covered; matchWidthOrHeight 0 matches width and 1 matches height.
                CanvasScaler[] scalers = GameObject.FindObjectsOfType<CanvasScaler>();
				if (scalers == null)
				{
					return;
				}

				for (int i = 0; i < scalers.Length; i++)
				{
					// Orientation is re-read from the live screen size, so a rotation after Awake
					// changes the chosen match even though the flag is not recomputed.
					if (Screen.width > Screen.height)
					{
						// Wider than 16:9: canvases with a landscape reference match height, and
						// those with a portrait reference match width.
						if ((float)Screen.width / Screen.height > 1.7777778f)
						{
							if (scalers[i].referenceResolution.x > scalers[i].referenceResolution.y)
							{
								if (scalers[i].matchWidthOrHeight != 1f)
								{
									scalers[i].matchWidthOrHeight = 1f;
								}
							}
							else
							{
								if (scalers[i].matchWidthOrHeight != 0)
								{
									scalers[i].matchWidthOrHeight = 0f;
								}
							}
						}
						else
						{
							// At or below 16:9 the mapping flips: landscape references match width
							// and portrait references match height.
							if (scalers[i].referenceResolution.x > scalers[i].referenceResolution.y)
							{
								if (scalers[i].matchWidthOrHeight != 0f)
								{
									scalers[i].matchWidthOrHeight = 0f;
								}
							}
							else
							{
								if (scalers[i].matchWidthOrHeight != 1f)
								{
									scalers[i].matchWidthOrHeight = 1f;
								}
							}
						}
					}

					else
					{
						// A portrait screen wider than 9:16 uses the same mapping as a landscape
						// screen at or below 16:9.
						if ((float)Screen.width / Screen.height > 0.5625f)
						{
							if (scalers[i].referenceResolution.x > scalers[i].referenceResolution.y)
							{
								if (scalers[i].matchWidthOrHeight != 0f)
								{
									scalers[i].matchWidthOrHeight = 0f;
								}
							}

							else
							{
								if (scalers[i].matchWidthOrHeight != 1f)
								{
									scalers[i].matchWidthOrHeight = 1f;
								}
							}
						}

						else
						{
							// A portrait screen at or narrower than 9:16, e.g. 1080x2340 (0.46),
							// makes both reference shapes match width.
							if (scalers[i].referenceResolution.x > scalers[i].referenceResolution.y)
							{
								if (scalers[i].matchWidthOrHeight != 0f)
								{
									scalers[i].matchWidthOrHeight = 0f;
								}
							}

							else
							{
								if (scalers[i].matchWidthOrHeight != 0f)
								{
									scalers[i].matchWidthOrHeight = 0f;
								}
							}
						}
					}
				}
			}
		}

        void OnDestroy()
        {
        }

		public string deviceToken { get { return _deviceToken; } set { _deviceToken = value; } }

		private void OnQuitApplication(AlertRedNotePage page)
		{
			Debug.Log("关闭应用程序");
			Application.Quit();
		}

		/// <summary>
		/// Downloads the text at url and passes it to the announcement page; on a transport error
		/// only the error is logged, and the request is disposed after either outcome.
		/// </summary>
		private IEnumerator GetAnnouncementPost(string url)
		{
			WWW www = new WWW(url);
			yield return www;
			if (www != null && www.isDone)
			{
				if (www.error != null)
				{
					Debug.LogError(www.error);
				}
				else
				{
					ShowAnnouncement(www.text);
				}
			}
			else
			{
				Debug.LogError(" postData is null !!! ");
			}
			www.Dispose();
		}

		private void ShowAnnouncement(string content)
		{
			// Both lookups are null-checked, so a missing page or component drops the content
			// without an error.
			GameObject announcementObj = UIManager.ShowUI(UIManager.UIPageType_Announce, false);
			if (announcementObj != null)
			{
				UIAnnouncementPage announcementPage = announcementObj.GetComponent<UIAnnouncementPage>();
				if (announcementPage != null)
				{
					announcementPage.UpDateRulesAndNews(content);
				}
			}
		}
    
		public void ConnectToServer(string remote, int port)
        {
	        Debug.Log("Begin Connet : " + remote + ":" + port);
            NetManager.Connect(remote, port);
        }

		/// <summary>
		/// manual comes from NetManager's ConnectResult event. In the login state any successful
		/// connect hides the red alert, but the ad URL is requested only for manual connects and
		/// only until LoginManager.isGetAdUrl is set.
		/// </summary>
		private void ConnectSuccessedCallBack(bool manual)
		{
			if (UpdateManager.CurState == "CStateLogin")
			{
				UIManager.HideUI(UIManager.AlertRedNote);
			}

			if (manual)
			{
				Debug.Log("Connected Success");
				if (UpdateManager.CurState == "CStateLogin")
				{
					if (!LoginManager.isGetAdUrl)
					{
						LMMonoSingleton<LoginManager>.GetInstance().RequestGetAdUrl();
					}
				}
			}
		}

		/// <summary>
		/// Failures in the login state are ignored here. Otherwise only the first failure while
		/// NetDisconnected is false shows the red alert (unless it is already the current page) and
		/// sets the disconnect flag; later failures do nothing until that flag is cleared.
		/// </summary>
		private void ConnectFailedCallBack(string msg)
        {
	        if (UpdateManager.CurState == "CStateLogin")
	        {
		        return;
	        }
            
	        Debug.Log("Connected Failed : " + msg);
            if (!NetManager.NetDisconnected)
            {
	            if (UIManager.GetCurKey() != UIManager.AlertRedNote)
	            {
					UIManager.ShowUI(UIManager.AlertRedNote, false);
	            }
                NetManager.SetDisconnectFlag(true);
            }
        }


#region  Domino HuanPi Icon

	/// <summary>
	/// Returns a new array with TexImage.total slots each time. Type "4" fills bg, vertical bg,
	/// table0 and chair; type "5" fills bg, vertical bg and both tables; any other type gives all
	/// nulls. A null type throws on Equals.
	/// </summary>
	internal Sprite[] GetSpritesByType(string type)
	{
		Sprite[] Sprites = new Sprite[(int)TexImage.total];

		if (type.Equals("4"))
		{
			Sprites[(int)TexImage.bgImg] = m_HuanpiBgTexas;
			Sprites[(int)TexImage.bgImgV] = m_HuanpiBgTexasV;
			Sprites[(int)TexImage.table0Img] = m_HuanpiTableTexas;
			Sprites[(int)TexImage.chairImg] = m_HuanpiChairTexas;
		}
		else if (type.Equals("5"))
		{
			Sprites[(int)TexImage.bgImg] = m_HuanpiBgDomino;
			Sprites[(int)TexImage.bgImgV] = m_HuanpiBgDominoV;
			Sprites[(int)TexImage.table0Img] = m_HuanpiTableDomino5;
			Sprites[(int)TexImage.table1Img] = m_HuanpiTableDomino7;
		}
		return Sprites;
	}
#endregion

		//recieve form firebase
		public void OnTokenReceived(object sender, Firebase.Messaging.TokenReceivedEventArgs token)
		{
			// Overwrites any earlier token, so deviceToken holds the latest one received.
			deviceToken = token.Token;
	        Debug.LogError("Token:" + token.Token + ":" + Boot.Instance.deviceToken);
		}

		//recieve form firebase
		public void OnMessageReceived(object sender, Firebase.Messaging.MessageReceivedEventArgs e)
		{
			Debug.LogError("Token:" + e.Message.From);
			// A tip appears only for a notification with a non-empty body; messages without a
			// notification part are only logged.
			if (e.Message.Notification != null)
			{
				if (e.Message.Notification.Body != null)
				{
					if (e.Message.Notification.Body != string.Empty)
					{
						GameObject notificationTipsObj = UIManager.ShowUI(UIManager.NotificationTipsTop, false);
						if (notificationTipsObj != null)
						{
							NotificationTopTipsPage notificationTipsPage = notificationTipsObj.GetComponent<NotificationTopTipsPage>();
							notificationTipsPage.SetMsg(e.Message.Notification.Body);
						}

					}
				}
			}
		}
    }
