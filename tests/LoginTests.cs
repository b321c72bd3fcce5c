/*
 * Tests connecting and logging in. Each test starts a Client with a reply script for the local
 * test server and waits for the net manager to report connected. It then drives the login page or
 * registers handlers on NetManager directly. Outcomes are read from the UI, from
 * UpdateManager.CurState and from the lines the server recorded as received or sent.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// The network and logging in, against the game server stand-in on this machine.
public class LoginTests
{
    /// <summary>
    /// Answers command 50 (counted as heartbeats below) and accepts the login with token t-1001,
    /// then sends a one-game list.
    /// </summary>
    const string Accept = "on 50 reply {\"cmd\":50}\n" +
        "on 1 reply {\"cmd\":1,\"body\":{\"result\":true,\"errmsg\":\"\",\"data\":{\"id\":\"1001\",\"token\":\"t-1001\",\"name\":\"player1\",\"coin\":50000}}}\n" +
        "on 1 reply {\"cmd\":3,\"body\":{\"gamelist\":[{\"gameid\":\"4\",\"name\":\"Texas\"}]}}\n";

    /// <summary>
    /// Connects, fills both inputs and clicks login without waiting, so each test chooses what to
    /// wait on.
    /// </summary>
    static Client LoggingIn(string script, string account, string password)
    {
        var client = new Client(script);
        client.RunUntil(() => NetManager.GetConnectStatus() == ConnectStatus.enConnectStatus_Connected);
        Client.Type("mAccountInput", account);
        Client.Type("mPasswordInput", password);
        Client.Click("mLoginButton");
        return client;
    }

    [Fact]
    public void AnAcceptedLoginKeepsTheAccountAndReachesTheLobbyState()
    {
        using (var client = LoggingIn(Accept, "player1", "secret"))
        {
            client.RunUntil(() => UpdateManager.CurState == "CStateHome");
            Assert.Equal("t-1001", LoginManager.GetInstance().GetAccountBaseInfo().token);
            // The login request carries the typed account and password, and command 83 was also
            // sent.
            Assert.True(client.Server.Has("\"account\":\"player1\",\"password\":\"secret\""));
            Assert.True(client.Server.Has("recv: {\"cmd\":83"));
        }
    }

    [Fact]
    public void AnEmptyPasswordGivesItsTipAndSendsNothing()
    {
        using (var client = LoggingIn(Accept, "player1", ""))
        {
            // A full second passes, so the check covers a login request that is never sent, not
            // merely a late one.
            client.Run(1f);
            Assert.Equal("Please enter your password", Client.Text("UITipsPage/mContentText"));
            Assert.False(client.Server.Has("recv: {\"cmd\":1,"));
            Assert.Equal("CStateLogin", UpdateManager.CurState);
        }
    }

    [Fact]
    public void ARefusedLoginShowsTheServersMessage()
    {
        using (var client = LoggingIn("on 1 reply {\"cmd\":1,\"body\":{\"result\":false,\"errmsg\":\"Wrong password\"}}\n", "player1", "bad"))
        {
            client.RunUntil(() => Client.Find("UIMessageBoxPage") != null);
            Assert.Equal("Wrong password", Client.Text("UIMessageBoxPage/mContentText"));
            Assert.Equal("CStateLogin", UpdateManager.CurState);
        }
    }

    [Fact]
    public void TheTooOldReplyOpensTheUpdateAddress()
    {
        // This refusal carries errmsg "329" and an updateUrl. The box shows the too-old text
        // rather than the errmsg, and Yes opens updateUrl.
        using (var client = LoggingIn("on 1 reply {\"cmd\":1,\"body\":{\"result\":false,\"errmsg\":\"329\",\"updateUrl\":\"http://127.0.0.1/update\"}}\n", "player1", "x"))
        {
            client.RunUntil(() => Client.Find("UIMessageBoxPage") != null);
            Assert.Equal("This version is too old, please update", Client.Text("UIMessageBoxPage/mContentText"));
            Client.Click("UIMessageBoxPage/mYesButton");
            Assert.Equal("http://127.0.0.1/update", Application.OpenedUrls.Last());
        }
    }

    [Fact]
    public void RegisterSendsTheNewAccount()
    {
        using (var client = new Client("on 2 reply {\"cmd\":2,\"body\":{\"result\":true}}\n"))
        {
            client.RunUntil(() => NetManager.GetConnectStatus() == ConnectStatus.enConnectStatus_Connected);
            Client.Click("mRegisterButton");
            client.Run(0.1f);
            Client.Type("UIRegisterPage/mAccountInput", "newbie");
            Client.Type("UIRegisterPage/mPasswordInput", "pw");
            Client.Click("UIRegisterPage/mOkButton");
            client.RunUntil(() => client.Server.Has("recv: {\"cmd\":2,\"body\":{\"account\":\"newbie\",\"password\":\"pw\""));
            client.RunUntil(() => Client.Find("UIRegisterPage") == null);
            // After registering, the login inputs hold the new account and password.
            Assert.Equal("newbie", Client.Find("mAccountInput").GetComponent<UnityEngine.UI.InputField>().text);
            Assert.Equal("pw", Client.Find("mPasswordInput").GetComponent<UnityEngine.UI.InputField>().text);
            // the device keeps the account, not the password
            Assert.Equal("newbie", PlayerPrefs.GetString(PrefsKey.ACCOUNT));
            Assert.False(PlayerPrefs.HasKey(PrefsKey.PASSWORD));
        }
    }

    [Fact]
    public void AReceivedMessageGoesToTheHandlerOfItsCommandAndAGameMessageToItsGameAndSubCommand()
    {
        using (var client = new Client("after 0.5 send {\"cmd\":9,\"gameid\":\"6\",\"subcmd\":3,\"body\":{\"privatedata\":\"x\"}}\n"))
        {
            NetMessage byCmd = null, bySub = null, other = null;
            // The handler is kept in a variable so the same delegate can be passed to
            // RemoveCmdCallback; a second lambda would be a different delegate.
            NetManager.MessageHandler gameMessages = m => byCmd = m;
            NetManager.AddCmdCallback(MessageCmd.CMD_GAME_MESSAGE, gameMessages);
            // Game handlers are keyed by game id and sub-command. The scripted message for game 6,
            // sub-command 3, reaches this handler and not the one for 4, and the command handler
            // sees it too.
            NetManager.AddCmdCallback("6", 3, m => bySub = m);
            NetManager.AddCmdCallback("6", 4, m => other = m);
            client.RunUntil(() => bySub != null);
            Assert.Equal(MessageCmd.CMD_GAME_MESSAGE, byCmd.cmd);
            Assert.Contains("\"privatedata\":\"x\"", bySub.data);
            Assert.Null(other);
            NetManager.RemoveCmdCallback(MessageCmd.CMD_GAME_MESSAGE, gameMessages);
        }
    }

    [Fact]
    public void HeartbeatsGoEveryTwoAndAHalfSecondsAndASilentServerLeadsBackToLoginWhichSaysWhyAfterThreeTries()
    {
        using (var client = LoggingIn(Accept, "player1", "secret"))
        {
            client.RunUntil(() => UpdateManager.CurState == "CStateHome");
            // Counts received command 50 lines under a lock on Lines, since the list is read while
            // the client runs.
            int Beats() { lock (client.Server.Lines) return client.Server.Lines.Count(l => l.StartsWith("recv: {\"cmd\":50")); }
            int before = Beats();
            client.Run(2.6f);
            // After 2.6 s, one more beat must show within a further second.
            client.RunUntil(() => Beats() > before, 1f);
            client.Server.Stop();
            // With the server stopped, the network page must appear within 7 s while the state
            // stays home. The return to login may take up to 20 s.
            client.RunUntil(() => Client.Find("UINetworkPage") != null, 7f);
            Assert.Equal("CStateHome", UpdateManager.CurState);
            client.RunUntil(() => UpdateManager.CurState == "CStateLogin", 20f);
            client.Run(0.5f);
            Assert.Equal("The connection was lost, please log in again", Client.Text("UIMessageBoxPage/mContentText"));
            Assert.Equal("", Client.Text("showTestWord"));
        }
    }

    [Fact]
    public void TheLanguageDropdownChangesTheTextsAndTheLanguageSent()
    {
        using (var client = new Client("on 50 reply {\"cmd\":50}\n"))
        {
            client.RunUntil(() => NetManager.GetConnectStatus() == ConnectStatus.enConnectStatus_Connected);
            Client.Click("mLanguageDropDown/mDropDownBtn");
            // The dropdown's second item reads TH. Choosing it changes the login label and sends
            // command 102 with that language.
            Assert.Equal("TH", Client.Text("mListViewGo/1/Item_Text"));
            Client.Click("mListViewGo/1");
            Assert.Equal("เข้าสู่ระบบ", Client.Text("mLoginButton/Label"));
            client.RunUntil(() => client.Server.Has("recv: {\"cmd\":102,\"language\":\"TH\"}"));
        }
    }
}
