using UnityEngine;
using System;
using System.Collections.Generic;

public static partial class NetManager
{
    public delegate void ConnectResultHandler(bool success);

    public delegate void ConnectErrorHandler(string error);

    public delegate void MessageHandler(NetMessage msg);

    public static event NetManager.ConnectResultHandler ConnectResult;

    public static event NetManager.ConnectErrorHandler ConnectError;

    public const float ReconnectInterval = 3f;

    public const float HeartBeatInterval = 2.5f;

    public const float HeartBeatTimeout = 5f;

    private static System.Func<int> heartBeatFunc;

    private static nb.a connectCallback;

    private static nb.d errorCallback;

    private static nb.b bytesCallback;

    private static nb.c stringCallback;

    /// <summary>
    /// 开始重连
    /// </summary>
    public static void StartReconnect(bool firstConnect)
    {
        UnityEngine.Debug.LogError((object)("StartReconnect:" + firstConnect));
        NetManager.ignoreReceive = false;
        NetManager.Close();
        NetManager.isReconnecting = true;
        if (firstConnect)
        {
            NetManager.reconnectCount = 1;
            NetManager.nextReconnectTime = UnityEngine.Time.realtimeSinceStartup + 3f;
            NetManager.ReStart();
        }
        else
        {
            NetManager.reconnectCount = 0;
            NetManager.nextReconnectTime = UnityEngine.Time.realtimeSinceStartup + 3f;
        }
    }

    public static void SendHeartBeat()
    {
        ClientProto.CS_HEARTBEAT cS_HEARTBEAT = new ClientProto.CS_HEARTBEAT();
        cS_HEARTBEAT.cmd = 50;
        int num = -1;
        if (mm.yw() == "CStateLogin") // login page
        {
            num = -1000;
        }
        else if (UIGame4Root.lpp() != null)
        {
            num = UIGame4Root.lpp().lqg();
        }
        else if (UIGame5Root.gdn() != null)
        {
            num = UIGame5Root.gdn().gek();
        }
        else if (UIGame6Root.css() != null)
        {
            num = UIGame6Root.css().ctr();
        }
        else if (Game7.UIGame7Root.Instance != null)
        {
            num = Game7.UIGame7Root.Instance.LogicSeq;
        }
        else if (UIGame8Root.dhj() != null)
        {
            num = UIGame8Root.dhj().djf();
        }
        else if (UIGame9Root.doq() != null)
        {
            num = UIGame9Root.doq().dqk();
        }
        else if (UIGame10Root.czc() != null)
        {
            num = UIGame10Root.czc().dax();
        }
        else if (UIGame11Root.dxb() != null)
        {
            num = UIGame11Root.dxb().dyw();
        }
        else if (Game12.UIGame12Root.eug() != null)
        {
            num = Game12.UIGame12Root.eug().evo();
        }
        else if (Game13.UIGame13Root.ffy() != null)
        {
            num = Game13.UIGame13Root.ffy().fhh();
        }
        else if (UIGame14Root.ehq() != null)
        {
            num = UIGame14Root.ehq().ejp();
        }
        else if (Evrolia.UIGame17Root.idm() != null)
        {
            num = Evrolia.UIGame17Root.idm().icy();
        }
        else if (Game18.UIGame18Root.jvi() != null)
        {
            num = Game18.UIGame18Root.jvi().juw();
        }
        else if (Game19.UIGame19Root.kiy() != null)
        {
            num = Game19.UIGame19Root.kiy().kin();
        }
        else if (Game20.UIGame20Root.kuw() != null)
        {
            num = Game20.UIGame20Root.kuw().kul();
        }
        else if (Game21.UIGame21Root.jon() != null)
        {
            num = Game21.UIGame21Root.jon().jop();
        }
        else if (UIGame25Root.hrs() != null)
        {
            num = UIGame25Root.hrs().hsi();
        }
        else if (UIGame30Root.ciw() != null)
        {
            num = UIGame30Root.ciw().cla();
        }
        else if (UIGame40Root.hjm() != null)
        {
            num = UIGame40Root.hjm().hkg();
        }
        else if (RootForPointGame.oll() != null)
        {
            num = RootForPointGame.oll().omi();
        }
        else if (NetManager.heartBeatFunc != null)
        {
            num = NetManager.heartBeatFunc();
        }
        else
        {
            num = -1;
        }
        cS_HEARTBEAT.logicSeq = num;
        cS_HEARTBEAT.isInRoom = ((mm.yw() == "CStateGame") ? 1 : 0);
        UnityEngine.Debug.LogError((object)("heartBeatLogicSeq:" + cS_HEARTBEAT.logicSeq + UIGame4Root.lpp()));
        string json = JsonUtility.ToJson(cS_HEARTBEAT);
        NetManager.Send(json, false);
    }

    public static void AddCmdCallback(string cmd, int resultCode, NetManager.MessageHandler callback)
    {
        if (NetManager.cmdCodeCallbacks != null && callback != null)
        {
            if (!NetManager.cmdCodeCallbacks.ContainsKey(cmd))
            {
                NetManager.cmdCodeCallbacks[cmd] = new System.Collections.Generic.Dictionary<int, NetManager.MessageHandler>();
            }
            NetManager.cmdCodeCallbacks[cmd][resultCode] = callback;
        }
    }

    public static void RemoveHeartBeatFunc(Func<int> func)
    {
        NetManager.heartBeatFunc = (Func<int>)Delegate.Remove(NetManager.heartBeatFunc, func);
    }

    public static void Init()
    {
        if (!NetManager.inited)
        {
            NetManager.inited = true;
            if (NetManager.connectCallback == null)
            {
                NetManager.connectCallback = new nb.a(NetManager.OnConnect);
            }
            nb.bzk(NetManager.connectCallback);
            if (NetManager.errorCallback == null)
            {
                NetManager.errorCallback = new nb.d(NetManager.OnError);
            }
            nb.bzq(NetManager.errorCallback);
            if (NetManager.bytesCallback == null)
            {
                NetManager.bytesCallback = new nb.b(NetManager.OnReceiveBytes);
            }
            nb.bzm(NetManager.bytesCallback);
            if (NetManager.stringCallback == null)
            {
                NetManager.stringCallback = new nb.c(NetManager.OnReceiveString);
            }
            nb.bzo(NetManager.stringCallback);
        }
    }

    public static void AddCmdCallback(il cmd, NetManager.MessageHandler callback)
    {
        if (NetManager.cmdCallbacks != null && callback != null)
        {
            NetManager.cmdCallbacks[cmd] = callback;
        }
    }

    public static void Send(string data, bool bInBase64Format = false)
    {
        UnityEngine.Debug.Log((object)("Send length: " + (data == null ? 0 : data.Length)));
        try
        {
            if (bInBase64Format)
            {
                byte[] bytes = System.Text.Encoding.Default.GetBytes(data);
                nb.bzv(bytes);
            }
            else
            {
                nb.bzw(data);
            }
        }
        catch (System.Exception ex)
        {
            UnityEngine.Debug.LogError((object)("Send Fail|" + ex));
        }
    }

    public static void Disconnect()
    {
        NetManager.connectStatus = my.enConnectStatus_DisConnected;
        nb.bzt();
    }

    private static void OnConnect(string error)
    {
        if (NetManager.ConnectResult != null)
        {
            bool flag = error == null || error.Length == 0;

            if (flag)
            {
                UnityEngine.Debug.LogError((object)("bSuccess:" + NetManager.lastGetHeartBeatTime));
                NetManager.lastGetHeartBeatTime = Time.realtimeSinceStartup;
                NetManager.nextReconnectTime = -1f;
                NetManager.reconnectCount = 0;
                NetManager.connectStatus = my.enConnectStatus_Connected;
                if ((mm.yw() == "CStateGame") || (mm.yw() == "CStateHome"))
                {
                    if (NetManager.isReconnecting)
                    {
                        NetManager.SendReconnectLogin();
                    }
                    if (mm.yw() == "CStateHome")
                    {
                        mn.bas(mn.sm);
                    }
                }
                NetManager.isReconnecting = false;
            }
            else
            {
                NetManager.connectStatus = my.enConnectStatus_DisConnected;
            }
            NetManager.ConnectResult(flag);
        }
        else if (mm.yw() == "CStateLogin")
        {
            GameObject gameObject = mn.bax(mn.zx(), false);
            if (gameObject != null)
            {
                UITipsPage component = gameObject.GetComponent<UITipsPage>();
                if (component != null)
                {
                    component.ceo(LMMonoSingleton<LocManager>.GetInstance().btu(a.KEY_LOGINPAGE_CONNECT_ERROR), 1f);
                }
            }
        }
    }

    public static void UpdateSendTimeTogetHeartbeat(float t)
    {
        NetManager.lastSendHeartBeatTime = t;
    }

    public static void StopConnect()
    {
        NetManager.waitReconnectLogin = false;
    }

    public static void RegisterCmdCallback(string cmd, int resultCode, NetManager.MessageHandler callback)
    {
        if (NetManager.cmdCodeCallbacks != null && callback != null)
        {
            if (!NetManager.cmdCodeCallbacks.ContainsKey(cmd))
            {
                NetManager.cmdCodeCallbacks[cmd] = new System.Collections.Generic.Dictionary<int, NetManager.MessageHandler>();
            }
            NetManager.cmdCodeCallbacks[cmd][resultCode] = callback;
        }
    }

    public static void CheckHeartBeat()
    {
        nb.bzx();
        if (NetManager.waitReconnectLogin)
        {
            NetManager.lastSendHeartBeatTime = UnityEngine.Time.realtimeSinceStartup;
            if (mm.yw() != "CStateLogin")
            {
                if (UnityEngine.Time.realtimeSinceStartup > NetManager.reconnectLoginDeadline)
                {
                    UnityEngine.Debug.LogError((object)("goToLogin:" + NetManager.reconnectLoginDeadline + ":" + UnityEngine.Time.realtimeSinceStartup));
                    NetManager.waitReconnectLogin = false;
                    mn.bas(mn.sm);
                    mm.yn("CStateLogin", false);
                    return;
                }
                return;
            }
            else
            {
                NetManager.waitReconnectLogin = false;
            }
        }
        if (NetManager.isReconnecting)
        {
            if (NetManager.GetConnectStatus() != my.enConnectStatus_Connected && UnityEngine.Time.realtimeSinceStartup > NetManager.nextReconnectTime)
            {
                NetManager.nextReconnectTime = UnityEngine.Time.realtimeSinceStartup + 3f;
                if (NetManager.reconnectCount > 2)
                {
                    if (mm.yw() != "CStateLogin")
                    {
                        mn.bas(mn.sm);
                        LMMonoSingleton<LoginManager>.GetInstance().mBackLoginReason = LMMonoSingleton<LocManager>.GetInstance().btu(a.KEY_RECONNECT_FAIL_TO_LOGIN_PAGE);
                        mm.yn("CStateLogin", false);
                        return;
                    }
                }
                else
                {
                    NetManager.reconnectCount++;
                    NetManager.ReStart();
                    return;
                }
            }
        }
        else
        {
            if (NetManager.lastGetHeartBeatTime > 0f && UnityEngine.Time.realtimeSinceStartup > NetManager.lastGetHeartBeatTime + 5f && mm.yw() != "CStateLogin")
            {
                if (mn.bau() != mn.sm)
                {
                    mn.bax(mn.sm, false);
                }
                UnityEngine.Debug.Log((object)("lastGetHeartBeatTime" + NetManager.lastGetHeartBeatTime + ":" + UnityEngine.Time.realtimeSinceStartup));
                NetManager.StartReconnect(true);
                return;
            }
            if (NetManager.GetConnectStatus() == my.enConnectStatus_Connected && UnityEngine.Time.realtimeSinceStartup > NetManager.lastSendHeartBeatTime + 2.5f)
            {
                NetManager.lastSendHeartBeatTime = UnityEngine.Time.realtimeSinceStartup;
                NetManager.SendHeartBeat();
            }
        }
    }

    public static void AddHeartBeatFunc(Func<int> func)
    {
        NetManager.heartBeatFunc = (Func<int>)Delegate.Combine(NetManager.heartBeatFunc, func);
    }

    public static void TestHide()
    {
        NetManager.ignoreReceive = !NetManager.ignoreReceive;
    }

    public static void Start()
    {
        if (!string.IsNullOrEmpty(NetManager.serverHost))
        {
            NetManager.Close();
            string text = "ws://" + NetManager.serverHost + ":" + NetManager.serverPort;
            nb.bzs(text, false);
            NetManager.connectStatus = my.enConnectStatus_Connecting;
            return;
        }
    }

    public static void ReStart()
    {
        if (!string.IsNullOrEmpty(NetManager.serverHost))
        {
            NetManager.Close();
            string text = "ws://" + NetManager.serverHost + ":" + NetManager.serverPort;
            nb.bzs(text, false);
            NetManager.connectStatus = my.enConnectStatus_Connecting;
            return;
        }
    }

    public static void SendReconnectLogin()
    {
        UnityEngine.Debug.LogError((object)("SendReconnectLogin" + UnityEngine.Time.realtimeSinceStartup));

        ClientProto.CS_CMD_RECONNECT_LOGIN cs_CMD_RECONNECT_LOGIN = new ClientProto.CS_CMD_RECONNECT_LOGIN();
        cs_CMD_RECONNECT_LOGIN.cmd = 52;
        cs_CMD_RECONNECT_LOGIN.body = new ClientProto.CS_CMD_RECONNECT_LOGIN_body();
        cs_CMD_RECONNECT_LOGIN.body.gameid = "4";
        cs_CMD_RECONNECT_LOGIN.body.playerId = LMMonoSingleton<LoginManager>.GetInstance().bxj().id;
        cs_CMD_RECONNECT_LOGIN.body.token = LMMonoSingleton<LoginManager>.GetInstance().bxj().token;

        string text = JsonUtility.ToJson(cs_CMD_RECONNECT_LOGIN);

        NetManager.waitReconnectLogin = true;
        NetManager.lastSendHeartBeatTime = UnityEngine.Time.realtimeSinceStartup;
        NetManager.reconnectLoginDeadline = UnityEngine.Time.realtimeSinceStartup + 3f;

        NetManager.Send(text, false);
    }

    private static void OnReceiveBytes(byte[] data)
    {
    }

    public static void ResetHeartBeatTimer()
    {
        NetManager.lastGetHeartBeatTime = UnityEngine.Time.realtimeSinceStartup;
    }

    public static void RemoveCmdCallback(il cmd, NetManager.MessageHandler callback)
    {
        if (NetManager.cmdCallbacks != null && callback != null)
        {
            NetManager.cmdCallbacks[cmd] = null;
        }
    }

    public static void UnregisterCmdCallback(il cmd, NetManager.MessageHandler callback)
    {
        if (NetManager.cmdCallbacks != null && callback != null)
        {
            NetManager.cmdCallbacks[cmd] = null;
        }
    }

    public static void SendData(string data, bool inBase64Format = false)
    {
        UnityEngine.Debug.Log((object)("Send length: " + (data == null ? 0 : data.Length)));
        try
        {
            if (inBase64Format)
            {
                byte[] bytes = System.Text.Encoding.Default.GetBytes(data);
                nb.bzv(bytes);
            }
            else
            {
                nb.bzw(data);
            }
        }
        catch (System.Exception ex)
        {
            UnityEngine.Debug.LogError((object)("Send Fail|" + ex));
        }
    }

    public static void SendHeartBeatNow()
    {
        ClientProto.CS_HEARTBEAT cS_HEARTBEAT = new ClientProto.CS_HEARTBEAT();
        cS_HEARTBEAT.cmd = 50;
        int num = -1;
        if (mm.yw() == "CStateLogin") // login page
        {
            num = -1000;
        }
        else if (UIGame4Root.lpp() != null)
        {
            num = UIGame4Root.lpp().lqg();
        }
        else if (UIGame5Root.gdn() != null)
        {
            num = UIGame5Root.gdn().gek();
        }
        else if (UIGame6Root.css() != null)
        {
            num = UIGame6Root.css().ctr();
        }
        else if (Game7.UIGame7Root.Instance != null)
        {
            num = Game7.UIGame7Root.Instance.LogicSeq;
        }
        else if (UIGame8Root.dhj() != null)
        {
            num = UIGame8Root.dhj().djf();
        }
        else if (UIGame9Root.doq() != null)
        {
            num = UIGame9Root.doq().dqk();
        }
        else if (UIGame10Root.czc() != null)
        {
            num = UIGame10Root.czc().dax();
        }
        else if (UIGame11Root.dxb() != null)
        {
            num = UIGame11Root.dxb().dyw();
        }
        else if (Game12.UIGame12Root.eug() != null)
        {
            num = Game12.UIGame12Root.eug().evo();
        }
        else if (Game13.UIGame13Root.ffy() != null)
        {
            num = Game13.UIGame13Root.ffy().fhh();
        }
        else if (UIGame14Root.ehq() != null)
        {
            num = UIGame14Root.ehq().ejp();
        }
        else if (Evrolia.UIGame17Root.idm() != null)
        {
            num = Evrolia.UIGame17Root.idm().icy();
        }
        else if (Game18.UIGame18Root.jvi() != null)
        {
            num = Game18.UIGame18Root.jvi().juw();
        }
        else if (Game19.UIGame19Root.kiy() != null)
        {
            num = Game19.UIGame19Root.kiy().kin();
        }
        else if (Game20.UIGame20Root.kuw() != null)
        {
            num = Game20.UIGame20Root.kuw().kul();
        }
        else if (Game21.UIGame21Root.jon() != null)
        {
            num = Game21.UIGame21Root.jon().jop();
        }
        else if (UIGame25Root.hrs() != null)
        {
            num = UIGame25Root.hrs().hsi();
        }
        else if (UIGame30Root.ciw() != null)
        {
            num = UIGame30Root.ciw().cla();
        }
        else if (UIGame40Root.hjm() != null)
        {
            num = UIGame40Root.hjm().hkg();
        }
        else if (RootForPointGame.oll() != null)
        {
            num = RootForPointGame.oll().omi();
        }
        else if (NetManager.heartBeatFunc != null)
        {
            num = NetManager.heartBeatFunc();
        }
        else
        {
            num = -1;
        }
        cS_HEARTBEAT.logicSeq = num;
        cS_HEARTBEAT.isInRoom = ((mm.yw() == "CStateGame") ? 1 : 0);
        UnityEngine.Debug.LogError((object)("heartBeatLogicSeq:" + cS_HEARTBEAT.logicSeq + UIGame4Root.lpp()));
        string json = UnityEngine.JsonUtility.ToJson(cS_HEARTBEAT);
        NetManager.Send(json, false);
    }

    public static void SendRevertGame()
    {
        string json = JsonUtility.ToJson(new ClientProto.CS_CMD_REVERT_GAME{
            cmd = 51
        });
        NetManager.Send(json, false);
    }

    public static void StartConnect(string url, int port)
    {
        if (string.IsNullOrEmpty(NetManager.serverHost))
        {
            if (string.IsNullOrEmpty(url))
            {
                NetManager.RestartBoot();
                return;
            }
            NetManager.serverHost = url;
            NetManager.serverPort = port;
        }
        NetManager.connectStatus = my.enConnectStatus_DisConnected;
        NetManager.isReconnecting = false;
        string text = "ws://" + NetManager.serverHost + ":" + NetManager.serverPort;
        UnityEngine.Debug.LogError((object)("strUrl:" + text));

        nb.bzs(text, false);
        NetManager.connectStatus = my.enConnectStatus_Connecting;
    }

    public static void UnregisterHeartBeatFunc(Func<int> func)
    {
        NetManager.heartBeatFunc = (Func<int>)Delegate.Remove(NetManager.heartBeatFunc, func);
    }

    public static void RefreshHeartBeatTime()
    {
        NetManager.lastGetHeartBeatTime = UnityEngine.Time.realtimeSinceStartup;
    }

    public static my GetConnectStatus()
    {
        return NetManager.connectStatus;
    }

    public static void BackToBoot()
    {
        Boot.sb().sh();
    }

    public static void RequestReconnectLogin()
    {
        UnityEngine.Debug.LogError((object)("SendReconnectLogin" + UnityEngine.Time.realtimeSinceStartup));

        ClientProto.CS_CMD_RECONNECT_LOGIN cs_CMD_RECONNECT_LOGIN = new ClientProto.CS_CMD_RECONNECT_LOGIN();
        cs_CMD_RECONNECT_LOGIN.cmd = 52;
        cs_CMD_RECONNECT_LOGIN.body = new ClientProto.CS_CMD_RECONNECT_LOGIN_body();
        cs_CMD_RECONNECT_LOGIN.body.gameid = "4";
        cs_CMD_RECONNECT_LOGIN.body.playerId = LMMonoSingleton<LoginManager>.GetInstance().bxj().id;
        cs_CMD_RECONNECT_LOGIN.body.token = LMMonoSingleton<LoginManager>.GetInstance().bxj().token;

        string text = JsonUtility.ToJson(cs_CMD_RECONNECT_LOGIN);

        NetManager.waitReconnectLogin = true;
        NetManager.lastSendHeartBeatTime = UnityEngine.Time.realtimeSinceStartup;
        NetManager.reconnectLoginDeadline = UnityEngine.Time.realtimeSinceStartup + 3f;

        NetManager.Send(text, false);
    }

    public static void StopConnecting()
    {
        NetManager.waitReconnectLogin = false;
    }

    public static void UpdateHeartBeat()
    {
        nb.bzx();
        if (NetManager.waitReconnectLogin)
        {
            NetManager.lastSendHeartBeatTime = UnityEngine.Time.realtimeSinceStartup;
            if (mm.yw() != "CStateLogin")
            {
                if (UnityEngine.Time.realtimeSinceStartup > NetManager.reconnectLoginDeadline)
                {
                    UnityEngine.Debug.LogError((object)("goToLogin:" + NetManager.reconnectLoginDeadline + ":" + UnityEngine.Time.realtimeSinceStartup));
                    NetManager.waitReconnectLogin = false;
                    mn.bas(mn.sm);
                    mm.yn("CStateLogin", false);
                    return;
                }
                return;
            }
            else
            {
                NetManager.waitReconnectLogin = false;
            }
        }
        if (NetManager.isReconnecting)
        {
            if (NetManager.GetConnectStatus() != my.enConnectStatus_Connected && UnityEngine.Time.realtimeSinceStartup > NetManager.nextReconnectTime)
            {
                NetManager.nextReconnectTime = UnityEngine.Time.realtimeSinceStartup + 3f;
                if (NetManager.reconnectCount > 2)
                {
                    if (mm.yw() != "CStateLogin")
                    {
                        mn.bas(mn.sm);
                        LMMonoSingleton<LoginManager>.GetInstance().mBackLoginReason = LMMonoSingleton<LocManager>.GetInstance().btu(a.KEY_RECONNECT_FAIL_TO_LOGIN_PAGE);
                        mm.yn("CStateLogin", false);
                        return;
                    }
                }
                else
                {
                    NetManager.reconnectCount++;
                    NetManager.ReStart();
                    return;
                }
            }
        }
        else
        {
            if (NetManager.lastGetHeartBeatTime > 0f && UnityEngine.Time.realtimeSinceStartup > NetManager.lastGetHeartBeatTime + 5f && mm.yw() != "CStateLogin")
            {
                if (mn.bau() != mn.sm)
                {
                    mn.bax(mn.sm, false);
                }
                UnityEngine.Debug.Log((object)("lastGetHeartBeatTime" + NetManager.lastGetHeartBeatTime + ":" + UnityEngine.Time.realtimeSinceStartup));
                NetManager.StartReconnect(true);
                return;
            }
            if (NetManager.GetConnectStatus() == my.enConnectStatus_Connected && UnityEngine.Time.realtimeSinceStartup > NetManager.lastSendHeartBeatTime + 2.5f)
            {
                NetManager.lastSendHeartBeatTime = UnityEngine.Time.realtimeSinceStartup;
                NetManager.SendHeartBeat();
            }
        }
    }

    public static string BaseDecode(System.Text.Encoding encoding, string strText)
    {
        string result = string.Empty;
        try
        {
            byte[] bytes = Convert.FromBase64String(strText);
            result = encoding.GetString(bytes);
        }
        catch
        {
        }
        return result;
    }

    private static void HandleConnect(string error)
    {
        if (NetManager.ConnectResult != null)
        {
            bool flag = error == null || error.Length == 0;

            if (flag)
            {
                UnityEngine.Debug.LogError((object)("bSuccess:" + NetManager.lastGetHeartBeatTime));
                NetManager.lastGetHeartBeatTime = Time.realtimeSinceStartup;
                NetManager.nextReconnectTime = -1f;
                NetManager.reconnectCount = 0;
                NetManager.connectStatus = my.enConnectStatus_Connected;
                if ((mm.yw() == "CStateGame") || (mm.yw() == "CStateHome"))
                {
                    if (NetManager.isReconnecting)
                    {
                        NetManager.SendReconnectLogin();
                    }
                    if (mm.yw() == "CStateHome")
                    {
                        mn.bas(mn.sm);
                    }
                }
                NetManager.isReconnecting = false;
            }
            else
            {
                NetManager.connectStatus = my.enConnectStatus_DisConnected;
            }
            NetManager.ConnectResult(flag);
        }
        else if (mm.yw() == "CStateLogin")
        {
            GameObject gameObject = mn.bax(mn.zx(), false);
            if (gameObject != null)
            {
                UITipsPage component = gameObject.GetComponent<UITipsPage>();
                if (component != null)
                {
                    component.ceo(LMMonoSingleton<LocManager>.GetInstance().btu(a.KEY_LOGINPAGE_CONNECT_ERROR), 1f);
                }
            }
        }
    }

    private static void OnReceiveString(string msg)
    {
        if (NetManager.ignoreReceive)
        {
            return;
        }
        NetManager.lastGetHeartBeatTime = UnityEngine.Time.realtimeSinceStartup;
        if (msg != null && msg.Length > 0)
        {
            bzd(msg);
        }
        else
        {
            UnityEngine.Debug.LogError((object)"OnWebSocketRcvStringMsg rev null msg !!!!");
        }
    }

    public static void ToggleHide()
    {
        NetManager.ignoreReceive = !NetManager.ignoreReceive;
    }

    public static void Reconnect(bool firstConnect)
    {
        UnityEngine.Debug.LogError((object)("StartReconnect:" + firstConnect));
        NetManager.ignoreReceive = false;
        NetManager.Close();
        NetManager.isReconnecting = true;
        if (firstConnect)
        {
            NetManager.reconnectCount = 1;
            NetManager.nextReconnectTime = UnityEngine.Time.realtimeSinceStartup + 3f;
            NetManager.ReStart();
        }
        else
        {
            NetManager.reconnectCount = 0;
            NetManager.nextReconnectTime = UnityEngine.Time.realtimeSinceStartup + 3f;
        }
    }

    public static my GetConnectState()
    {
        return NetManager.connectStatus;
    }

    private static bool inited = false;
    private static System.Collections.Generic.Queue<string> msgQueue = new System.Collections.Generic.Queue<string>();
    private static my connectStatus = my.enConnectStatus_DisConnected;
    private static System.Collections.Generic.Dictionary<il, NetManager.MessageHandler> cmdCallbacks = new System.Collections.Generic.Dictionary<il, NetManager.MessageHandler>();
    private static System.Collections.Generic.Dictionary<string, System.Collections.Generic.Dictionary<int, NetManager.MessageHandler>> cmdCodeCallbacks = new System.Collections.Generic.Dictionary<string, System.Collections.Generic.Dictionary<int, NetManager.MessageHandler>>();
    public static bool isReconnecting = false;
    public static string serverHost = string.Empty;
    public static int serverPort = 0;
    private static float lastGetHeartBeatTime = -1f;
    private static float lastSendHeartBeatTime = -1f;
    private static int reconnectCount = 0;
    private static float nextReconnectTime = -1f;
    private static bool ignoreReceive = false;
    private static bool waitReconnectLogin = false;
    private static float reconnectLoginDeadline = 0f;

    public static void SetHeartBeatSendTime(float t)
    {
        NetManager.lastSendHeartBeatTime = t;
    }

    public static void Connect(string url, int port)
    {
        if (NetManager.serverHost == null || NetManager.serverHost == string.Empty)
        {
            if (url == null || url == string.Empty)
            {
                NetManager.RestartBoot();
                return;
            }
            NetManager.serverHost = url;
            NetManager.serverPort = port;
        }
        NetManager.connectStatus = my.enConnectStatus_DisConnected;
        NetManager.isReconnecting = false;
        string text = "ws://" + NetManager.serverHost + ":" + NetManager.serverPort;
        UnityEngine.Debug.LogError((object)("strUrl:" + text));

        nb.bzs(text, false);
        NetManager.connectStatus = my.enConnectStatus_Connecting;
    }

    public static void RegisterHeartBeatFunc(Func<int> func)
    {
        NetManager.heartBeatFunc = (Func<int>)Delegate.Combine(NetManager.heartBeatFunc, func);
    }

    private static void HandleReceiveString(string msg)
    {
        if (NetManager.ignoreReceive)
        {
            return;
        }
        NetManager.lastGetHeartBeatTime = UnityEngine.Time.realtimeSinceStartup;
        if (string.IsNullOrEmpty(msg))
        {
            UnityEngine.Debug.LogError((object)"OnWebSocketRcvStringMsg rev null msg !!!!");
        }
        else
        {
            bzd(msg);
        }
    }

    public static void RemoveCmdCallback(string cmd, int resultCode, NetManager.MessageHandler callback)
    {
        if (NetManager.cmdCodeCallbacks != null && callback != null && NetManager.cmdCodeCallbacks.ContainsKey(cmd))
        {
            NetManager.cmdCodeCallbacks[cmd][resultCode] = null;
        }
    }

    public static void UnregisterCmdCallback(string cmd, int resultCode, NetManager.MessageHandler callback)
    {
        if (NetManager.cmdCodeCallbacks != null && callback != null && NetManager.cmdCodeCallbacks.ContainsKey(cmd))
        {
            NetManager.cmdCodeCallbacks[cmd][resultCode] = null;
        }
    }

    private static void HandleReceiveBytes(byte[] data)
    {
    }

    public static void Close()
    {
        NetManager.connectStatus = my.enConnectStatus_DisConnected;
        nb.bzt();
    }

    public static void RestartBoot()
    {
        Boot.sb().sh();
    }

    private static void HandleError(string error)
    {
        if (mm.yw() == "CStateLogin")
        {
            GameObject gameObject = mn.bax(mn.zx(), false);
            if (gameObject != null)
            {
                UITipsPage component = gameObject.GetComponent<UITipsPage>();
                if (component != null)
                {
                    component.ceo(LMMonoSingleton<LocManager>.GetInstance().btu(a.KEY_LOGINPAGE_CONNECT_ERROR), 1f);
                }
            }
        }
        if (NetManager.ConnectError != null)
        {
            NetManager.connectStatus = my.enConnectStatus_DisConnected;
            NetManager.ConnectError(error);
        }
    }

    public static void Setup()
    {
        if (!NetManager.inited)
        {
            NetManager.inited = true;
            if (NetManager.connectCallback == null)
            {
                NetManager.connectCallback = new nb.a(NetManager.OnConnect);
            }
            nb.bzk(NetManager.connectCallback);
            if (NetManager.errorCallback == null)
            {
                NetManager.errorCallback = new nb.d(NetManager.OnError);
            }
            nb.bzq(NetManager.errorCallback);
            if (NetManager.bytesCallback == null)
            {
                NetManager.bytesCallback = new nb.b(NetManager.OnReceiveBytes);
            }
            nb.bzm(NetManager.bytesCallback);
            if (NetManager.stringCallback == null)
            {
                NetManager.stringCallback = new nb.c(NetManager.OnReceiveString);
            }
            nb.bzo(NetManager.stringCallback);
        }
    }

    private static void OnError(string error)
    {
        if (mm.yw() == "CStateLogin")
        {
            GameObject gameObject = mn.bax(mn.zx(), false);
            if (gameObject != null)
            {
                UITipsPage component = gameObject.GetComponent<UITipsPage>();
                if (component != null)
                {
                    component.ceo(LMMonoSingleton<LocManager>.GetInstance().btu(a.KEY_LOGINPAGE_CONNECT_ERROR), 1f);
                }
            }
        }
        if (NetManager.ConnectError != null)
        {
            NetManager.connectStatus = my.enConnectStatus_DisConnected;
            NetManager.ConnectError(error);
        }
    }

    public static void RegisterCmdCallback(il cmd, NetManager.MessageHandler callback)
    {
        if (NetManager.cmdCallbacks != null && callback != null)
        {
            NetManager.cmdCallbacks[cmd] = callback;
        }
    }

    public static void RequestRevertGame()
    {
        string json = JsonUtility.ToJson(new ClientProto.CS_CMD_REVERT_GAME
        {
            cmd = 51
        });
        NetManager.Send(json, false);
    }

    public static string DecodeBase64(System.Text.Encoding encoding, string strText)
    {
        string result = string.Empty;
        try
        {
            byte[] bytes = Convert.FromBase64String(strText);
            result = encoding.GetString(bytes);
        }
        catch
        {
        }
        return result;
    }
}
