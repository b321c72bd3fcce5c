/*
 * Checks Game21 against a server script. The room message seeds the table's state and message
 * sequence (logicSeq 5), and each test adds replies such as Spin's result. Taps and holds are
 * driven on the spin button, and the server's log of received messages, counted by Sent, shows
 * what the table asked for and how often.
 */
using System.Linq;
using UnityEngine.EventSystems;
using Xunit;

// Game21, Birds Party, against the server stand-in: entering from the lobby, the bet, spins, auto-spin, the free
// game, the level change, leaving; and the rules the table keeps (the message sequence, the bet's wrap).
public class Game21Tests
{
    /// <summary>
    /// The room brings logicSeq 5, bets 10, 20 and 50, stage 1 and period P-100. A bet change
    /// (9:10) is answered with logicSeq 6 and bet 20, and leaving (32) with itself.
    /// </summary>
    const string Table = "on 50 reply {\"cmd\":50}\n" +
        "on 1 reply {\"cmd\":1,\"body\":{\"result\":true,\"data\":{\"id\":\"1001\",\"token\":\"t\",\"name\":\"player1\",\"coin\":50000}}}\n" +
        "on 1 reply {\"cmd\":3,\"body\":{\"gamelist\":[]}}\n" +
        "on 28 reply {\"cmd\":28,\"body\":{\"result\":true,\"gameid\":\"21\",\"roomid\":\"2101\",\"roomInfo\":{\"roomId\":\"2101\",\"fixRoomPrivate\":\"{\\\"logicSeq\\\":5,\\\"roomType\\\":1,\\\"betCnt\\\":10,\\\"stageInfo\\\":{\\\"curStage\\\":1,\\\"curStageSymbol\\\":3,\\\"curStageSymbolCnt\\\":2,\\\"curStageSymbolTotal\\\":10},\\\"betArry\\\":[10,20,50],\\\"gameStatus\\\":1,\\\"playerState\\\":2,\\\"gameUniqueId\\\":\\\"P-100\\\"}\"},\"memberlist\":[{\"id\":\"1001\",\"name\":\"player1\",\"icon\":1,\"jetton\":50000}]}}\n" +
        "on 9:10 reply {\"cmd\":9,\"gameid\":\"21\",\"subcmd\":10,\"body\":{\"privatedata\":\"{\\\"logicSeq\\\":6,\\\"bet\\\":20}\"}}\n" +
        "on 32 reply {\"cmd\":32}\n";

    // A spin's result: two cascades winning 100 and 20 (the second's cell named by its place in the message); the round
    // moves to stage, with a free game when small.
    static string Spin(int stage, bool small)
    {
        // The reply's logicSeq 6 follows the room's 5. The win 120 is 100 + 20, and the balance
        // 50110 is 50000 − 10 + 120.
        return "on 9:1 reply {\"cmd\":9,\"gameid\":\"21\",\"subcmd\":1,\"body\":{\"privatedata\":\"{\\\"logicSeq\\\":6,\\\"lastStage\\\":1,\\\"curStage\\\":" + stage +
            ",\\\"iTotalWinScore\\\":120,\\\"curJetton\\\":50110,\\\"iBet\\\":10,\\\"bHaveSmallGame\\\":" + (small ? "true" : "false") +
            ",\\\"curStageSymbol\\\":3,\\\"curStageSymbolCnt\\\":8,\\\"curStageSymbolTotal\\\":10,\\\"periode\\\":\\\"P-101\\\",\\\"allSymbol\\\":[{\\\"posx\\\":0,\\\"posy\\\":0,\\\"symbol\\\":3},{\\\"posx\\\":0,\\\"posy\\\":1,\\\"symbol\\\":1},{\\\"posx\\\":1,\\\"posy\\\":0,\\\"symbol\\\":2},{\\\"posx\\\":1,\\\"posy\\\":1,\\\"symbol\\\":1}]," +
            "\\\"delInfo\\\":[{\\\"winScore\\\":100,\\\"allPoint\\\":[{\\\"posx\\\":0,\\\"posy\\\":0},{\\\"posx\\\":1,\\\"posy\\\":0}]},{\\\"winScore\\\":20,\\\"allPoint\\\":[{\\\"posx\\\":1,\\\"posy\\\":1}]}]}\"}}\n";
    }

    static Client AtTheTable(string script)
    {
        // An empty script adds nothing to the table script, as the room-only tests pass "".
        var client = new Client(Table + script);
        client.RunUntil(() => NetManager.GetConnectStatus() == ConnectStatus.enConnectStatus_Connected);
        Client.Type("mAccountInput", "player1");
        Client.Type("mPasswordInput", "secret");
        Client.Click("mLoginButton");
        client.RunUntil(() => Client.Find("BirdsParty") != null);
        Client.Click("BirdsParty");
        // Waits for the table's status text, then a few frames so the room message is drawn.
        client.RunUntil(() => Client.Find("UIGame21Root/m_UIScp/mStatusText") != null);
        client.Run(0.2f);
        return client;
    }

    /// <summary>
    /// Lines is filled from the process output handler, so it is read under the same lock.
    /// </summary>
    static int Sent(Client client, string what) { lock (client.Server.Lines) return client.Server.Lines.Count(l => l.StartsWith("recv: ") && l.Contains(what)); }

    [Fact]
    public void EnteringShowsTheRoomsTableAndTheBetChangesThroughTheServer()
    {
        using (var client = AtTheTable(""))
        {
            Assert.Equal("LEVEL 1", Client.Text("m_UIScp/mStatusText"));
            Assert.Equal("P-100", Client.Text("m_UIScp/mPeriodeText"));
            Assert.Equal("50,000", Client.Text("m_PlayerInfoScp/mMoneyText"));
            // The current bet is marked in brackets in the bet menu.
            Assert.Equal("[10]", Client.Text("mBetMenu/Bet0/Text"));
            Client.Click("m_UIScp/mBetAddButton");
            client.RunUntil(() => Client.Text("m_UIScp/mBetText") == "20");
            // One bet request carrying 20 went out; the label changes only once the reply arrives.
            Assert.Equal(1, Sent(client, "\"subcmd\":10,\"body\":{\"privatedata\":\"{\\\"bet\\\":20}\"}"));
            Assert.Equal("[20]", Client.Text("mBetMenu/Bet1/Text"));
        }
    }

    [Fact]
    public void ASpinDropsTheBoardAndShowsTheWinAndTheBalance()
    {
        using (var client = AtTheTable(Spin(1, false)))
        {
            Client.Click("m_SpinButtonScp");
            client.RunUntil(() => Client.Text("m_PlayerInfoScp/mMoneyText") == "50,110");
            // One click sends exactly one spin request.
            Assert.Equal(1, Sent(client, "\"subcmd\":1,"));
            Assert.Equal("120", Client.Text("m_UIScp/mWinText"));
            Assert.Equal("10", Client.Text("m_PlayerInfoScp/mBetText"));
            Assert.Equal("1 |  |  | ", Client.Text("m_MidSpriteScp/mBoardText"));
            Assert.Equal("SPIN", Client.Text("m_SpinButtonScp/mStatusText"));
        }
    }

    [Fact]
    public void HoldingSpinAutoSpinsUntilLetGo()
    {
        using (var client = AtTheTable(Spin(1, false)))
        {
            var press = new PointerEventData(EventSystem.current);
            ExecuteEvents.Execute(Client.Find("m_SpinButtonScp"), press, ExecuteEvents.pointerDownHandler);
            // A press held without release keeps spinning: two requests within 8 seconds, with the
            // status showing AUTO.
            client.RunUntil(() => Sent(client, "\"subcmd\":1,") == 2, 8f);
            Assert.Equal("AUTO", Client.Text("m_SpinButtonScp/mStatusText"));
            ExecuteEvents.Execute(Client.Find("m_SpinButtonScp"), press, ExecuteEvents.pointerUpHandler);
            client.Run(5f);
            // After release, 5 more seconds bring no third request.
            Assert.Equal(2, Sent(client, "\"subcmd\":1,"));
        }
    }

    [Fact]
    public void LetGoInThePauseBetweenAutoSpinsATapSpinsAgain()
    {
        using (var client = AtTheTable(Spin(1, false)))
        {
            var press = new PointerEventData(EventSystem.current);
            ExecuteEvents.Execute(Client.Find("m_SpinButtonScp"), press, ExecuteEvents.pointerDownHandler);
            // Released just after the first result lands, in the pause before the next auto-spin.
            client.RunUntil(() => Client.Text("m_PlayerInfoScp/mMoneyText") == "50,110", 8f);
            ExecuteEvents.Execute(Client.Find("m_SpinButtonScp"), press, ExecuteEvents.pointerUpHandler);
            client.Run(2f);
            Assert.Equal("SPIN", Client.Text("m_SpinButtonScp/mStatusText"));
            Client.Click("m_SpinButtonScp");
            // Two taps in a row send only one more spin, making 2 with the first; the second tap
            // falls while that spin runs.
            Client.Click("m_SpinButtonScp");
            client.Run(1f);
            Assert.Equal(2, Sent(client, "\"subcmd\":1,"));
        }
    }

    [Fact]
    public void AWonFreeGameStartsItsFreeSpins()
    {
        using (var client = AtTheTable(Spin(1, true)))
        {
            Client.Click("m_SpinButtonScp");
            // A result with bHaveSmallGame true switches the status to FREE GAME and then sends
            // one free-spin request (sub 2).
            client.RunUntil(() => Client.Text("m_UIScp/mStatusText") == "FREE GAME", 15f);
            client.RunUntil(() => Sent(client, "\"subcmd\":2,") == 1, 10f);
        }
    }

    [Fact]
    public void ReachingTheNextStageChangesTheLevel()
    {
        using (var client = AtTheTable(Spin(2, false)))
        {
            Client.Click("m_SpinButtonScp");
            // A result whose curStage is 2 changes the level label.
            client.RunUntil(() => Client.Text("m_UIScp/mStatusText") == "LEVEL 2", 10f);
        }
    }

    [Fact]
    public void LeavingAsksFirstThenGoesBackToTheLobby()
    {
        using (var client = AtTheTable(""))
        {
            Client.Click("m_UIScp/mBackButton");
            client.Run(0.1f);
            // The back button first asks; nothing is sent until the player answers yes.
            Assert.Equal("Leave the table?", Client.Text("UIMessageBoxPage/mContentText"));
            Client.Click("UIMessageBoxPage/mYesButton");
            client.RunUntil(() => UpdateManager.CurState == "CStateHome");
            // Yes sends leave (command 32) once and returns to the home state.
            Assert.Equal(1, Sent(client, "{\"cmd\":32}"));
        }
    }

    [Fact]
    public void BackFromTheTableTheSlotRoomShowsItsCardsWhichEnterAgain()
    {
        // The extra command 35 reply lists game 21 in the slot room.
        using (var client = AtTheTable("on 35 reply {\"cmd\":35,\"gamelist\":[{\"gameId\":\"21\",\"playerCnt\":3,\"privateData\":\"\"}]}\n"))
        {
            Client.Click("m_UIScp/mBackButton");
            client.Run(0.1f);
            Client.Click("UIMessageBoxPage/mYesButton");
            client.RunUntil(() => Client.Find("UIHomePage/Games/Slots") != null);
            Client.Click("Slots");
            client.RunUntil(() => Client.Find("List/Carousel/Content/21/Open") != null);
            client.Run(0.5f);
            // Coming back to the room list does not enter again: command 28 has still gone out
            // only once.
            Assert.Equal(1, Sent(client, "{\"cmd\":28,"));
            Client.Click("List/Carousel/Content/21/Title");
            Client.Click("List/Carousel/Content/21/Title");
            // Two clicks on the card's title enter the room again, a second command 28.
            client.RunUntil(() => Sent(client, "{\"cmd\":28,") == 2);
        }
    }

    [Fact]
    public void AGapInTheMessageSequenceAsksForAResync()
    {
        // One message after the first is received, the server pushes sub 11 with logicSeq 40 where
        // 6 would follow 5.
        using (var client = AtTheTable("after 1 send {\"cmd\":9,\"gameid\":\"21\",\"subcmd\":11,\"body\":{\"privatedata\":\"{\\\"logicSeq\\\":40,\\\"allPacketJetton\\\":1}\"}}\n"))
        {
            // The gap makes the table ask for a resync (command 51) instead of applying the
            // message, so the balance stays 50,000.
            client.RunUntil(() => Sent(client, "{\"cmd\":51}") == 1, 8f);
            Assert.Equal("50,000", Client.Text("m_PlayerInfoScp/mMoneyText"));
        }
    }

    [Fact]
    public void TheSideButtonsWrapAroundTheBets()
    {
        using (var client = AtTheTable(""))
        {
            Client.Click("m_UIScp/mBetSubButton");
            client.RunUntil(() => Sent(client, "\"subcmd\":10,") == 1);
            // From the first bet of 10, minus wraps round to the last, 50.
            Assert.Equal(1, Sent(client, "{\\\"bet\\\":50}"));
        }
    }
}
