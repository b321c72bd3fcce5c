using System;
using System.IO;
using UnityEngine.UI;
using Xunit;

// Reconnecting through the real socket: the server stand-in stops and starts again on its port (scripts/reconnect.txt);
// the client shows the network error, connects again, logs in again (cmd 52) and is back where it was (giving up: LoginTests).
public class ReconnectTests
{
    static string Script(string name)
    {
        string root = AppContext.BaseDirectory;
        while (!File.Exists(Path.Combine(root, "Program.sln"))) root = Directory.GetParent(root).FullName;
        return File.ReadAllText(Path.Combine(root, "stubs/GameServer/scripts", name));
    }

    static Client LoggedIn(string script, string button)
    {
        var client = new Client(script);
        client.RunUntil(() => NetManager.GetConnectStatus() == my.enConnectStatus_Connected);
        Client.Type("mAccountInput", "player1");
        Client.Type("mPasswordInput", "secret");
        Client.Click("mLoginButton");
        client.RunUntil(() => Client.Find(button) != null);
        return client;
    }

    // Stops the server until the network page and the alert show, starts it again and waits for the login again
    // and longer than the client waits for its reply.
    static void DropAndReturn(Client client)
    {
        client.Server.Stop();
        client.RunUntil(() => Client.Find("UINetworkPage") != null && Client.Text("AlertRedNotePage/Text") == "Network error");
        client.Server = new GameServer(Script("reconnect.txt"), client.Server.Port);
        client.RunUntil(() => client.Server.Has("send: {\"cmd\":52"));
        client.Run(4f);
        Assert.Null(Client.Find("UINetworkPage"));
        Assert.Null(Client.Find("AlertRedNotePage"));
    }

    [Fact]
    public void AReturnInTheLobbyStaysOnTheHomePageAndASecondDropShowsTheAlertAgain()
    {
        using (var client = LoggedIn(Script("reconnect.txt"), "Roulette"))
        {
            DropAndReturn(client);
            Assert.Equal("CStateHome", UpdateManager.CurState);
            Assert.NotNull(Client.Find("UIHomePage"));
            DropAndReturn(client);
        }
    }

    [Fact]
    public void AReturnAtATableAsksForItsRoomAgainAndShowsTheServersRoom()
    {
        using (var client = LoggedIn(Script("reconnect.txt"), "Roulette"))
        {
            Client.Click("Roulette");
            client.RunUntil(() => Client.Text("Periode") == "1024");
            DropAndReturn(client);
            Assert.True(client.Server.Has("recv: {\"cmd\":51}"));
            Assert.Equal("CStateGame", UpdateManager.CurState);
            Assert.Equal("1025", Client.Text("Periode"));
        }
    }

    [Fact]
    public void AGapAtTheLotteryTableReconnectsAndEndsBackAtTheTableWithTheServersRoom()
    {
        using (var client = LoggedIn(Script("game40.txt").Replace("on 9:1#2 reply", "on 9:1#1 reply"), "Lottery"))
        {
            Client.Click("Lottery");
            client.RunUntil(() => Client.Find("gameMiddle") != null && Client.Find("gameMiddle").transform.childCount > 0);
            foreach (var (path, option) in new[] { ("dropDown", "SHIO"), ("Item0/type", "Dragon") })
            {
                Dropdown drop = Client.Find(path).GetComponent<Dropdown>();
                drop.value = drop.options.FindIndex(o => o.text == option);
                client.Run(0.1f);
            }
            foreach (string key in new[] { "Item0/payBet", "Key2", "Submit" }) Client.Click(key);
            client.RunUntil(() => client.Server.Has("recv: {\"cmd\":51}") && Client.Text("mDrawText") == "2024-06-02  #2406012");
            Assert.Equal("CStateGame", UpdateManager.CurState);
        }
    }
}
