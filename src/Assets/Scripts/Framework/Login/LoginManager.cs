/*
 * Works out which app build this is from its application identifier, then runs the client's login,
 * registration, reconnect and ad-URL exchanges with the server. Each request is a ClientProto
 * object turned into JSON and sent through NetManager. Each reply arrives in one of the _Cmd
 * callbacks, which Init registers and OnDestroy removes. Replies fill cached state on the
 * singleton, such as account info, game list, server list and the cashier and chat flags, which
 * the public getters expose. The skin is worked out on the first read of f_eSKIN and then kept;
 * Init copies it into the static flags, so Init must run before those flags mean anything.
 */
using System;
using ClientProto;
using DG.Tweening;
using Firebase.Messaging;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// ログイン管理クラス
/// </summary>
public sealed class LoginManager : LMMonoSingleton<LoginManager>
{

    internal bool IsManualUpdate = false;

    /// <summary>
    /// Set by Init from the resolved skin; until Init runs they keep these defaults.
    /// </summary>
    public static bool IsSkin5 = false;
    public static bool IsSkin6 = false;
    public static bool IsVerticalMode = false;

    public static bool IsSkin12 = false;

    public static bool IsSkin11 = false;

    public static bool IsBankRequireRule = true;


    public static bool IsOpenDomino = false;
    public static bool IsOpen7Poker = false;

    public static bool isGetAdUrl = false;

    public static bool isDuoMiNo = false;
// 版本

    public static int version = 218;
    /// <summary>
    /// Sent as the website flag in both login and registration requests.
    /// </summary>
    public static bool isDownLoadFromWebSite = true;

    /// <summary>
    /// The first entry has two extra roles: it is the fallback when no identifier matches, and it
    /// is the app id sent from a Windows player.
    /// </summary>
    public static string[] NORMAL_APP_ID = new string[] { "com.psnwer.nsp" };
    public static string NORMAL_APP_LIVE_ID = "com.CalriTia.THGameLive";

    /// <summary>
    /// Each entry is one comma-separated group of identifiers, and the entry at index i resolves to
    /// E_SKIN value i + 1. The numbered labels match the Huanpi names only up to 16, because
    /// Huanpi_11_COPY takes value 17. So the group labelled 17 resolves to Huanpi_11_COPY, and the
    /// group labelled 18 resolves to Huanpi_17.
    /// </summary>
    static string[] SkinAppIds = new string[] {/*1   */ "com.spi.soer,com.qlxq.lxgk,com.fixbig.fix,com.fixbig.fix2",
                                    /*2   */"com.cjscm.bcwo,com.hunsan.pr,com.erskin.er,com.erskin.er2",
                                    /*3   */"com.acpae.oer,com.haixing.bucuo,com.haixing.bucuo2",
                                    /*4   */"com.mamin.sgcba,com.puset.bli,com.shangpin.hong,com.shangpin.hong2",
                                    /*5   */"com.tangkas.eig,com.tangkas.eig2",
                                    /*6   */"com.kuafen.ideb,com.fengkuang.bbb,com.fengkuang.bbb2",
                                    /*7   */"com.sqq.be4,com.verydd.nnn,com.verydd.nnn2",
                                    /*8   */"com.eighter.eiger,com.eighter.eiger2",
				                    /*9   */"com.giu.lakg,com.ggg.hong,com.ggg.hong2",
				                    /*10  */"com.chidouzi.chi,com.chidouzi.chi2",
				                    /*11  */"com.huifeng.sss",
				                    /*12  */"com.sonyoutu.bbd2222",
                                    /*13  */"com.pabu.dsfz,com.sgp.swd,com.sgp.swd2",
                                    /*14  */"com.willfine.fun,com.willfine.fun2",
                                    /*15  */"com.roul.ette,com.roul.tte",
                                    /*16  */"com.sixten.spl,com.sixten.spl2",
                                    /*17  */"com.sonyoutu.bbd",
                                    /*18  */"com.svtm.fegw,com.svtm.fegw2",
                                    /*19  */"com.edwcs.fced,com.edwcs.fced2",
                                    /*20  */"net.hawkeagle.game,com.ndcb.fgcw,com.ndcb.fgcw2",
                                    /*21  */"com.ttneg.fxg,com.ttneg.fxg2",
                                    /*22  */"net.games.mkv,com.dssg.cceg,com.dssg.cceg2",
                                    /*23  */"com.wtgtc.hgtc,com.wttc.hghs,com.wttc.hghs2",
                                    /*24  */"com.ecwt.begc,com.ecwt.begc2",
                                    /*25  */"com.wtca.gctw,com.wtca.gctw2"
                                    };

    /// <summary>
    /// Filled only by _GetSkin, and only with the first identifier of the matched group, so every
    /// identifier in a group reports the same app id.
    /// </summary>
    private static string realAppId = string.Empty;
    /// <summary>
    /// None is int.MinValue so that it can mark "not resolved yet" without clashing with any real
    /// skin value. End is one past the last skin and serves as an upper bound in range checks.
    /// </summary>
    private enum E_SKIN { None = -2147483648, Normal_Live = -1, Normal = 0, Huanpi_1, Huanpi_2, Huanpi_3, Huanpi_4, Huanpi_5, Huanpi_6, Huanpi_7, Huanpi_8, Huanpi_9, Huanpi_10, Huanpi_11, Huanpi_12, Huanpi_13, Huanpi_14, Huanpi_15, Huanpi_16, Huanpi_11_COPY, Huanpi_17, Huanpi_18, Huanpi_19, Huanpi_20, Huanpi_21, Huanpi_22, Huanpi_23, Huanpi_24, End }

    private static E_SKIN g_eSKIN = E_SKIN.None;
    /// <summary>
    /// Resolved on the first read and cached in g_eSKIN for the rest of the process. Because
    /// _GetSkin always falls back to Normal, the cached value is never None after that first read.
    /// </summary>
    private static E_SKIN f_eSKIN
    {
        get
        {
            if (g_eSKIN == E_SKIN.None)
            {
                g_eSKIN = _GetSkin();
            }
            return g_eSKIN;
        }
    }
    /// <summary>
    /// 当前客户端是否为唤皮5
    /// </summary>
    static bool IsHuanpi5() { return f_eSKIN == E_SKIN.Huanpi_5; }
    /// <summary>
    /// 当前客户端是否为唤皮6
    /// </summary>
    static bool IsHuanpi6() { return f_eSKIN == E_SKIN.Huanpi_6; }
    /// <summary>
    /// 当前客户端是否为唤皮11
    /// </summary>
    static bool IsHuanpi11() { return f_eSKIN == E_SKIN.Huanpi_11; }
    /// <summary>
    /// 当前客户端是否为唤皮12
    /// </summary>
    static bool IsHuanpi12() { return f_eSKIN == E_SKIN.Huanpi_12; }
    /// <summary>
    /// 当前客户端是否为唤皮15
    /// </summary>
    static bool IsHuanpi15() { return f_eSKIN == E_SKIN.Huanpi_15; }
    /// <summary>
    /// 当前客户端是否为唤皮16
    /// </summary>
    static bool IsHuanpi16() { return f_eSKIN == E_SKIN.Huanpi_16; }
    /// <summary>
    /// 当前客户端是否为唤皮11_1
    /// </summary>
    static bool IsHuanpi11_1() { return f_eSKIN == E_SKIN.Huanpi_11_COPY; }

    public bool IsChildrenGame
    {
        get
        {
            // True for every skin matched from SkinAppIds (values 1 to 25, Huanpi_11_COPY
            // included); false for Normal and Normal_Live.
            if (f_eSKIN >= E_SKIN.Huanpi_1 && f_eSKIN < E_SKIN.End)
                return true;
            else
                return false;
        }
    }

    public string CurrentAppId
    {
        get
        {
            // Reading f_eSKIN here also forces resolution, which is what fills realAppId before it
            // is returned. Since the resolved skin is never None, this returns realAppId.
            if (f_eSKIN == E_SKIN.None)
                return string.Empty;
            else
                return realAppId;
        }
    }

    /// <summary>
    /// True only for the group labelled 17 in SkinAppIds, which resolves to Huanpi_11_COPY.
    /// </summary>
    public bool IsOffWeb
    {
        get { return IsHuanpi11_1(); }
    }

    /// <summary>
    /// Predicate for Array.FindIndex. It splits one group on commas and checks whether any part
    /// equals the running app's identifier.
    /// </summary>
    private static bool IsAppId(string _str)
    {
        string[] strArray;
        strArray = _str.Split(new char[] { ',' });
        if (strArray == null) return false;
        for (int i = 0; i < strArray.Length; i++)
        {
            if (strArray[i].CompareTo(Application.identifier) == 0)
            {
                return true;
            }
        }
        return false;
    }
    /// <summary>
    /// Checks run in a fixed order: the normal ids, then the live id, then the skin groups, then
    /// the fallback. The first match wins, so an identifier listed in more than one place takes the
    /// earliest.
    /// </summary>
    private static E_SKIN _GetSkin()
    {
        E_SKIN e_SKIN = E_SKIN.None;
        string appId = Application.identifier;
        

        for (var i = 0; i < NORMAL_APP_ID.Length; ++i)
        {
            if (appId.CompareTo(NORMAL_APP_ID[i]) == 0)
            {
                e_SKIN = E_SKIN.Normal;
                realAppId = NORMAL_APP_ID[i];
                break;
            }
        }
        

        if (e_SKIN == E_SKIN.None)
        {
            if (appId.CompareTo(NORMAL_APP_LIVE_ID) == 0)
            {
                e_SKIN = E_SKIN.Normal_Live;
                realAppId = NORMAL_APP_LIVE_ID;
            }
        }

        if (e_SKIN == E_SKIN.None)
        {
            if (SkinAppIds != null)
            {
                int getIdx = 0; ;
                // FindIndex returns the first matching group, or -1 when none matches; -1 fails
                // the range check below and leaves the skin as None.
                getIdx = Array.FindIndex(SkinAppIds, IsAppId);
                if (0 <= getIdx && getIdx < SkinAppIds.Length)
                {
                    // Example: an identifier that appears as the second id of the group at index 4
                    // gives value 5, which is Huanpi_5.
                    e_SKIN = (E_SKIN)(1 + getIdx);
                    realAppId = SkinAppIds[getIdx].Split(new char[] { ',' })[0];
                }
            }
        }

        // When nothing matches, for example in the editor, the client behaves as the normal build
        // under the first normal id.
        if (e_SKIN == E_SKIN.None)
        {
            //ほんぱのログイン画面
            e_SKIN = E_SKIN.Normal;
            realAppId = NORMAL_APP_ID[0];

        }

        Debug.Log("------get huanpi name is :::::  " + (int)e_SKIN + " " + e_SKIN.ToString());
        return e_SKIN;
    }

    /// <summary>
    /// Huanpi_22 has value 23, which is the group at index 22 (labelled 23).
    /// </summary>
    public static bool IsUnit()
    {
        return f_eSKIN == E_SKIN.Huanpi_22;
    }

    /// <summary>
    /// Starts at -1 so that a focus change before the first Update never triggers the reload check.
    /// </summary>
    public float focusTime = -1f;

    /// <summary>
    /// Stores the time of the latest rendered frame; OnApplicationFocus measures the pause as the
    /// gap since this time.
    /// </summary>
    private void Update()
    {
        focusTime = Time.realtimeSinceStartup;
    }

    public AudioClip WelcomeAudio { get; private set; }
    public AudioClip AppearAudio { get; private set; }

    public ClientProto.AccountBaseInfo mAccountBaseInfo;
    public ClientProto.SC_CMD_GAMELIST_body mGameListBody;
    public ClientProto.SC_CMD_SERVERLIST_body mServerListBody;

    public string mBackLoginReason = string.Empty;

    private bool mbIsShowCashier = true;
    private bool m_bIsShowChat;
    private bool m_bIsShowChat_game5;

    internal bool IsShowRegisterLogo { get; private set; }
    internal string GameDownloadUrlBase { get; set; }
    public int[] BackgroundId { get; private set; }
    internal int[] NewIconGameId { get; private set; }
    internal int CenterGameId { get; private set; }
    public bool IsChips { get; private set; }
    internal bool Is3417 { get; private set; }

    private string mstrUpdateUrl = string.Empty;
    internal string UpdateUrl
    {
        get { return mstrUpdateUrl; }
    }

    /// <summary>
    /// Clears the cached login state, hooks up the reply handlers and sets the static skin flags.
    /// The flag code reads f_eSKIN, so this call is also where the skin gets resolved if nothing
    /// has read it yet.
    /// </summary>
    public void Init()
    {
       
        // Clearing these makes IsLoginSuccess and IsTouris false again until a new login reply
        // arrives.
        m_strRegisterAccount = null;
        m_strRegisterPassword = null;
        mAccountBaseInfo = null;
        mGameListBody = null;
        mServerListBody = null;
        _AddAllCMD();
        IsSkin5 = IsHuanpi5();
        IsSkin6 = IsHuanpi6();
        if (IsHuanpi5() || IsHuanpi6() || IsHuanpi12() || IsHuanpi15() || IsHuanpi16())
        {
            IsVerticalMode = true;
        }
        else
        {
            IsVerticalMode = false;
        }
        IsVerticalMode = true;
        if (IsHuanpi12())
        {
            IsSkin12 = true;
        }
        else
        {
            IsSkin12 = false;
        }

        if (IsHuanpi11())
        {
            IsSkin11 = true;
        }
        else
        {
            IsSkin11 = false;
        }

        IsBankRequireRule = true;

        // Huanpi_17 through Huanpi_24 are values 18 to 25, that is, the last eight groups of
        // SkinAppIds.
        if (f_eSKIN >= E_SKIN.Huanpi_17 && f_eSKIN <= E_SKIN.Huanpi_24)
        {
            Is3417 = true;
        }
        else
        {
            Is3417 = false;
        }
    }

    private void OnApplicationFocus(bool focus)
    {
        Debug.LogError("applicationFocus:" + focus + ":" + focusTime + ":" + Time.realtimeSinceStartup);
        // The page is shown only on regaining focus after more than 200 seconds without a frame,
        // and not while on the login state. Example: frames stop at 100 s and focus returns at 350
        // s; the gap is 250, so the loading page appears.
        if (focus && focusTime > 0 && Time.realtimeSinceStartup - focusTime > 200 && UpdateManager.CurState != "CStateLogin")
        {
            UIManager.ShowUI(UIManager.UIPageType_Loading, false);
        }
    }

    private void OnDestroy()
    {
        // Removes the same eight handlers that _AddAllCMD registered in Init.
        _RemoveAllCMD();
    }

    #region cmd function
    /// <summary>
    /// Each command is paired with one handler, and _RemoveAllCMD must list the same pairs so the
    /// callbacks do not outlive this object.
    /// </summary>
    private void _AddAllCMD() // 添加指令监听
    {
        NetManager.AddCmdCallback(MessageCmd.CMD_REGISTER, _CmdRegister); // 注册响应
        NetManager.AddCmdCallback(MessageCmd.CMD_LOGIN, _CmdLogin); // 登录响应
        NetManager.AddCmdCallback(MessageCmd.CMD_GAMELIST, _CmdGameList); // 游戏列表
        NetManager.AddCmdCallback(MessageCmd.CMD_SERVERLIST, _CmdServerList); // 服务器列表
        NetManager.AddCmdCallback(MessageCmd.CMD_QUERY_CURRENTFIXROOM, _CmdQueryCurrentFixRoom); // 查询是否在房间中
        NetManager.AddCmdCallback(MessageCmd.CMD_ASSET_CHG, _CmdAssetChg);
        NetManager.AddCmdCallback(MessageCmd.CMD_GET_URL_AD, _CmdGetAdUrl); //广告
        NetManager.AddCmdCallback(MessageCmd.CMD_RECONNECT_LOGIN, _CmdReconnectLogin); // 断线重连登录
    }

    private void _RemoveAllCMD() // 删除指令监听
    {
        NetManager.RemoveCmdCallback(MessageCmd.CMD_REGISTER, _CmdRegister);
        NetManager.RemoveCmdCallback(MessageCmd.CMD_LOGIN, _CmdLogin);
        NetManager.RemoveCmdCallback(MessageCmd.CMD_GAMELIST, _CmdGameList);
        NetManager.RemoveCmdCallback(MessageCmd.CMD_SERVERLIST, _CmdServerList);
        NetManager.RemoveCmdCallback(MessageCmd.CMD_QUERY_CURRENTFIXROOM, _CmdQueryCurrentFixRoom);
        NetManager.RemoveCmdCallback(MessageCmd.CMD_ASSET_CHG, _CmdAssetChg);
        NetManager.RemoveCmdCallback(MessageCmd.CMD_GET_URL_AD, _CmdGetAdUrl);
        NetManager.RemoveCmdCallback(MessageCmd.CMD_RECONNECT_LOGIN, _CmdReconnectLogin);
    }
    #endregion
    #region EchoCommand
    // 请求登录
    public void RequestLogin(string Account, string Password, bool isLoginTwice = false)
    {
        Debug.LogError("APPiD:" + Application.identifier);

        // Clearing the lobby's current game means the later game-list reply takes this login as a
        // fresh entry. It then goes home through GotoGameScene rather than returning straight to a
        // game.
        LobbyManager.GetInstance().SetCurrentData(null);

        // The lock screen blocks input while the request is pending. _CmdLogin hides it on
        // failure; on success it stays until _CmdGameList or _CmdQueryCurrentFixRoom hides it.
        UIManager.ShowUI(UIManager.UIPageType_LockScreen, false);

        ClientProto.CS_CMD_LOGIN loginReq = new ClientProto.CS_CMD_LOGIN();

        loginReq.cmd = (int)MessageCmd.CMD_LOGIN;
        loginReq.body = new ClientProto.CS_CMD_LOGIN_body();
        loginReq.body.account = Account;
        loginReq.body.password = Password;
        loginReq.body.version = version;
        loginReq.body.isLoginTwice = isLoginTwice;
        loginReq.body.deviceToken = Boot.GetInstance().GetUUID();
        // A Windows player sends the first normal id in place of its own identifier;
        // RequestRegister and RequestGetAdUrl do the same.
        loginReq.body.appId = Application.platform == RuntimePlatform.WindowsPlayer ? NORMAL_APP_ID[0] : Application.identifier;
        loginReq.body.website = isDownLoadFromWebSite;
        loginReq.body.media = "android";
        loginReq.body.language = UIDropDown.GetSystemLanguage();
        Debug.LogError("loginReq.body.deviceToken:" + loginReq.body.deviceToken);

        string strJsonData = JsonUtility.ToJson(loginReq);
        NetManager.Send(strJsonData, false);
    }

    // 回复登录请求
    private void _CmdLogin(NetMessage msg)
    {
        if (msg != null)
        {
            // The reply is read without a null check on the body.
            ClientProto.SC_CMD_LOGIN loginRes = JsonUtility.FromJson<ClientProto.SC_CMD_LOGIN>(msg.data);


            // Taken before the result check, so even a failed login replaces the stored download
            // URL base.
            GameDownloadUrlBase = loginRes.body.gameDownloadUrlBase;

            if (loginRes.body.result)
            {
                mAccountBaseInfo = loginRes.body.data;
                mbIsShowCashier = loginRes.body.isShowCashier;
                m_bIsShowChat = loginRes.body.isShowChat;
                m_bIsShowChat_game5 = loginRes.body.isShowChat_game5;
                BackgroundId = loginRes.body.gameId;
                IsChips = loginRes.body.isChips;
                NewIconGameId = loginRes.body.newIconGameId;
                CenterGameId = loginRes.body.centerGameId;


                // The logo URL and chips flag are written to PlayerPrefs so that they are still
                // there after a restart.
                PlayerPrefs.SetString(PrefsKey.LOGO_URL, loginRes.body.logoUrl);
                PlayerPrefs.SetInt(PrefsKey.IS_CHIPS, IsChips ? PrefsKey.ON : PrefsKey.OFF);
            }
            else
            {
                // A failure always ends the lock screen and opens a message box. That box is
                // either used for the update prompt or swapped for the error-code tip.
                UIManager.HideUI(UIManager.UIPageType_LockScreen);
                GameObject messageBox = UIManager.ShowUI(UIManager.GetMessageBoxPageType(), false);
                if (messageBox != null)
                {
                    UIMessageBoxPage messageBoxPage = messageBox.GetComponent<UIMessageBoxPage>();

                    if (messageBoxPage != null)
                    {
                        // On error code 329 the update URL is kept, so that pressing OK in
                        // DoSettingEventOK can open it.
                        if (loginRes.body.errmsg == "329")
                        {
                            Debug.LogError("loginRes.body.updateUrl:" + loginRes.body.updateUrl);
                            mstrUpdateUrl = loginRes.body.updateUrl;
                            messageBoxPage.InitMessageBoxPage(enMessageBoxType.enMessageBoxType_OK,
                                    LocManager.GetInstance().GetText(LocKey.KEY_NOTICE_TITLE),
                                    LocManager.GetInstance().GetText(LocKey.KEY_VERSION_IS_OLD), new OnConfirmSelectedDelegate(DoSettingEventOK));
                        }
                        else
                        {
                            // The box opened above is closed again because
                            // ShowMessageTipsWithErrorCode presents its own box for the error
                            // code.
                            UIManager.HideUI(UIManager.GetMessageBoxPageType());
                            GameManager.ShowMessageTipsWithErrorCode(loginRes.body.errmsg, GameManager.enTipsType.enType_Box, string.Empty);
                        }
                    }
                }

                Debug.LogError("Login Account Failed !!! Error Msg : " + loginRes.body.errmsg);
            }
        }
    }
    /// <summary>
    /// Confirm handler for the update prompt: closes the box and opens the URL saved by _CmdLogin.
    /// </summary>
    private void DoSettingEventOK(enConfirmSelected enConfirmSelect)
    {
        UIManager.HideUI(UIManager.GetMessageBoxPageType());
        Application.OpenURL(mstrUpdateUrl);
    }

    public void GotoGameScene()
    {
        GameManager.GetInstance().SetBack(true);
        GameManager.GetInstance().SetEnterGameAction(enEnterGameAction.enFunc_Default);
        // The state changes first; the room query then decides whether to go on into a fixed room.
        UpdateManager.ChangeState("CStateHome", false);
        LoginManager.GetInstance().QueryCurrentFixRoom("4");
    }

    /// <summary>
    /// Sends the query under the lock screen; _CmdQueryCurrentFixRoom hides it and, if the player
    /// is seated, enters that room.
    /// </summary>
    public void QueryCurrentFixRoom(string gameId)
    {
        UIManager.ShowUI(UIManager.UIPageType_LockScreen, false);

        ClientProto.CS_CMD_QUERY_CURRENTFIXROOM gameReq = new ClientProto.CS_CMD_QUERY_CURRENTFIXROOM();
        gameReq.cmd = (int)MessageCmd.CMD_QUERY_CURRENTFIXROOM;
        gameReq.body = new ClientProto.CS_CMD_QUERY_CURRENTFIXROOM_body();
        gameReq.body.gameid = gameId;

        string strJsonData = JsonUtility.ToJson(gameReq);
        NetManager.Send(strJsonData, false);
    }
    private void _CmdQueryCurrentFixRoom(NetMessage msg)
    {
        // Hidden before the null check, so even an empty reply releases the screen.
        UIManager.HideUI(UIManager.UIPageType_LockScreen);
        if (msg != null)
        {
            ClientProto.SC_CMD_QUERY_CURRENTFIXROOM response = JsonUtility.FromJson<ClientProto.SC_CMD_QUERY_CURRENTFIXROOM>(msg.data);

            // When the player is not in a room, nothing more happens and the client stays in the
            // state GotoGameScene set.
            if (response != null && response.body != null && response.body.isInRoom)
            {
                string gmid = response.body.gameid;
                string roomId = response.body.roomid;
                LobbyManager.GetInstance().EnterGameSceneFixRoom(gmid, roomId, -1L);
            }
        }
    }

    // The reply to the login after a reconnect: taken, the player stays where they were, and a table asks for its room
    // again as on a gap in its sequence; refused, the wait for it runs out and the login page returns.
    private void _CmdReconnectLogin(NetMessage msg)
    {
        if (!msg.Parse<ClientProto.SC_CMD_RECONNECT_LOGIN>().body.result)
        {
            return;
        }
        // On acceptance, the reconnect wait and the disconnect flag are cleared, and the network
        // and alert pages close.
        NetManager.StopConnect();
        NetManager.SetDisconnectFlag(false);
        UIManager.HideUI(UIManager.UIPageType_Network);
        UIManager.HideUI(UIManager.AlertRedNote);
        if (UpdateManager.CurState == "CStateGame")
        {
            NetManager.SendRevertGame();
        }
    }

    private void _OnClickCancelDown(enConfirmSelected enComfirmSelect)
    {
        UIManager.HideUI(UIManager.GetMessageBoxPageType());
    }

    //旧的资产推送现在不对应没有信息
    private void _CmdAssetChg(NetMessage msg)
    {
    }


    // 回复服务器部族列表
    private void _CmdServerList(NetMessage msg)
    {
        if (msg != null)
        {
            ClientProto.SC_CMD_SERVERLIST responese = JsonUtility.FromJson<ClientProto.SC_CMD_SERVERLIST>(msg.data);

            if (responese != null)
            {
                // Kept as it is for GetServerList; a reply that fails to parse leaves the old list
                // in place.
                mServerListBody = responese.body;
            }
            else
            {
                Debug.LogError("Actor is not create !!!");
            }

        }
    }
    // 回复游戏列表
    private void _CmdGameList(NetMessage msg)
    {
        // Hides the loading page even when the message is null.
        UIManager.HideUI(UIManager.UIPageType_Loading);
        if (msg != null)
        {
            ClientProto.SC_CMD_GAMELIST responese = JsonUtility.FromJson<ClientProto.SC_CMD_GAMELIST>(msg.data);

            if (responese != null)
            {
                UIManager.HideUI(UIManager.UIPageType_LockScreen);

                // The three branches below decide between going straight in and showing the
                // announcement page. The first two behave alike: resume the game if the lobby
                // holds a current game, otherwise go home through GotoGameScene.
                mGameListBody = responese.body;
                // 成功
                if (!IsCashierEnabled())
                {
                    if (LobbyManager.GetInstance().GetCurrentData() != null)
                    {
                        UpdateManager.ChangeState("CStateGame", false);
                    }
                    else
                    {
                        LoginManager.GetInstance().GotoGameScene();
                    }
                }
                else if (Application.identifier == LoginManager.NORMAL_APP_LIVE_ID && Application.platform != RuntimePlatform.WindowsPlayer)
                {
                    // The live build off Windows skips the announcement page even when the cashier
                    // is shown.
                    if (LobbyManager.GetInstance().GetCurrentData() != null)
                    {
                        UpdateManager.ChangeState("CStateGame", false);
                    }
                    else
                    {
                        LoginManager.GetInstance().GotoGameScene();
                    }
                }
                else
                {
                    // Example: the normal build with the cashier shown and IsChips false falls
                    // through to the announcement page; a Huanpi_12 build goes home directly.
                    if (IsChips || IsHuanpi12() || IsHuanpi11() || IsHuanpi5() || IsHuanpi6() || IsHuanpi15() || IsHuanpi16())
                    {
                        LoginManager.GetInstance().GotoGameScene();
                    }
                    else
                    {
                        _ShowAnnouncementDlg(null);
                    }

                }
            }
            else
            {
                Debug.LogError("Actor is not create !!!");
            }
        }
    }
    /// <summary>
    /// The only call in this class passes null.
    /// </summary>
    private void _ShowAnnouncementDlg(string data)
    {
        GameObject uiGameObj = UIManager.ShowUI(UIManager.UIPageType_Announce, false);

        if (uiGameObj != null)
        {
            UIAnnouncementPage uiPage = uiGameObj.GetComponent<UIAnnouncementPage>();

            if (uiPage != null)
            {
                uiPage.UpDateRulesAndNews(data);
            }
        }
    }

    // 回复注册请求
    private void _CmdRegister(NetMessage msg)
    {
        // The lock screen from RequestRegister is released before the reply is read.
        UIManager.HideUI(UIManager.UIPageType_LockScreen);
        if (msg != null)
        {
            ClientProto.SC_CMD_REGISTER response = msg.Parse<ClientProto.SC_CMD_REGISTER>();

            // The reply is read without a null check on the body.
            if (response.body.result)
            {
                UnityEngine.GameObject UIGameObject = UIManager.ShowUI(UIManager.GetTipsPageType(), false);
                if (UIGameObject != null)
                {
                    UITipsPage tipsUI = UIGameObject.GetComponent<UITipsPage>();
                    if (tipsUI != null)
                    {
                        tipsUI.OpenTipsPage(LocManager.GetInstance().GetText(LocKey.KEY_REGISTER_SUCCESS), 1f);
                    }
                }


                UIManager.HideUI(UIManager.UIPageType_Register);   //关闭注册界面

                // The account and password come from the matching RequestRegister call. Only the
                // account is saved; any stored password key is removed.
                PlayerPrefs.SetString(PrefsKey.ACCOUNT, m_strRegisterAccount);   //保存账号
                PlayerPrefs.DeleteKey(PrefsKey.PASSWORD);  //密码不保存在本机

                // Fills the login page with the new credentials so that the player can log in
                // straight away.
                UILoginPage.GetSearchInstance().SetAccountAndPassword( m_strRegisterAccount, m_strRegisterPassword);
                UILoginPage.GetSearchInstance().ShowLogo();
            }
            else
            {
                GameManager.ShowMessageTipsWithErrorCode(response.body.errmsg, GameManager.enTipsType.enType_Box, string.Empty);
            }
        }
    }
    #endregion

    #region output property

    /// <summary>
    /// Follows the isShowCashier flag of the last successful login; until then it is true.
    /// </summary>
    public bool IsCashierEnabled() { return mbIsShowCashier; }
    public bool IsShowCashier()
    {
        if (mbIsShowCashier == true && IsOffWeb == true)
            return true;
        return mbIsShowCashier;
    }


    public bool IsShowChat() { return m_bIsShowChat; }
    public bool IsShowChat_game5() { return m_bIsShowChat_game5; }

    public void SetBackground(AudioClip _bgAudio, AudioClip _appearAudio)
    {
        WelcomeAudio = _bgAudio;
        AppearAudio = _appearAudio;
    }
    public ClientProto.AccountBaseInfo GetAccountBaseInfo()
    {
        return mAccountBaseInfo;
    }
    // The App Store's review build: on the iPhone, with the cashier hidden by the server.
    public bool IsAppStoreAudit()
    {
        return Application.platform == RuntimePlatform.IPhonePlayer && !mbIsShowCashier;
    }
    // No setting or reply of this client names an audit payment environment.
    public static bool IsAuditPayEnv()
    {
        return false;
    }
    // The channel written into the bundle: this bundle carries none.
    public string GetBundleInnerChannel()
    {
        return string.Empty;
    }
    public void ShowTotalHistoryRechargeMoney(long money)
    {
        Debug.Log("TotalHistoryRechargeMoney:" + money);
    }
    /// <summary>
    /// True once a successful login reply has stored account info; Init resets it to false.
    /// </summary>
    public bool IsLoginSuccess()
    {
        return mAccountBaseInfo != null;
    }
    public bool IsTouris()
    {
        return mAccountBaseInfo != null && mAccountBaseInfo.isTourist;
    }
    public ClientProto.SC_CMD_GAMELIST_body GetGameList()
    {
        return mGameListBody;
    }
    public ClientProto.SC_CMD_SERVERLIST_body GetServerList()
    {
        return mServerListBody;
    }

    public void SetAllCoin(long _coin)
    {
        Debug.LogError("SetAllCoin:" + _coin);
        // Needs a successful login first: before that, mAccountBaseInfo is null and this line
        // throws.
        mAccountBaseInfo.coin = _coin;
    }

    #endregion
    #region local variable
    /// <summary>
    /// Hold the credentials between RequestRegister and its reply, so that _CmdRegister can save
    /// and prefill them.
    /// </summary>
    private string m_strRegisterAccount = null;
    private string m_strRegisterPassword = null;

    #endregion


    //////////////////////////////////////////////////////////////////////////
    // 请求注册
    public void RequestRegister(string strAccount, string strPassword, string strEmail, string strPhone)
    {
        UIManager.ShowUI(UIManager.UIPageType_LockScreen, false);

        m_strRegisterAccount = strAccount;
        m_strRegisterPassword = strPassword;

        ClientProto.CS_CMD_REGISTER reg = new ClientProto.CS_CMD_REGISTER();

        reg.cmd = (int)MessageCmd.CMD_REGISTER;
        reg.body = new ClientProto.CS_CMD_REGISTER_body();
        reg.body.account = strAccount;
        reg.body.password = strPassword;
        reg.body.email = strEmail;
        reg.body.phone = strPhone;
        reg.body.website = isDownLoadFromWebSite;
        reg.body.appid = Application.platform == RuntimePlatform.WindowsPlayer ? NORMAL_APP_ID[0] : Application.identifier;
        reg.body.version = version;
        reg.body.media = "android";
        reg.body.language = UIDropDown.GetSystemLanguage();
        string strJsonData = JsonUtility.ToJson(reg);
        NetManager.Send(strJsonData, false);
    }

    /// <summary>
    /// Sets isGetAdUrl on any non-null reply, whether or not an ad is shown. The ads page opens
    /// only when the reply asks for it and carries a non-empty URL.
    /// </summary>
    private void _CmdGetAdUrl(NetMessage msg)
    {
        UIManager.HideUI(UIManager.UIPageType_Loading);
        if (msg != null)
        {
            ClientProto.SC_GET_URL_AD response = JsonUtility.FromJson<ClientProto.SC_GET_URL_AD>(msg.data);
            isGetAdUrl = true;
            if (response.isShow && response.url != null && response.url != string.Empty)
            {
                GameObject UIPageObj = UIManager.ShowUI(UIManager.UIPageType_ADS, false);

                if (UIPageObj != null)
                {
                    UIPageObj.GetComponent<UIUrlAds>().InitUrl(response.url);
                }
            }
        }
    }

    public void RequestGetAdUrl()
    {
        // As in RequestLogin, this clears the lobby's current game. The loading page shown next is
        // hidden by _CmdGetAdUrl.
        LobbyManager.GetInstance().SetCurrentData(null);

        UIManager.ShowUI(UIManager.UIPageType_Loading, false);

        ClientProto.CS_GET_URL_AD req = new ClientProto.CS_GET_URL_AD();

        req.appId = Application.platform == RuntimePlatform.WindowsPlayer ? NORMAL_APP_ID[0] : Application.identifier;
        req.cmd = (int)MessageCmd.CMD_GET_URL_AD;

        string strJsonData = JsonUtility.ToJson(req);
        NetManager.Send(strJsonData, false);
    }

    /// <summary>
    /// Sends the system language under its own command. No reply handler for this command is
    /// registered in this class.
    /// </summary>
    public void RequestLanguageChoose()
    {
        ClientProto.CS_LANGUAGE_CHOOSE req = new ClientProto.CS_LANGUAGE_CHOOSE
        {
            cmd = (int)MessageCmd.CMD_LANGUAGE_CHOOSE,
            language = UIDropDown.GetSystemLanguage()
        };
        string strJsonData = JsonUtility.ToJson(req);
        NetManager.Send(strJsonData, false);
    }
}
