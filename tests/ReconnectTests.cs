using System;
using System.IO;
using Xunit;

// Reconnecting through the real socket: the server stand-in stops and starts again on its port (scripts/reconnect.txt);
// the client shows the network error, connects again, logs in again (cmd 52) and is back where it was (giving up: LoginTests).
public class ReconnectTests
{
    /// <summary>
    /// Walks up from the build folder to the one with Program.sln, as LobbyTests does.
    /// </summary>
    static string Script(string name)
    {
        string root = AppContext.BaseDirectory;
        while (!File.Exists(Path.Combine(root, "Program.sln"))) root = Directory.GetParent(root).FullName;
        return File.ReadAllText(Path.Combine(root, "stubs/GameServer/scripts", name));
    }

    static Client LoggedIn(string script, string button)
    {
        var client = new Client(script);
        client.RunUntil(() => NetManager.GetConnectStatus() == ConnectStatus.enConnectStatus_Connected);
        Client.Type("mAccountInput", "player1");
        Client.Type("mPasswordInput", "secret");
        Client.Click("mLoginButton");
        // The given object appearing marks the end of the login.
        client.RunUntil(() => Client.Find(button) != null);
        return client;
    }

    // Stops the server until the network page and the alert show, starts it again and waits for the login again
    // and longer than the client waits for its reply.
    static void DropAndReturn(Client client, string script = null)
    {
        client.Server.Stop();
        client.RunUntil(() => Client.Find("UINetworkPage") != null && Client.Text("AlertRedNotePage/Text") == "Network error");
        // The new server listens on the same port, so the client finds it at the address it had.
        client.Server = new GameServer(script ?? Script("reconnect.txt"), client.Server.Port);
        // "send:" lines are what the server sent, so this waits for the reply to the client's cmd
        // 52.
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
            // The room shows 1024 before the drop and 1025 from the room asked for again.
            client.RunUntil(() => Client.Text("Periode") == "1024");
            DropAndReturn(client);
            Assert.True(client.Server.Has("recv: {\"cmd\":51}"));
            Assert.Equal("CStateGame", UpdateManager.CurState);
            Assert.Equal("1025", Client.Text("Periode"));
        }
    }

    [Fact]
    public void AReturnAtATexasTableRebuildsItFromTheServersRoom()
    {
        // game4.txt's login back at the Texas table, without its hand; the room asked for again has Alice at 9,999
        string enter = Array.Find(Script("game4.txt").Split('\n'), l => l.StartsWith("on 28 "));
        // Every "on" line of game4.txt, a cmd 52 reply, and the cmd 28 entry replayed as the cmd
        // 51 reply. If game4.txt has no "on 28 " line, enter is null and Replace throws.
        string script = string.Join("\n", Array.FindAll(Script("game4.txt").Split('\n'), l => l.StartsWith("on "))) +
            "\non 52 reply {\"cmd\":52,\"body\":{\"result\":true,\"errmsg\":\"\"}}\n" +
            enter.Replace("on 28 ", "on 51 ").Replace("\"result\":true,", "\"result\":true,\"isReconnect\":true,").Replace("\"jetton\":8000", "\"jetton\":9999") + "\n";
        using (var client = LoggedIn(script, "Seat1/mPokerRootObj/Game/mChipsText"))
        {
            // 8,000 is the jetton of the first entry, before the drop.
            Assert.Equal("8,000", Client.Text("Seat1/mPokerRootObj/Game/mChipsText"));
            DropAndReturn(client, script);
            client.RunUntil(() => Client.Text("Seat1/mPokerRootObj/Game/mChipsText") == "9,999");
        }
    }
}
