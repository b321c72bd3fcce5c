using UnityEngine;
using System;
using System.Collections.Generic;

public static partial class NetManager
{
    /// <summary>
    /// Signature of ConnectResult. It receives true when OnConnect got a null or empty error string
    /// and false otherwise.
    /// </summary>
    public delegate void ConnectResultHandler(bool success);

    /// <summary>
    /// Signature of ConnectError. It gets the error text passed to OnError.
    /// </summary>
    public delegate void ConnectErrorHandler(string error);

    /// <summary>
    /// Handler shape stored in cmdCallbacks and cmdCodeCallbacks. Only registration is shown here;
    /// incoming text goes through DispatchMessage.
    /// </summary>
    public delegate void MessageHandler(NetMessage msg);

    /// <summary>
    /// Raised at the end of OnConnect. Having a subscriber also changes OnConnect's path: with one,
    /// a failed connect marks the status disconnected; without one, a failure only shows the
    /// connect-error tip in the login state.
    /// </summary>
    public static event NetManager.ConnectResultHandler ConnectResult;

    /// <summary>
    /// Raised by OnError only when something subscribes, which is also the only case where OnError
    /// sets the status to disconnected.
    /// </summary>
    public static event NetManager.ConnectErrorHandler ConnectError;

    /// <summary>
    /// Seconds between reconnect attempts. It is measured on Time.realtimeSinceStartup, so it keeps
    /// counting while timeScale is zero.
    /// </summary>
    public const float ReconnectInterval = 3f;

    /// <summary>
    /// Seconds between heartbeats while connected. The tick sends once realtime passes
    /// lastSendHeartBeatTime plus this value.
    /// </summary>
    public const float HeartBeatInterval = 2.5f;

    /// <summary>
    /// Seconds of silence after the last received text before the tick starts a reconnect. At 5 s
    /// it allows two missed 2.5 s heartbeats.
    /// </summary>
    public const float HeartBeatTimeout = 5f;

    /// <summary>
    /// Fallback source for the heartbeat logicSeq when no game root is active. It is a multicast
    /// delegate built with Combine and Remove, so invoking it runs every registered function but
    /// yields only the last one's return value, and it becomes null once all are removed.
    /// </summary>
    private static System.Func<int> heartBeatFunc;

    /// <summary>
    /// Each socket delegate is created once and cached, so the same instance is handed to
    /// SocketMessenger on registration.
    /// </summary>
    private static SocketMessenger.ConnectHandler connectCallback;

    private static SocketMessenger.ErrorHandler errorCallback;

    private static SocketMessenger.BinaryHandler bytesCallback;

    private static SocketMessenger.TextHandler stringCallback;

    /// <summary>
    /// 开始重连
    /// </summary>
    public static void StartReconnect(bool firstConnect)
    {
        UnityEngine.Debug.LogError("StartReconnect:" + firstConnect);
        // Clears the receive mute set by TestHide or ToggleHide, so text on the new socket
        // refreshes the heartbeat clock again.
        NetManager.ignoreReceive = false;
        // Drops the current socket and marks the status disconnected, so the retry branch of the
        // tick sees a non-connected state.
        NetManager.Close();
        // Switches the tick to its retry branch. Only a successful OnConnect, StartConnect or
        // Connect sets it back to false.
        NetManager.isReconnecting = true;
        // With firstConnect true, one attempt runs now and counts as attempt 1; with false, the
        // first attempt waits ReconnectInterval. Trace for true at time t: it connects at t, the
        // tick retries at t+3 (count 2) and t+6 (count 3), and at t+9, with count 3 > 2, it leaves
        // for the login state. With false, attempts run at t+3, t+6 and t+9, and it gives up at
        // t+12.
        if (firstConnect)
        {
            NetManager.reconnectCount = 1;
            NetManager.nextReconnectTime = UnityEngine.Time.realtimeSinceStartup + NetManager.ReconnectInterval;
            NetManager.ReStart();
        }
        else
        {
            // Starts at zero so the tick's first retry raises it to 1 before connecting.
            NetManager.reconnectCount = 0;
            NetManager.nextReconnectTime = UnityEngine.Time.realtimeSinceStartup + NetManager.ReconnectInterval;
        }
    }

    public static void SendHeartBeat()
    {
        // Builds the heartbeat payload from the command, the current game's logic sequence and an
        // in-room flag. It is serialized with JsonUtility and sent as a text frame.
        ClientProto.CS_HEARTBEAT cS_HEARTBEAT = new ClientProto.CS_HEARTBEAT();
        cS_HEARTBEAT.cmd = (int)MessageCmd.CMD_HEARTBEAT;
        // The chain below picks one source: the first game root in this fixed order whose instance
        // exists supplies the value, so if two roots were alive at once the earlier one wins.
        int num = -1;
        if (UpdateManager.CurState == "CStateLogin") // login page
        {
            // The login state always reports -1000 and is checked before any game root.
            num = -1000;
        }
        else if (UIGame4Root.GetInstance() != null)
        {
            num = UIGame4Root.GetInstance().GetLogicSeq();
        }
        else if (UIGame5Root.GetInstance() != null)
        {
            num = UIGame5Root.GetInstance().GetLogicSeq();
        }
        else if (UIGame6Root.GetInstance() != null)
        {
            num = UIGame6Root.GetInstance().GetLogicSeq();
        }
        else if (Game7.UIGame7Root.Instance != null)
        {
            num = Game7.UIGame7Root.Instance.LogicSeq;
        }
        else if (UIGame8Root.GetInstance() != null)
        {
            num = UIGame8Root.GetInstance().GetLogicSeq();
        }
        else if (UIGame9Root.GetInstance() != null)
        {
            num = UIGame9Root.GetInstance().GetLogicSeq();
        }
        else if (UIGame10Root.GetInstance() != null)
        {
            num = UIGame10Root.GetInstance().GetLogicSeq();
        }
        else if (UIGame11Root.GetInstance() != null)
        {
            num = UIGame11Root.GetInstance().GetLogicSeq();
        }
        else if (Game12.UIGame12Root.GetInstance() != null)
        {
            num = Game12.UIGame12Root.GetInstance().GetLogicSeq();
        }
        else if (Game13.UIGame13Root.GetInstance() != null)
        {
            num = Game13.UIGame13Root.GetInstance().GetLogicSeq();
        }
        else if (UIGame14Root.GetInstance() != null)
        {
            num = UIGame14Root.GetInstance().GetLogicSeq();
        }
        else if (Evrolia.UIGame17Root.GetInstance() != null)
        {
            num = Evrolia.UIGame17Root.GetInstance().GetLogicSeq();
        }
        else if (Game18.UIGame18Root.GetInstance() != null)
        {
            num = Game18.UIGame18Root.GetInstance().GetLogicSeq();
        }
        else if (Game19.UIGame19Root.GetInstance() != null)
        {
            num = Game19.UIGame19Root.GetInstance().GetLogicSeq();
        }
        else if (Game20.UIGame20Root.GetInstance() != null)
        {
            num = Game20.UIGame20Root.GetInstance().GetLogicSeq();
        }
        else if (Game21.UIGame21Root.Instance != null)
        {
            num = Game21.UIGame21Root.Instance.LogicSeq;
        }
        else if (UIGame25Root.GetInstance() != null)
        {
            num = UIGame25Root.GetInstance().GetLogicSeq();
        }
        else if (UIGame30Root.GetInstance() != null)
        {
            num = UIGame30Root.GetInstance().GetLogicSeq();
        }
        else if (UIGame40Root.GetInstance() != null)
        {
            num = UIGame40Root.GetInstance().GetLogicSeq();
        }
        else if (RootForPointGame.GetInstance() != null)
        {
            num = RootForPointGame.GetInstance().GetLogicSeq();
        }
        else if (NetManager.heartBeatFunc != null)
        {
            num = NetManager.heartBeatFunc();
        }
        else
        {
            // -1 is sent when nothing provides a sequence.
            num = -1;
        }
        cS_HEARTBEAT.logicSeq = num;
        // The flag is 1 only in CStateGame; home and every other state report 0.
        cS_HEARTBEAT.isInRoom = ((UpdateManager.CurState == "CStateGame") ? 1 : 0);
        UnityEngine.Debug.LogError("heartBeatLogicSeq:" + cS_HEARTBEAT.logicSeq + UIGame4Root.GetInstance());
        string json = JsonUtility.ToJson(cS_HEARTBEAT);
        // Passing false keeps Send on its text-frame path.
        NetManager.Send(json, false);
    }

    /// <summary>
    /// Registers one handler per command-name and result-code pair in a two-level dictionary,
    /// creating the inner dictionary on first use. A second call with the same pair replaces the
    /// earlier handler, and a null callback is ignored. Same work as RegisterCmdCallback with these
    /// parameters.
    /// </summary>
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

    /// <summary>
    /// Removes the last registered occurrence of func from heartBeatFunc. Removing an absent
    /// function leaves it unchanged, and removing the only one leaves null, which sends
    /// SendHeartBeat to its -1 fallback.
    /// </summary>
    public static void RemoveHeartBeatFunc(Func<int> func)
    {
        NetManager.heartBeatFunc = (Func<int>)Delegate.Remove(NetManager.heartBeatFunc, func);
    }

    /// <summary>
    /// Hooks the four SocketMessenger callbacks once. The inited flag is shared with Setup, so
    /// calling either or both registers them a single time. Until this runs, SocketMessenger has no
    /// NetManager handlers to report connects, errors or text to.
    /// </summary>
    public static void Init()
    {
        if (!NetManager.inited)
        {
            NetManager.inited = true;
            if (NetManager.connectCallback == null)
            {
                NetManager.connectCallback = new SocketMessenger.ConnectHandler(NetManager.OnConnect);
            }
            SocketMessenger.AddConnectHandler(NetManager.connectCallback);
            if (NetManager.errorCallback == null)
            {
                NetManager.errorCallback = new SocketMessenger.ErrorHandler(NetManager.OnError);
            }
            SocketMessenger.AddErrorHandler(NetManager.errorCallback);
            if (NetManager.bytesCallback == null)
            {
                NetManager.bytesCallback = new SocketMessenger.BinaryHandler(NetManager.OnReceiveBytes);
            }
            SocketMessenger.AddBinaryHandler(NetManager.bytesCallback);
            if (NetManager.stringCallback == null)
            {
                NetManager.stringCallback = new SocketMessenger.TextHandler(NetManager.OnReceiveString);
            }
            SocketMessenger.AddTextHandler(NetManager.stringCallback);
        }
    }

    /// <summary>
    /// Keyed by MessageCmd only, so each command keeps one handler and a later call overwrites it.
    /// Null callbacks are ignored. Same as RegisterCmdCallback with these parameters.
    /// </summary>
    public static void AddCmdCallback(MessageCmd cmd, NetManager.MessageHandler callback)
    {
        if (NetManager.cmdCallbacks != null && callback != null)
        {
            NetManager.cmdCallbacks[cmd] = callback;
        }
    }

    /// <summary>
    /// Sends a text frame by default. With bInBase64Format true, the string is turned into bytes
    /// with Encoding.Default and sent as a binary frame instead. Any exception from encoding or
    /// sending, such as a null string on the byte path, is logged and swallowed, so callers get no
    /// failure signal.
    /// </summary>
    public static void Send(string data, bool bInBase64Format = false)
    {
        UnityEngine.Debug.Log("Send length: " + (data == null ? 0 : data.Length));
        try
        {
            if (bInBase64Format)
            {
                byte[] bytes = System.Text.Encoding.Default.GetBytes(data);
                SocketMessenger.SendBinary(bytes);
            }
            else
            {
                SocketMessenger.SendText(data);
            }
        }
        catch (System.Exception ex)
        {
            UnityEngine.Debug.LogError("Send Fail|" + ex);
        }
    }

    /// <summary>
    /// Marks the status disconnected before closing, so the tick stops sending heartbeats. It does
    /// not touch isReconnecting or the receive clock, so outside the login state the timeout check
    /// can still fire HeartBeatTimeout after the last received text and start a reconnect. Same
    /// steps as Close.
    /// </summary>
    public static void Disconnect()
    {
        NetManager.connectStatus = ConnectStatus.enConnectStatus_DisConnected;
        SocketMessenger.Close();
    }

    private static void OnConnect(string error)
    {
        // SocketMessenger reports success as a null or empty error string.
        bool flag = error == null || error.Length == 0;
        // A failure is handled in this branch only when ConnectResult has a subscriber. Otherwise
        // it falls to the login-page tip below, and the status stays Connecting.
        if (flag || NetManager.ConnectResult != null)
        {
            if (flag)
            {
                UnityEngine.Debug.LogError("bSuccess:" + NetManager.lastGetHeartBeatTime);
                // Restarting the receive clock gives the new socket a full HeartBeatTimeout before
                // the timeout check can fire. It also arms that check when lastGetHeartBeatTime
                // was still -1.
                NetManager.lastGetHeartBeatTime = Time.realtimeSinceStartup;
                // Resets the retry bookkeeping so a later reconnect cycle starts from a clean
                // count.
                NetManager.nextReconnectTime = -1f;
                NetManager.reconnectCount = 0;
                NetManager.connectStatus = ConnectStatus.enConnectStatus_Connected;
                if ((UpdateManager.CurState == "CStateGame") || (UpdateManager.CurState == "CStateHome"))
                {
                    // The reconnect login goes out only after a reconnect and only in the home or
                    // game state. It sets waitReconnectLogin, which takes over the tick from its
                    // next run.
                    if (NetManager.isReconnecting)
                    {
                        NetManager.SendReconnectLogin();
                    }
                    if (UpdateManager.CurState == "CStateHome")
                    {
                        // The network page is hidden here only in the home state; in the game
                        // state it is left as it is.
                        UIManager.HideUI(UIManager.UIPageType_Network);
                    }
                }
                // Ends the retry branch of the tick. A failed connect never reaches this line, so
                // isReconnecting stays set and retries continue.
                NetManager.isReconnecting = false;
            }
            else
            {
                // A failure with a subscriber sets the status to disconnected, which keeps the
                // retry branch attempting while isReconnecting is set.
                NetManager.connectStatus = ConnectStatus.enConnectStatus_DisConnected;
            }
            if (NetManager.ConnectResult != null)
            {
                NetManager.ConnectResult(flag);
            }
        }
        else if (UpdateManager.CurState == "CStateLogin")
        {
            // Only in the login state does a failed connect with no ConnectResult subscriber show
            // the localized connect-error tip. A missing page object or component is tolerated.
            GameObject gameObject = UIManager.ShowUI(UIManager.GetTipsPageType(), false);
            if (gameObject != null)
            {
                UITipsPage component = gameObject.GetComponent<UITipsPage>();
                if (component != null)
                {
                    component.OpenTipsPage(LMMonoSingleton<LocManager>.GetInstance().GetText(LocKey.KEY_LOGINPAGE_CONNECT_ERROR), 1f);
                }
            }
        }
    }

    /// <summary>
    /// Moves the send clock. A heartbeat goes out once realtime passes this value plus
    /// HeartBeatInterval, so a later value delays the next one. Same as SetHeartBeatSendTime.
    /// </summary>
    public static void UpdateSendTimeTogetHeartbeat(float t)
    {
        NetManager.lastSendHeartBeatTime = t;
    }

    /// <summary>
    /// Ends the reconnect-login wait, so the next tick resumes normal heartbeat handling instead of
    /// counting down to reconnectLoginDeadline. Same as StopConnecting.
    /// </summary>
    public static void StopConnect()
    {
        NetManager.waitReconnectLogin = false;
    }

    /// <summary>
    /// Same as the string-keyed AddCmdCallback.
    /// </summary>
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
        // Polls first, so connect, error and text events delivered on this tick update the state
        // read below.
        SocketMessenger.Poll();
        // While a reconnect-login reply is awaited, heartbeats and timeout checks are suspended.
        // The send clock is held at now, so the first heartbeat after the wait comes a full
        // HeartBeatInterval later.
        if (NetManager.waitReconnectLogin)
        {
            NetManager.lastSendHeartBeatTime = UnityEngine.Time.realtimeSinceStartup;
            if (UpdateManager.CurState != "CStateLogin")
            {
                // Worked case: SendReconnectLogin at time 100 sets the deadline to 103. If nothing
                // calls StopConnect by the first tick after 103, the network page is hidden and
                // the game returns to the login state.
                if (UnityEngine.Time.realtimeSinceStartup > NetManager.reconnectLoginDeadline)
                {
                    UnityEngine.Debug.LogError("goToLogin:" + NetManager.reconnectLoginDeadline + ":" + UnityEngine.Time.realtimeSinceStartup);
                    NetManager.waitReconnectLogin = false;
                    UIManager.HideUI(UIManager.UIPageType_Network);
                    UpdateManager.ChangeState("CStateLogin", false);
                    return;
                }
                return;
            }
            else
            {
                // If the game is already in the login state, the wait is dropped and the tick
                // carries on.
                NetManager.waitReconnectLogin = false;
            }
        }
        // Retry branch, entered after StartReconnect or Reconnect. A retry happens only when the
        // socket is not connected and nextReconnectTime has passed. The deadline is pushed forward
        // before the count is checked, so attempts are at least ReconnectInterval apart.
        if (NetManager.isReconnecting)
        {
            if (NetManager.GetConnectStatus() != ConnectStatus.enConnectStatus_Connected && UnityEngine.Time.realtimeSinceStartup > NetManager.nextReconnectTime)
            {
                NetManager.nextReconnectTime = UnityEngine.Time.realtimeSinceStartup + NetManager.ReconnectInterval;
                // After the third counted attempt the game gives up and returns to the login
                // state, storing a localized reason on LoginManager. In the login state itself,
                // nothing further is done on that tick.
                if (NetManager.reconnectCount > 2)
                {
                    if (UpdateManager.CurState != "CStateLogin")
                    {
                        UIManager.HideUI(UIManager.UIPageType_Network);
                        LMMonoSingleton<LoginManager>.GetInstance().mBackLoginReason = LMMonoSingleton<LocManager>.GetInstance().GetText(LocKey.KEY_RECONNECT_FAIL_TO_LOGIN_PAGE);
                        UpdateManager.ChangeState("CStateLogin", false);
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
            // Normal branch. The lastGetHeartBeatTime > 0 test keeps the timeout off until the
            // first connect or received text, and any received text refreshes it, not only
            // heartbeat replies. Example: last text at 50, so the first tick after 55 outside the
            // login state shows the network page and starts a reconnect with an immediate attempt.
            if (NetManager.lastGetHeartBeatTime > 0f && UnityEngine.Time.realtimeSinceStartup > NetManager.lastGetHeartBeatTime + NetManager.HeartBeatTimeout && UpdateManager.CurState != "CStateLogin")
            {
                if (UIManager.GetCurKey() != UIManager.UIPageType_Network)
                {
                    UIManager.ShowUI(UIManager.UIPageType_Network, false);
                }
                UnityEngine.Debug.Log("lastGetHeartBeatTime" + NetManager.lastGetHeartBeatTime + ":" + UnityEngine.Time.realtimeSinceStartup);
                NetManager.StartReconnect(true);
                return;
            }
            // Heartbeats go out only while connected. The clock is stamped before sending, so a
            // swallowed send failure still waits a full interval.
            if (NetManager.GetConnectStatus() == ConnectStatus.enConnectStatus_Connected && UnityEngine.Time.realtimeSinceStartup > NetManager.lastSendHeartBeatTime + NetManager.HeartBeatInterval)
            {
                NetManager.lastSendHeartBeatTime = UnityEngine.Time.realtimeSinceStartup;
                NetManager.SendHeartBeat();
            }
        }
    }

    /// <summary>
    /// Adds func to the multicast heartBeatFunc. Adding the same function twice makes it run twice
    /// per heartbeat, and only the last-added function's return value is used. Same as
    /// RegisterHeartBeatFunc.
    /// </summary>
    public static void AddHeartBeatFunc(Func<int> func)
    {
        NetManager.heartBeatFunc = (Func<int>)Delegate.Combine(NetManager.heartBeatFunc, func);
    }

    /// <summary>
    /// Toggles the receive mute. While it is on, OnReceiveString drops every text message without
    /// refreshing the clock, so about HeartBeatTimeout later the tick shows the network page and
    /// reconnects, and StartReconnect turns the mute off again. Same as ToggleHide.
    /// </summary>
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
            SocketMessenger.Connect(text, false);
            NetManager.connectStatus = ConnectStatus.enConnectStatus_Connecting;
            return;
        }
    }

    /// <summary>
    /// Same as Start. StartReconnect and the retry branch of the tick use it for each attempt.
    /// </summary>
    public static void ReStart()
    {
        if (!string.IsNullOrEmpty(NetManager.serverHost))
        {
            NetManager.Close();
            string text = "ws://" + NetManager.serverHost + ":" + NetManager.serverPort;
            SocketMessenger.Connect(text, false);
            NetManager.connectStatus = ConnectStatus.enConnectStatus_Connecting;
            return;
        }
    }

    /// <summary>
    /// Sends the reconnect-login command with the account id and token from LoginManager. It then
    /// arms the wait the tick enforces: a deadline three seconds after sending, with the send clock
    /// stamped so no heartbeat interleaves. Same steps as RequestReconnectLogin.
    /// </summary>
    public static void SendReconnectLogin()
    {
        UnityEngine.Debug.LogError("SendReconnectLogin" + UnityEngine.Time.realtimeSinceStartup);

        ClientProto.CS_CMD_RECONNECT_LOGIN cs_CMD_RECONNECT_LOGIN = new ClientProto.CS_CMD_RECONNECT_LOGIN();
        cs_CMD_RECONNECT_LOGIN.cmd = (int)MessageCmd.CMD_RECONNECT_LOGIN;
        cs_CMD_RECONNECT_LOGIN.body = new ClientProto.CS_CMD_RECONNECT_LOGIN_body();
        cs_CMD_RECONNECT_LOGIN.body.gameid = "4";
        cs_CMD_RECONNECT_LOGIN.body.playerId = LMMonoSingleton<LoginManager>.GetInstance().GetAccountBaseInfo().id;
        cs_CMD_RECONNECT_LOGIN.body.token = LMMonoSingleton<LoginManager>.GetInstance().GetAccountBaseInfo().token;

        string text = JsonUtility.ToJson(cs_CMD_RECONNECT_LOGIN);

        // The wait is armed before Send, so even if the send fails and is swallowed, the deadline
        // still runs and leads back to the login state.
        NetManager.waitReconnectLogin = true;
        NetManager.lastSendHeartBeatTime = UnityEngine.Time.realtimeSinceStartup;
        NetManager.reconnectLoginDeadline = UnityEngine.Time.realtimeSinceStartup + 3f;

        NetManager.Send(text, false);
    }

    private static void OnReceiveBytes(byte[] data)
    {
    }

    /// <summary>
    /// Restarts the timeout clock as if text had just arrived, giving another HeartBeatTimeout
    /// before a reconnect. It also arms the timeout check if the clock was still -1. Same as
    /// RefreshHeartBeatTime.
    /// </summary>
    public static void ResetHeartBeatTimer()
    {
        NetManager.lastGetHeartBeatTime = UnityEngine.Time.realtimeSinceStartup;
    }

    /// <summary>
    /// The callback must be non-null but is not compared. Whatever handler is stored for cmd is
    /// replaced by null, and the key is added if it was absent. Same as UnregisterCmdCallback with
    /// these parameters.
    /// </summary>
    public static void RemoveCmdCallback(MessageCmd cmd, NetManager.MessageHandler callback)
    {
        if (NetManager.cmdCallbacks != null && callback != null)
        {
            NetManager.cmdCallbacks[cmd] = null;
        }
    }

    /// <summary>
    /// Same as the MessageCmd-keyed RemoveCmdCallback.
    /// </summary>
    public static void UnregisterCmdCallback(MessageCmd cmd, NetManager.MessageHandler callback)
    {
        if (NetManager.cmdCallbacks != null && callback != null)
        {
            NetManager.cmdCallbacks[cmd] = null;
        }
    }

    /// <summary>
    /// Same behaviour as Send, including the Encoding.Default byte path and the swallowed
    /// exceptions.
    /// </summary>
    public static void SendData(string data, bool inBase64Format = false)
    {
        UnityEngine.Debug.Log("Send length: " + (data == null ? 0 : data.Length));
        try
        {
            if (inBase64Format)
            {
                byte[] bytes = System.Text.Encoding.Default.GetBytes(data);
                SocketMessenger.SendBinary(bytes);
            }
            else
            {
                SocketMessenger.SendText(data);
            }
        }
        catch (System.Exception ex)
        {
            UnityEngine.Debug.LogError("Send Fail|" + ex);
        }
    }

    /// <summary>
    /// Same payload and source order as SendHeartBeat. Neither method stamps lastSendHeartBeatTime,
    /// so a call outside the tick does not delay the next periodic heartbeat.
    /// </summary>
    public static void SendHeartBeatNow()
    {
        ClientProto.CS_HEARTBEAT cS_HEARTBEAT = new ClientProto.CS_HEARTBEAT();
        cS_HEARTBEAT.cmd = (int)MessageCmd.CMD_HEARTBEAT;
        int num = -1;
        if (UpdateManager.CurState == "CStateLogin") // login page
        {
            num = -1000;
        }
        else if (UIGame4Root.GetInstance() != null)
        {
            num = UIGame4Root.GetInstance().GetLogicSeq();
        }
        else if (UIGame5Root.GetInstance() != null)
        {
            num = UIGame5Root.GetInstance().GetLogicSeq();
        }
        else if (UIGame6Root.GetInstance() != null)
        {
            num = UIGame6Root.GetInstance().GetLogicSeq();
        }
        else if (Game7.UIGame7Root.Instance != null)
        {
            num = Game7.UIGame7Root.Instance.LogicSeq;
        }
        else if (UIGame8Root.GetInstance() != null)
        {
            num = UIGame8Root.GetInstance().GetLogicSeq();
        }
        else if (UIGame9Root.GetInstance() != null)
        {
            num = UIGame9Root.GetInstance().GetLogicSeq();
        }
        else if (UIGame10Root.GetInstance() != null)
        {
            num = UIGame10Root.GetInstance().GetLogicSeq();
        }
        else if (UIGame11Root.GetInstance() != null)
        {
            num = UIGame11Root.GetInstance().GetLogicSeq();
        }
        else if (Game12.UIGame12Root.GetInstance() != null)
        {
            num = Game12.UIGame12Root.GetInstance().GetLogicSeq();
        }
        else if (Game13.UIGame13Root.GetInstance() != null)
        {
            num = Game13.UIGame13Root.GetInstance().GetLogicSeq();
        }
        else if (UIGame14Root.GetInstance() != null)
        {
            num = UIGame14Root.GetInstance().GetLogicSeq();
        }
        else if (Evrolia.UIGame17Root.GetInstance() != null)
        {
            num = Evrolia.UIGame17Root.GetInstance().GetLogicSeq();
        }
        else if (Game18.UIGame18Root.GetInstance() != null)
        {
            num = Game18.UIGame18Root.GetInstance().GetLogicSeq();
        }
        else if (Game19.UIGame19Root.GetInstance() != null)
        {
            num = Game19.UIGame19Root.GetInstance().GetLogicSeq();
        }
        else if (Game20.UIGame20Root.GetInstance() != null)
        {
            num = Game20.UIGame20Root.GetInstance().GetLogicSeq();
        }
        else if (Game21.UIGame21Root.Instance != null)
        {
            num = Game21.UIGame21Root.Instance.LogicSeq;
        }
        else if (UIGame25Root.GetInstance() != null)
        {
            num = UIGame25Root.GetInstance().GetLogicSeq();
        }
        else if (UIGame30Root.GetInstance() != null)
        {
            num = UIGame30Root.GetInstance().GetLogicSeq();
        }
        else if (UIGame40Root.GetInstance() != null)
        {
            num = UIGame40Root.GetInstance().GetLogicSeq();
        }
        else if (RootForPointGame.GetInstance() != null)
        {
            num = RootForPointGame.GetInstance().GetLogicSeq();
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
        cS_HEARTBEAT.isInRoom = ((UpdateManager.CurState == "CStateGame") ? 1 : 0);
        UnityEngine.Debug.LogError("heartBeatLogicSeq:" + cS_HEARTBEAT.logicSeq + UIGame4Root.GetInstance());
        string json = UnityEngine.JsonUtility.ToJson(cS_HEARTBEAT);
        NetManager.Send(json, false);
    }

    /// <summary>
    /// Sends a bare command with only cmd set, serialized with JsonUtility as a text frame. Same as
    /// RequestRevertGame.
    /// </summary>
    public static void SendRevertGame()
    {
        string json = JsonUtility.ToJson(new ClientProto.CS_CMD_REVERT_GAME{
            cmd = (int)MessageCmd.CMD_REVERT_GAME
        });
        NetManager.Send(json, false);
    }

    /// <summary>
    /// The first non-empty url fixes serverHost and serverPort; once they are set, later calls
    /// ignore url and port and reconnect to the stored address. With no stored host and an empty
    /// url, it calls RestartBoot instead of connecting. Unlike Start, it does not close an existing
    /// socket first, and it clears isReconnecting so the tick leaves its retry branch. Same steps
    /// as Connect.
    /// </summary>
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
        // The status ends as Connecting after the connect call and stays so until OnConnect
        // reports.
        NetManager.connectStatus = ConnectStatus.enConnectStatus_DisConnected;
        NetManager.isReconnecting = false;
        string text = "ws://" + NetManager.serverHost + ":" + NetManager.serverPort;
        UnityEngine.Debug.LogError("strUrl:" + text);

        SocketMessenger.Connect(text, false);
        NetManager.connectStatus = ConnectStatus.enConnectStatus_Connecting;
    }

    /// <summary>
    /// Same as RemoveHeartBeatFunc.
    /// </summary>
    public static void UnregisterHeartBeatFunc(Func<int> func)
    {
        NetManager.heartBeatFunc = (Func<int>)Delegate.Remove(NetManager.heartBeatFunc, func);
    }

    /// <summary>
    /// Same as ResetHeartBeatTimer.
    /// </summary>
    public static void RefreshHeartBeatTime()
    {
        NetManager.lastGetHeartBeatTime = UnityEngine.Time.realtimeSinceStartup;
    }

    /// <summary>
    /// Returns the status as last set in this class. It is Connecting after a connect call and
    /// Connected after a successful OnConnect or HandleConnect. It is DisConnected after Close,
    /// Disconnect or a reported failure.
    /// </summary>
    public static ConnectStatus GetConnectStatus()
    {
        return NetManager.connectStatus;
    }

    /// <summary>
    /// Calls Boot.Instance.ReconnectHandle. Same as RestartBoot.
    /// </summary>
    public static void BackToBoot()
    {
        Boot.Instance.ReconnectHandle();
    }

    /// <summary>
    /// Same as SendReconnectLogin.
    /// </summary>
    public static void RequestReconnectLogin()
    {
        UnityEngine.Debug.LogError("SendReconnectLogin" + UnityEngine.Time.realtimeSinceStartup);

        ClientProto.CS_CMD_RECONNECT_LOGIN cs_CMD_RECONNECT_LOGIN = new ClientProto.CS_CMD_RECONNECT_LOGIN();
        cs_CMD_RECONNECT_LOGIN.cmd = (int)MessageCmd.CMD_RECONNECT_LOGIN;
        cs_CMD_RECONNECT_LOGIN.body = new ClientProto.CS_CMD_RECONNECT_LOGIN_body();
        cs_CMD_RECONNECT_LOGIN.body.gameid = "4";
        cs_CMD_RECONNECT_LOGIN.body.playerId = LMMonoSingleton<LoginManager>.GetInstance().GetAccountBaseInfo().id;
        cs_CMD_RECONNECT_LOGIN.body.token = LMMonoSingleton<LoginManager>.GetInstance().GetAccountBaseInfo().token;

        string text = JsonUtility.ToJson(cs_CMD_RECONNECT_LOGIN);

        NetManager.waitReconnectLogin = true;
        NetManager.lastSendHeartBeatTime = UnityEngine.Time.realtimeSinceStartup;
        NetManager.reconnectLoginDeadline = UnityEngine.Time.realtimeSinceStartup + 3f;

        NetManager.Send(text, false);
    }

    /// <summary>
    /// Same as StopConnect.
    /// </summary>
    public static void StopConnecting()
    {
        NetManager.waitReconnectLogin = false;
    }

    /// <summary>
    /// Same per-tick logic as CheckHeartBeat. Calling both in one frame polls the socket twice.
    /// </summary>
    public static void UpdateHeartBeat()
    {
        SocketMessenger.Poll();
        if (NetManager.waitReconnectLogin)
        {
            NetManager.lastSendHeartBeatTime = UnityEngine.Time.realtimeSinceStartup;
            if (UpdateManager.CurState != "CStateLogin")
            {
                if (UnityEngine.Time.realtimeSinceStartup > NetManager.reconnectLoginDeadline)
                {
                    UnityEngine.Debug.LogError("goToLogin:" + NetManager.reconnectLoginDeadline + ":" + UnityEngine.Time.realtimeSinceStartup);
                    NetManager.waitReconnectLogin = false;
                    UIManager.HideUI(UIManager.UIPageType_Network);
                    UpdateManager.ChangeState("CStateLogin", false);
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
            if (NetManager.GetConnectStatus() != ConnectStatus.enConnectStatus_Connected && UnityEngine.Time.realtimeSinceStartup > NetManager.nextReconnectTime)
            {
                NetManager.nextReconnectTime = UnityEngine.Time.realtimeSinceStartup + NetManager.ReconnectInterval;
                if (NetManager.reconnectCount > 2)
                {
                    if (UpdateManager.CurState != "CStateLogin")
                    {
                        UIManager.HideUI(UIManager.UIPageType_Network);
                        LMMonoSingleton<LoginManager>.GetInstance().mBackLoginReason = LMMonoSingleton<LocManager>.GetInstance().GetText(LocKey.KEY_RECONNECT_FAIL_TO_LOGIN_PAGE);
                        UpdateManager.ChangeState("CStateLogin", false);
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
            if (NetManager.lastGetHeartBeatTime > 0f && UnityEngine.Time.realtimeSinceStartup > NetManager.lastGetHeartBeatTime + NetManager.HeartBeatTimeout && UpdateManager.CurState != "CStateLogin")
            {
                if (UIManager.GetCurKey() != UIManager.UIPageType_Network)
                {
                    UIManager.ShowUI(UIManager.UIPageType_Network, false);
                }
                UnityEngine.Debug.Log("lastGetHeartBeatTime" + NetManager.lastGetHeartBeatTime + ":" + UnityEngine.Time.realtimeSinceStartup);
                NetManager.StartReconnect(true);
                return;
            }
            if (NetManager.GetConnectStatus() == ConnectStatus.enConnectStatus_Connected && UnityEngine.Time.realtimeSinceStartup > NetManager.lastSendHeartBeatTime + NetManager.HeartBeatInterval)
            {
                NetManager.lastSendHeartBeatTime = UnityEngine.Time.realtimeSinceStartup;
                NetManager.SendHeartBeat();
            }
        }
    }

    /// <summary>
    /// Decodes Base64 text and reads the bytes with the given encoding; for example, "SGk=" with
    /// UTF8 gives "Hi". Any exception, such as malformed Base64 or a null argument, is swallowed
    /// and yields an empty string, so empty output cannot tell a failure from empty input. Same as
    /// DecodeBase64.
    /// </summary>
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

    /// <summary>
    /// Same steps as OnConnect, including the reconnect login after a reconnect in home or game.
    /// Init and Setup register OnConnect rather than this method.
    /// </summary>
    private static void HandleConnect(string error)
    {
        bool flag = error == null || error.Length == 0;
        if (flag || NetManager.ConnectResult != null)
        {
            if (flag)
            {
                UnityEngine.Debug.LogError("bSuccess:" + NetManager.lastGetHeartBeatTime);
                NetManager.lastGetHeartBeatTime = Time.realtimeSinceStartup;
                NetManager.nextReconnectTime = -1f;
                NetManager.reconnectCount = 0;
                NetManager.connectStatus = ConnectStatus.enConnectStatus_Connected;
                if ((UpdateManager.CurState == "CStateGame") || (UpdateManager.CurState == "CStateHome"))
                {
                    if (NetManager.isReconnecting)
                    {
                        NetManager.SendReconnectLogin();
                    }
                    if (UpdateManager.CurState == "CStateHome")
                    {
                        UIManager.HideUI(UIManager.UIPageType_Network);
                    }
                }
                NetManager.isReconnecting = false;
            }
            else
            {
                NetManager.connectStatus = ConnectStatus.enConnectStatus_DisConnected;
            }
            if (NetManager.ConnectResult != null)
            {
                NetManager.ConnectResult(flag);
            }
        }
        else if (UpdateManager.CurState == "CStateLogin")
        {
            GameObject gameObject = UIManager.ShowUI(UIManager.GetTipsPageType(), false);
            if (gameObject != null)
            {
                UITipsPage component = gameObject.GetComponent<UITipsPage>();
                if (component != null)
                {
                    component.OpenTipsPage(LMMonoSingleton<LocManager>.GetInstance().GetText(LocKey.KEY_LOGINPAGE_CONNECT_ERROR), 1f);
                }
            }
        }
    }

    private static void OnReceiveString(string msg)
    {
        // While muted, text is dropped before the clock refresh, which lets the heartbeat timeout
        // fire.
        if (NetManager.ignoreReceive)
        {
            return;
        }
        // The clock is refreshed for every frame that is not muted, even an empty one, before the
        // content is checked.
        NetManager.lastGetHeartBeatTime = UnityEngine.Time.realtimeSinceStartup;
        if (msg != null && msg.Length > 0)
        {
            // Non-empty text goes to DispatchMessage.
            DispatchMessage(msg);
        }
        else
        {
            UnityEngine.Debug.LogError("OnWebSocketRcvStringMsg rev null msg !!!!");
        }
    }

    /// <summary>
    /// Same as TestHide.
    /// </summary>
    public static void ToggleHide()
    {
        NetManager.ignoreReceive = !NetManager.ignoreReceive;
    }

    /// <summary>
    /// Same as StartReconnect.
    /// </summary>
    public static void Reconnect(bool firstConnect)
    {
        UnityEngine.Debug.LogError("StartReconnect:" + firstConnect);
        NetManager.ignoreReceive = false;
        NetManager.Close();
        NetManager.isReconnecting = true;
        if (firstConnect)
        {
            NetManager.reconnectCount = 1;
            NetManager.nextReconnectTime = UnityEngine.Time.realtimeSinceStartup + NetManager.ReconnectInterval;
            NetManager.ReStart();
        }
        else
        {
            NetManager.reconnectCount = 0;
            NetManager.nextReconnectTime = UnityEngine.Time.realtimeSinceStartup + NetManager.ReconnectInterval;
        }
    }

    /// <summary>
    /// Same as GetConnectStatus.
    /// </summary>
    public static ConnectStatus GetConnectState()
    {
        return NetManager.connectStatus;
    }

    /// <summary>
    /// Shared by Init and Setup so the SocketMessenger handlers are added once per run.
    /// </summary>
    private static bool inited = false;
    private static System.Collections.Generic.Queue<string> msgQueue = new System.Collections.Generic.Queue<string>();
    private static ConnectStatus connectStatus = ConnectStatus.enConnectStatus_DisConnected;
    /// <summary>
    /// Holds one handler per MessageCmd. Removal stores null rather than deleting the key.
    /// </summary>
    private static System.Collections.Generic.Dictionary<MessageCmd, NetManager.MessageHandler> cmdCallbacks = new System.Collections.Generic.Dictionary<MessageCmd, NetManager.MessageHandler>();
    /// <summary>
    /// Maps command name to result code to handler. Inner dictionaries are created on first
    /// registration, and entries are set to null, not removed.
    /// </summary>
    private static System.Collections.Generic.Dictionary<string, System.Collections.Generic.Dictionary<int, NetManager.MessageHandler>> cmdCodeCallbacks = new System.Collections.Generic.Dictionary<string, System.Collections.Generic.Dictionary<int, NetManager.MessageHandler>>();
    /// <summary>
    /// True from StartReconnect or Reconnect until a successful connect, and cleared by
    /// StartConnect or Connect. It selects the retry branch of the tick.
    /// </summary>
    public static bool isReconnecting = false;
    /// <summary>
    /// Set by StartConnect or Connect from the first non-empty url and reused for every later
    /// connect. While it is empty, Start and ReStart do nothing.
    /// </summary>
    public static string serverHost = string.Empty;
    public static int serverPort = 0;
    /// <summary>
    /// Realtime of the last received text or successful connect. A value of -1 keeps the timeout
    /// check off.
    /// </summary>
    private static float lastGetHeartBeatTime = -1f;
    /// <summary>
    /// Realtime of the last heartbeat send or stamp. The next heartbeat goes out HeartBeatInterval
    /// after it.
    /// </summary>
    private static float lastSendHeartBeatTime = -1f;
    /// <summary>
    /// Connect attempts counted in the current reconnect cycle. Above 2, the tick gives up and goes
    /// to the login state.
    /// </summary>
    private static int reconnectCount = 0;
    /// <summary>
    /// Realtime after which the next retry may start. It is set to -1 after a successful connect.
    /// </summary>
    private static float nextReconnectTime = -1f;
    /// <summary>
    /// When true, OnReceiveString discards text. TestHide and ToggleHide toggle it, and
    /// StartReconnect and Reconnect clear it.
    /// </summary>
    private static bool ignoreReceive = false;
    /// <summary>
    /// True from a reconnect-login send until StopConnect, StopConnecting or the deadline. While
    /// set, heartbeats and timeout checks are suspended.
    /// </summary>
    private static bool waitReconnectLogin = false;
    /// <summary>
    /// Realtime three seconds after the last reconnect-login send.
    /// </summary>
    private static float reconnectLoginDeadline = 0f;

    /// <summary>
    /// Same as UpdateSendTimeTogetHeartbeat.
    /// </summary>
    public static void SetHeartBeatSendTime(float t)
    {
        NetManager.lastSendHeartBeatTime = t;
    }

    /// <summary>
    /// Same as StartConnect; the host and url tests here are the same null-or-empty checks written
    /// out.
    /// </summary>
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
        NetManager.connectStatus = ConnectStatus.enConnectStatus_DisConnected;
        NetManager.isReconnecting = false;
        string text = "ws://" + NetManager.serverHost + ":" + NetManager.serverPort;
        UnityEngine.Debug.LogError("strUrl:" + text);

        SocketMessenger.Connect(text, false);
        NetManager.connectStatus = ConnectStatus.enConnectStatus_Connecting;
    }

    /// <summary>
    /// Same as AddHeartBeatFunc.
    /// </summary>
    public static void RegisterHeartBeatFunc(Func<int> func)
    {
        NetManager.heartBeatFunc = (Func<int>)Delegate.Combine(NetManager.heartBeatFunc, func);
    }

    /// <summary>
    /// Same as OnReceiveString with the empty check inverted. Init and Setup do not register it.
    /// </summary>
    private static void HandleReceiveString(string msg)
    {
        if (NetManager.ignoreReceive)
        {
            return;
        }
        NetManager.lastGetHeartBeatTime = UnityEngine.Time.realtimeSinceStartup;
        if (string.IsNullOrEmpty(msg))
        {
            UnityEngine.Debug.LogError("OnWebSocketRcvStringMsg rev null msg !!!!");
        }
        else
        {
            DispatchMessage(msg);
        }
    }

    /// <summary>
    /// Clears the handler for cmd and resultCode by storing null. Nothing happens when cmd was
    /// never registered, and the callback is only checked for null, not compared. Same as the
    /// string-keyed UnregisterCmdCallback.
    /// </summary>
    public static void RemoveCmdCallback(string cmd, int resultCode, NetManager.MessageHandler callback)
    {
        if (NetManager.cmdCodeCallbacks != null && callback != null && NetManager.cmdCodeCallbacks.ContainsKey(cmd))
        {
            NetManager.cmdCodeCallbacks[cmd][resultCode] = null;
        }
    }

    /// <summary>
    /// Same as the string-keyed RemoveCmdCallback.
    /// </summary>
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

    /// <summary>
    /// Marks the status disconnected before closing the socket, so the tick sees a non-connected
    /// state at once. Start, ReStart and StartReconnect call it before reconnecting.
    /// </summary>
    public static void Close()
    {
        NetManager.connectStatus = ConnectStatus.enConnectStatus_DisConnected;
        SocketMessenger.Close();
    }

    /// <summary>
    /// Calls Boot.Instance.ReconnectHandle. StartConnect and Connect use it when no host is known.
    /// </summary>
    public static void RestartBoot()
    {
        Boot.Instance.ReconnectHandle();
    }

    /// <summary>
    /// Same steps as OnError. Init and Setup register OnError rather than this method.
    /// </summary>
    private static void HandleError(string error)
    {
        if (UpdateManager.CurState == "CStateLogin")
        {
            GameObject gameObject = UIManager.ShowUI(UIManager.GetTipsPageType(), false);
            if (gameObject != null)
            {
                UITipsPage component = gameObject.GetComponent<UITipsPage>();
                if (component != null)
                {
                    component.OpenTipsPage(LMMonoSingleton<LocManager>.GetInstance().GetText(LocKey.KEY_LOGINPAGE_CONNECT_ERROR), 1f);
                }
            }
        }
        if (NetManager.ConnectError != null)
        {
            NetManager.connectStatus = ConnectStatus.enConnectStatus_DisConnected;
            NetManager.ConnectError(error);
        }
    }

    /// <summary>
    /// Same as Init, sharing the inited flag.
    /// </summary>
    public static void Setup()
    {
        if (!NetManager.inited)
        {
            NetManager.inited = true;
            if (NetManager.connectCallback == null)
            {
                NetManager.connectCallback = new SocketMessenger.ConnectHandler(NetManager.OnConnect);
            }
            SocketMessenger.AddConnectHandler(NetManager.connectCallback);
            if (NetManager.errorCallback == null)
            {
                NetManager.errorCallback = new SocketMessenger.ErrorHandler(NetManager.OnError);
            }
            SocketMessenger.AddErrorHandler(NetManager.errorCallback);
            if (NetManager.bytesCallback == null)
            {
                NetManager.bytesCallback = new SocketMessenger.BinaryHandler(NetManager.OnReceiveBytes);
            }
            SocketMessenger.AddBinaryHandler(NetManager.bytesCallback);
            if (NetManager.stringCallback == null)
            {
                NetManager.stringCallback = new SocketMessenger.TextHandler(NetManager.OnReceiveString);
            }
            SocketMessenger.AddTextHandler(NetManager.stringCallback);
        }
    }

    /// <summary>
    /// In the login state the connect-error tip is shown whether or not anyone subscribes. The
    /// status is set to disconnected and ConnectError raised only when there is a subscriber;
    /// otherwise the status is left as it was.
    /// </summary>
    private static void OnError(string error)
    {
        if (UpdateManager.CurState == "CStateLogin")
        {
            GameObject gameObject = UIManager.ShowUI(UIManager.GetTipsPageType(), false);
            if (gameObject != null)
            {
                UITipsPage component = gameObject.GetComponent<UITipsPage>();
                if (component != null)
                {
                    component.OpenTipsPage(LMMonoSingleton<LocManager>.GetInstance().GetText(LocKey.KEY_LOGINPAGE_CONNECT_ERROR), 1f);
                }
            }
        }
        if (NetManager.ConnectError != null)
        {
            NetManager.connectStatus = ConnectStatus.enConnectStatus_DisConnected;
            NetManager.ConnectError(error);
        }
    }

    /// <summary>
    /// Same as the MessageCmd-keyed AddCmdCallback.
    /// </summary>
    public static void RegisterCmdCallback(MessageCmd cmd, NetManager.MessageHandler callback)
    {
        if (NetManager.cmdCallbacks != null && callback != null)
        {
            NetManager.cmdCallbacks[cmd] = callback;
        }
    }

    /// <summary>
    /// Same as SendRevertGame.
    /// </summary>
    public static void RequestRevertGame()
    {
        string json = JsonUtility.ToJson(new ClientProto.CS_CMD_REVERT_GAME
        {
            cmd = (int)MessageCmd.CMD_REVERT_GAME
        });
        NetManager.Send(json, false);
    }

    /// <summary>
    /// Same as BaseDecode.
    /// </summary>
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
