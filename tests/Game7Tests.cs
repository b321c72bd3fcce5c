/*
 * Drives the Roulette game client end to end. Each test builds a newline-separated script of "on
 * <command> reply <message>" lines; the server answers a command, or a game message's cmd:subcmd,
 * with every line under that key. AtTable logs in, opens the room and waits for the table. The
 * tests then click, press or tilt the scene, run frames until the UI or the server log shows the
 * effect, and check both. The helpers shape the nested JSON: a game message carries its body as a
 * JSON string, so it is serialized twice.
 */
using System.Linq;
using System.Text.Json;
using Game7;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

// Game7, the number roulette, entered from the lobby's Roulette button against the game server stand-in: its tables,
// the bets, the round, the data pages, the keypad, leaving and the resync.
public class Game7Tests
{
    /// <summary>
    /// The login script has two lines keyed on 1, so the login request is answered with both the
    /// account reply and the game list that puts the Roulette button in the lobby.
    /// </summary>
    const string Login = "on 50 reply {\"cmd\":50}\n" +
        "on 1 reply {\"cmd\":1,\"body\":{\"result\":true,\"errmsg\":\"\",\"data\":{\"id\":\"1001\",\"token\":\"t-1001\",\"name\":\"player1\",\"coin\":50000}}}\n" +
        "on 1 reply {\"cmd\":3,\"body\":{\"gamelist\":[{\"gameid\":\"7\",\"name\":\"Roulette\"}]}}\n";
    /// <summary>
    /// Opens with a closing brace because Room leaves the nowPlayer object open after the jetton.
    /// Betting status is 1 and nobody has confirmed a bet.
    /// </summary>
    const string Betting = "},'gameStatus':1,'allConfirmBetLists':[]";
    /// <summary>
    /// A straight bet (type 0) of 1,000 on number 7. Most scripts echo it back as the server's copy
    /// of a placed bet.
    /// </summary>
    const string Bet7 = "{'betType':0,'betStart':7,'betCount':1000}";
    /// <summary>
    /// The result for player 1001 after a confirmed 1,000 on 7: 49,000 left and a net win of
    /// 35,000, the straight odds of 35 times 1,000.
    /// </summary>
    const string Paid7 = "'ball':7,'nowPlayer':{'playerid':'1001','nickName':'player1','confirmBet':1000,'bet':1000,'totalJetton':49000,'winLose':35000}";

    // A game message of game 7; the body is written with ' for ".
    static string Game(int sub, string body)
    {
        // privatedata is a JSON string, not an object. The body is first turned into valid JSON by
        // swapping quotes, then serialized again so it nests as an escaped string.
        return "{\"cmd\":9,\"gameid\":\"7\",\"subcmd\":" + sub + ",\"body\":{\"privatedata\":" + JsonSerializer.Serialize(body.Replace('\'', '"')) + "}}";
    }

    // The room-enter reply: a room of that type (2, 3, 4) and its round at that sequence number; "status" ends the player
    // (his bets) and goes on with the round (its state, everyone's bets).
    static string Room(int roomtype, string status, int seq = 1, bool reconnect = false, string round = "1024", int jetton = 50000)
    {
        // Index i of odds, blindMinLists and blindMaxLists belongs to bet type i. For example,
        // type 0 (straight) pays 35 with limits 100 to 5,000, and type 1 pays 1 with limits 100 to
        // 50,000. The status string closes nowPlayer itself, and the trailing two braces close
        // gameStatus and the info object.
        string info = ("{'blindMin':100,'blindMax':100000,'blindShow':[100,500,1000,5000,10000],'odds':[35,1,1,1,2,2,9,3,3]," +
            "'blindMinLists':[100,100,100,100,100,100,100,100,100],'blindMaxLists':[5000,50000,50000,50000,20000,20000,10000,10000,10000]," +
            "'gameStatus':{'logicSeq':" + seq + ",'gameUniqueId':'" + round + "','curOpRemainSec':30000,'vedioAddress':'rtmp://127.0.0.1/live/7','nowPlayer':{'playerNickName':'player1','playerid':'1001','jetton':" + jetton +
            status + "}}").Replace('\'', '"');
        // The room info is serialized as a string into fixRoomPrivate, so the client parses it a
        // second time.
        return "{\"cmd\":28,\"body\":{\"result\":true,\"gameid\":\"7\",\"roomid\":\"701\",\"isReconnect\":" + (reconnect ? "true" : "false") +
            ",\"roomInfo\":{\"roomId\":\"701\",\"roomtype\":" + roomtype + ",\"fixRoomPrivate\":" + JsonSerializer.Serialize(info) + "}}}";
    }

    // Logs in, clicks Roulette on the home page and waits for the table of that room (betting open by default).
    static Client AtTable(string script, int roomtype = 3, string status = Betting, int jetton = 50000)
    {
        // The room reply is keyed on 28, the room-enter request the Roulette click sends. The
        // test's own script follows it.
        var client = new Client(Login + "on 28 reply " + Room(roomtype, status, jetton: jetton) + "\n" + script);
        // The typing and clicking below only work once the network reports a connection.
        client.RunUntil(() => NetManager.GetConnectStatus() == ConnectStatus.enConnectStatus_Connected);
        Client.Type("mAccountInput", "player1");
        Client.Type("mPasswordInput", "secret");
        Client.Click("mLoginButton");
        client.RunUntil(() => Client.Find("Roulette") != null);
        Client.Click("Roulette");
        // Waiting for the round number also proves the room info was parsed, because Periode shows
        // gameUniqueId.
        client.RunUntil(() => Client.Find("Periode") != null && Client.Text("Periode") == "1024");
        return client;
    }

    // The bodies of the game messages sent with that sub-command.
    static string[] Sent(Client client, int sub)
    {
        // The server appends to Lines from its own side, so the list is locked while it is read.
        // Substring(6) drops the "recv: " prefix before parsing.
        lock (client.Server.Lines)
            return client.Server.Lines.Where(l => l.StartsWith("recv: {\"cmd\":9,")).Select(l => JsonDocument.Parse(l.Substring(6)).RootElement)
                .Where(m => m.GetProperty("subcmd").GetInt32() == sub).Select(m => m.GetProperty("body").GetProperty("privatedata").GetString()).ToArray();
    }

    // The texts of a row of a page's list.
    static string Row(string content, int row)
    {
        // GetComponentsInChildren walks the row depth first, so the texts come out in hierarchy
        // order, for example "Straight|1 : 35".
        return string.Join("|", Client.Find(content).transform.GetChild(row).GetComponentsInChildren<Text>().Select(t => t.text));
    }

    /// <summary>
    /// Sends a raw pointer down or up with no click, for areas that react to being held.
    /// </summary>
    static void Press(string path, bool down)
    {
        // ExecuteHierarchy starts at the found object and climbs to the first parent that handles
        // the event, so a path to a child still reaches the area's handler.
        var data = new PointerEventData(EventSystem.current);
        if (down)
            ExecuteEvents.ExecuteHierarchy(Client.Find(path), data, ExecuteEvents.pointerDownHandler);
        else
            ExecuteEvents.ExecuteHierarchy(Client.Find(path), data, ExecuteEvents.pointerUpHandler);
    }

    [Theory]
    [InlineData(2, "Item24", 24, "Roulette 24")]
    [InlineData(3, "Item36", 36, "Roulette 36")]
    [InlineData(4, "Item50", 50, "Roulette 50")]
    public void EachRoomTypeLaysOutItsTable(int roomtype, string item, int numbers, string title)
    {
        using (var client = AtTable("", roomtype))
        {
            Assert.Equal(title, Client.Text("TextInfo/Title"));
            // Only the prefab matching the room type may exist; the other two must not be in the
            // scene.
            Assert.Equal(new[] { item }, new[] { "Item24", "Item36", "Item50" }.Where(n => Client.Find(n) != null));
            // Counts the number buttons, whose names start with N. On the 50 table, for example,
            // N0 through N49 give 50.
            Assert.Equal(numbers, Client.Find(item + "/H/Cloth").GetComponentsInChildren<Button>().Count(b => b.name.StartsWith("N")));
            // The table opens in its landscape H layout, so the portrait V layout has not been
            // built.
            Assert.Null(Client.Find(item + "/V"));
            Assert.Equal("50,000", Client.Text("TextInfo/Chips"));
            Assert.Equal("Straight|1 : 35", Row("Payout/H/Viewport/Content", 0));
            var video = Client.Find("LiveStream/Player").GetComponent<UMP.UniversalMediaPlayer>();
            Assert.True(video.IsPlaying);
            Assert.Equal("rtmp://127.0.0.1/live/7", video.Path);
        }
    }

    /// <summary>
    /// Each area becomes a betType:betStart pair. On the 36 table, Red is 1:1, Black 1:2, Big 2:19,
    /// Odd 3:1, Dozen2 4:13 and Col3 5:3. On the 50 table, N0 is sent as 0:50.
    /// </summary>
    [Theory]
    [InlineData(3, "N7 Red Black Big Odd Dozen2 Col3", "0:7 1:1 1:2 2:19 3:1 4:13 5:3")]
    [InlineData(4, "N0 N49 Small Even Head3 BigEven SmallOdd", "0:50 0:49 2:1 3:2 6:30 7:26 8:1")]
    public void EachKindOfAreaSendsItsBetWithTheChosenChip(int roomtype, string areas, string bets)
    {
        using (var client = AtTable("", roomtype))
        {
            // Chip2 is worth 500, which every sent bet must carry.
            Client.Click("Chip2");
            foreach (string area in areas.Split(' '))
                Client.Click(area);
            // With no script, nothing is echoed back, so the test waits for all seven outgoing
            // subcommand-1 messages instead.
            client.RunUntil(() => Sent(client, 1).Length == 7);
            var sent = Sent(client, 1).Select(b => JsonDocument.Parse(b).RootElement);
            Assert.Equal(bets, string.Join(" ", sent.Select(b => b.GetProperty("betType").GetInt32() + ":" + b.GetProperty("betStart").GetInt32())));
            Assert.All(sent, b => Assert.Equal(500, b.GetProperty("betCount").GetInt64()));
        }
    }

    [Fact]
    public void HoldingAnAreaShowsItsLimitsAndOddsAndTheNumbersItCovers()
    {
        using (var client = AtTable(""))
        {
            // Red is bet type 1. From Room's lists that gives min 100, max 50,000 shown as 50K,
            // and odds 1 shown as 1:1. Number 1 is red and lit, number 2 is not.
            Press("Red", true);
            Assert.Equal("100 50K 1:1", Client.Text("FloatingBox/Box/Min") + " " + Client.Text("FloatingBox/Box/Max") + " " + Client.Text("FloatingBox/Box/Odds"));
            Assert.Equal("area_blue", Client.Find("N1/Light").GetComponent<Image>().sprite.name);
            Assert.Null(Client.Find("N2/Light").GetComponent<Image>().sprite);
            // Releasing the area removes the box and clears the highlight sprite.
            Press("Red", false);
            Assert.Null(Client.Find("FloatingBox/Box"));
            Assert.Null(Client.Find("N1/Light").GetComponent<Image>().sprite);
        }
    }

    [Fact]
    public void DoubleUndoClearRepeatAndConfirmChangeTheBetsAndABetErrorShowsItsTip()
    {
        // Every request is answered with the server's view of the bets. Double comes back as 2,000
        // on 7, Undo as 1,000, Clear as an empty reply, and Repeat (subcommand 5) as subcommand 16
        // carrying an error text.
        string script = "on 9:1 reply " + Game(1, "{'logicSeq':1,'playerid':'1001','bet':" + Bet7 + ",'totalJetton':50000}") + "\n" +
            "on 9:6 reply " + Game(6, "{'logicSeq':1,'playerid':'1001','errorMsg':'','newBetLists':[{'betType':0,'betStart':7,'betCount':2000}]}") + "\n" +
            "on 9:3 reply " + Game(3, "{'logicSeq':1,'playerid':'1001','newBetLists':[" + Bet7 + "]}") + "\n" +
            "on 9:4 reply " + Game(4, "{'logicSeq':1,'playerid':'1001'}") + "\n" +
            "on 9:5 reply " + Game(16, "{'logicSeq':1,'errorMsg':'No bets in your last round'}") + "\n" +
            "on 9:2 reply " + Game(2, "{'logicSeq':1,'playerid':'1001','betConfirm':[" + Bet7 + "]}") + "\n";
        using (var client = AtTable(script))
        {
            Client.Click("Chip3");
            Client.Click("N7");
            // Bets show only once the server echoes them. 1,000 is shown in K form on the area.
            client.RunUntil(() => Client.Text("N7/Unconfirmed") == "1K");
            Client.Click("Double");
            client.RunUntil(() => Client.Text("TotalBet") == "2,000");
            Client.Click("Undo");
            client.RunUntil(() => Client.Text("TotalBet") == "1,000");
            Client.Click("Clear");
            // After Clear the total is 0 and the area's unconfirmed label is empty.
            client.RunUntil(() => Client.Text("TotalBet") == "0");
            Assert.Equal("", Client.Text("N7/Unconfirmed"));
            Client.Click("Repeat");
            client.RunUntil(() => Client.Find("Prompt/Text") != null);
            Assert.Equal("No bets in your last round", Client.Text("Prompt/Text"));
            Client.Click("N7");
            client.RunUntil(() => Client.Text("N7/Unconfirmed") == "1K");
            Client.Click("Confirm");
            // Confirm moves the 1,000 to the confirmed label and takes it off the chips: 50,000 -
            // 1,000 = 49,000. Confirm then stays disabled.
            client.RunUntil(() => Client.Text("ConfirmBet") == "1,000");
            Assert.Equal("1K", Client.Text("N7/Confirmed"));
            Assert.Equal("49,000", Client.Text("Chips"));
            Assert.False(Client.Find("Confirm").GetComponent<Button>().interactable);
        }
    }

    [Fact]
    public void TheRoundStopsBetsDrawsTheBallLightsTheWinningAreasAndPays()
    {
        // Three extra lines follow the confirm reply under the same 9:2 key. They close betting,
        // start the draw and pay, with logicSeq rising 2, 3, 4 so no gap is seen.
        string script = "on 9:1 reply " + Game(1, "{'logicSeq':1,'playerid':'1001','bet':" + Bet7 + ",'totalJetton':50000}") + "\n" +
            "on 9:2 reply " + Game(2, "{'logicSeq':1,'playerid':'1001','betConfirm':[" + Bet7 + "]}") + "\n" +
            "on 9:2 reply " + Game(9, "{'logicSeq':2,'gameStatus':2,'gameUniqueId':'1024'}") + "\n" +
            "on 9:2 reply " + Game(10, "{'logicSeq':3,'gameStatus':3,'gameUniqueId':'1024'}") + "\n" +
            "on 9:2 reply " + Game(7, "{'logicSeq':4," + Paid7 + ",'winBet':[{'betType':0,'winJetton':36000}]}") + "\n";
        using (var client = AtTable(script))
        {
            Client.Click("Chip3");
            Client.Click("N7");
            client.RunUntil(() => Client.Text("N7/Unconfirmed") == "1K");
            Client.Click("Confirm");
            client.RunUntil(() => Client.Find("Result/Panel/Ball") != null);
            // Gives the result animation time to finish before its texts are read.
            client.Run(1f);
            Assert.Equal("7", Client.Text("Result/Panel/Ball"));
            Assert.Equal("+35,000", Client.Text("Result/Panel/WinLose"));
            Assert.NotNull(Client.Find("Result/Panel/Win"));
            // The chips shown are totalJetton plus the winning bet's return: 49,000 + 36,000 =
            // 85,000.
            Assert.Equal("85,000", Client.Text("TextInfo/Chips"));
            Assert.Null(Client.Find("BetButtons"));
            Assert.NotNull(Client.Find("FrameH"));
            // A lit area holds a "Neibu" object two levels below the area, so the grandparent's
            // name identifies the area. Ball 7 lights N7, Red, Small, Odd, Col1 and Dozen1.
            string[] lit = Client.Find("Item36/H/Cloth").GetComponentsInChildren<Transform>().Where(t => t.name == "Neibu").Select(t => t.parent.parent.name).ToArray();
            Assert.Equal(new[] { "N7", "Red", "Small", "Odd", "Col1", "Dozen1" }.OrderBy(n => n), lit.OrderBy(n => n));
        }
    }

    [Fact]
    public void TheDataPagesShowTheHistoryARoundsDetailTheStatisticsTheLimitsAndThePayouts()
    {
        // The history request (subcommand 14) gets both the history list and the ball statistics.
        // Round 1024 has roomType 4, so its row is titled Roulette 50.
        string script = "on 9:14 reply " + Game(14, "{'his':[{'periode':'1023','type':'Lose','amount':-500,'finalJetton':50000,'historyUniqueId':88,'gameId':'7','roomType':3}," +
                "{'periode':'1024','type':'Win','amount':35000,'finalJetton':85000,'historyUniqueId':89,'gameId':'7','roomType':4}]}") + "\n" +
            "on 9:14 reply " + Game(13, "{'bigBallList':{'evenLists':[1,0,1,0,0],'bigLists':[0,1,1,0,0],'balls':[12,7,30,5,7]}}") + "\n" +
            "on 9:15 reply " + Game(15, "{'betLists':[" + Bet7 + "],'ball':7,'gameId':'7'}") + "\n";
        using (var client = AtTable(script))
        {
            Client.Click("Data/History");
            // The entry with historyUniqueId 89 is listed first, and rows are named after that id.
            client.RunUntil(() => Client.Find("History/H/Viewport/Content/89") != null);
            Assert.Equal("89", Client.Find("History/H/Viewport/Content").transform.GetChild(0).name);
            Assert.Equal("Roulette 50|1024|Win|35,000|85,000", Row("History/H/Viewport/Content", 0));
            Client.Click("History/H/Viewport/Content/89");
            client.RunUntil(() => Client.Find("HistoryDetail/Panel/Content/Item(Clone)") != null);
            // Clicking a row asks for its detail by that id alone.
            Assert.Equal("{\"historyUniqueId\":89}", Sent(client, 15).Single());
            Assert.Equal("1024 Win", Client.Text("HistoryDetail/Panel/Title"));
            Assert.Equal("Straight 7|1,000", Row("HistoryDetail/Panel/Content", 0));
            Client.Click("Data/Statistic");
            Assert.Equal("12 7 30 5 7", Client.Text("Statistic/Balls"));
            // evenLists holds two ones among five results and bigLists holds two ones. The texts
            // read "2 : 3" for even to odd and "3 : 2" for small to big.
            Assert.Equal("2 : 3", Client.Text("Statistic/EvenOdd"));
            Assert.Equal("3 : 2", Client.Text("Statistic/SmallBig"));
            Client.Click("Data/Limit");
            // Switching pages removes the previous page's panel.
            Assert.Null(Client.Find("DataBase/Statistic"));
            // The straight limit of 100 to 5,000 is shown with 5,000 abbreviated as 5K.
            Assert.Equal("Straight|100 - 5K", Row("Limit/H/Viewport/Content", 0));
            Client.Click("Data/Payout");
            Assert.Equal("Straight|1 : 35", Row("Payout/H/Viewport/Content", 0));
            Assert.NotNull(Client.Find("Data/Payout/Select"));
        }
    }

    [Fact]
    public void TheKeypadEntersACustomChip()
    {
        using (var client = AtTable(""))
        {
            Client.Click("ChipCustom");
            Client.Click("InputChips/Ok");
            // OK with nothing typed only shows the prompt and keeps the keypad open.
            Assert.Equal("Please enter an amount", Client.Text("Prompt/Text"));
            foreach (string key in new[] { "2", "5", "0", "0", "Delete" })
                Client.Click("InputChips/" + key);
            // The keys type 2500, and Delete removes the last digit, leaving 250.
            Assert.Equal("250", Client.Text("InputChips/Num"));
            Client.Click("InputChips/Ok");
            Assert.Null(Client.Find("InputChips"));
            Assert.Equal("250", Client.Text("ChipCustom/Label"));
            Client.Click("N7");
            client.RunUntil(() => Sent(client, 1).Length == 1);
            // The custom value becomes the chip, so the bet carries 250.
            Assert.Equal("{\"betType\":0,\"betStart\":7,\"betCount\":250}", Sent(client, 1)[0]);
        }
    }

    [Fact]
    public void LeavingGoesBackToTheLobbyWithTheChips()
    {
        // cmd 32 is answered first by the leave notice (subcommand 12) with the player's jetton,
        // then by the plain leave reply.
        string script = "on 32 reply " + Game(12, "{'levelPlayerId':'1001','result':true,'jetton':85000,'reason':'0'}") + "\n" +
            "on 32 reply {\"cmd\":32,\"body\":{\"result\":true}}\n";
        using (var client = AtTable(script))
        {
            Client.Click("Leave");
            Assert.Equal("Leave the table?", Client.Text("Box/Panel/Content"));
            Client.Click("Box/Panel/Ok");
            client.RunUntil(() => UpdateManager.CurState == "CStateHome");
            Assert.True(client.Server.Has("recv: {\"cmd\":32}"));
            // The account's coin is taken from the leave notice's jetton.
            Assert.Equal(85000, LoginManager.GetInstance().GetAccountBaseInfo().coin);
            // The game root is only gone a frame later, so a short run is needed before checking.
            client.Run(0.1f);
            Assert.Null(UIGame7Root.Instance);
            Assert.NotNull(Client.Find("Roulette"));
        }
    }

    [Fact]
    public void AGapInTheSequenceAsksForTheRoomAgainAndRebuildsTheTable()
    {
        // The echo of the bet carries logicSeq 9 while the table is at 1. The client asks for the
        // room again (cmd 51) and gets a reconnect reply for round 1025 at sequence 9.
        string script = "on 9:1 reply " + Game(1, "{'logicSeq':9,'playerid':'1001','bet':" + Bet7 + ",'totalJetton':50000}") + "\n" +
            "on 51 reply " + Room(3, Betting, 9, true, "1025") + "\n";
        using (var client = AtTable(script))
        {
            Client.Click("Chip3");
            Client.Click("N7");
            client.RunUntil(() => Client.Text("Periode") == "1025");
            Assert.True(client.Server.Has("recv: {\"cmd\":51}"));
            // The rebuilt table drops the bet placed before the resync and takes the new sequence.
            Assert.Equal("", Client.Text("N7/Unconfirmed"));
            Assert.Equal(9, UIGame7Root.Instance.LogicSeq);
        }
    }

    [Fact]
    public void ABetBeyondThePlayersChipsOrTheAreasLimitsGivesItsTipAndIsNotSent()
    {
        // With 800 chips, a 1,000 chip is refused on Red. A 500 on Dozen1 then leaves 300, so a
        // 100 on N7 still fits. Only these two bets are sent.
        using (var client = AtTable("", 3, jetton: 800))
        {
            Client.Click("Chip3");
            Client.Click("Red");
            Assert.Equal("Not enough chips", Client.Text("Prompt/Text"));
            Client.Click("Chip2");
            Client.Click("Dozen1");
            Client.Click("Chip1");
            Client.Click("N7");
            client.Run(0.5f);
            Assert.Equal("{\"betType\":4,\"betStart\":1,\"betCount\":500}|{\"betType\":0,\"betStart\":7,\"betCount\":100}", string.Join("|", Sent(client, 1)));
        }
        using (var client = AtTable(""))
        {
            // Chip5 is worth 10,000, above the straight maximum of 5,000. It is refused before
            // sending.
            Client.Click("Chip5");
            Client.Click("N7");
            Assert.Equal("Bets on this area must be from 100 to 5K", Client.Text("Prompt/Text"));
            client.Run(0.5f);
            Assert.Empty(Sent(client, 1));
        }
    }

    [Fact]
    public void ConfirmAndDoubleAreRefusedWhileABetIsOutsideItsLimits()
    {
        // Both echoes answer the single N7 click. The table ends up with 30,000 on Red and 50 on
        // 7, which does not match the 100 that was sent.
        string script = "on 9:1 reply " + Game(1, "{'logicSeq':1,'playerid':'1001','bet':{'betType':1,'betStart':1,'betCount':30000},'totalJetton':50000}") + "\n" +
            "on 9:1 reply " + Game(1, "{'logicSeq':1,'playerid':'1001','bet':{'betType':0,'betStart':7,'betCount':50},'totalJetton':50000}") + "\n";
        using (var client = AtTable(script))
        {
            Client.Click("Chip1");
            Client.Click("N7");
            client.RunUntil(() => Client.Text("TotalBet") == "30,050");
            // Doubling would put 60,000 on Red, over its 50,000 maximum.
            Client.Click("Double");
            Assert.Equal("Bets on this area must be from 100 to 50K", Client.Text("Prompt/Text"));
            Client.Click("Confirm");
            // Confirm is refused because 50 on 7 is under the straight minimum of 100.
            Assert.Equal("Bets on this area must be from 100 to 5K", Client.Text("Prompt/Text"));
            client.Run(0.5f);
            // Neither the double (subcommand 6) nor the confirm (subcommand 2) reaches the server.
            Assert.Empty(Sent(client, 6));
            Assert.Empty(Sent(client, 2));
        }
    }

    [Theory]
    [InlineData("{'betType':0,'winJetton':36000}", "ROULETTE_LUCKYWIN")]
    [InlineData("{'betType':3,'winJetton':2000}", "ROULETTE_BETWIN")]
    public void AWinOnAKindPayingTenOrMorePlaysTheLuckyWin(string winBet, string sound)
    {
        // The result message answers a bet click. The table already holds a confirmed 1,000 on 7
        // from the status. Type 0 pays 35 and type 3 pays 1, so only the first plays the lucky-win
        // clip.
        string script = "on 9:1 reply " + Game(7, "{'logicSeq':2," + Paid7 + ",'winBet':[" + winBet + "]}") + "\n";
        using (var client = AtTable(script, 3, ",'confirmBetLists':[" + Bet7 + "]" + Betting))
        {
            Client.Click("Chip1");
            Client.Click("N8");
            client.RunUntil(() => Client.Find("Result/Panel") != null);
            // Sounds are played by AudioSources on the Boot object, so the clip names found there
            // show what played.
            Assert.Contains(sound, GameObject.Find("Boot").GetComponents<AudioSource>().Select(s => s.clip == null ? "" : s.clip.name));
        }
    }

    [Fact]
    public void ALostRoundWithoutWinBetsShowsTheLossAndLightsTheBall()
    {
        // A loss on ball 8 with no winBet list still shows the net -1,000 and the remaining 49,000
        // chips.
        string script = "on 9:1 reply " + Game(7, "{'logicSeq':2,'ball':8,'nowPlayer':{'playerid':'1001','nickName':'player1','confirmBet':1000,'bet':1000,'totalJetton':49000,'winLose':-1000}}") + "\n";
        using (var client = AtTable(script, 3, ",'confirmBetLists':[" + Bet7 + "]" + Betting))
        {
            Client.Click("Chip1");
            Client.Click("N8");
            client.RunUntil(() => Client.Find("Result/Panel") != null);
            client.Run(1f);
            Assert.Equal("-1,000", Client.Text("Result/Panel/WinLose"));
            Assert.Null(Client.Find("Result/Panel/Win"));
            Assert.Equal("49,000", Client.Text("TextInfo/Chips"));
            // Even with nothing won, the drawn number's area is lit.
            Assert.Contains(Client.Find("Item36/H/Cloth").GetComponentsInChildren<Transform>(), t => t.name == "Neibu" && t.parent.parent.name == "N8");
        }
    }

    [Fact]
    public void ABallOfZeroIsAResultToComeAndAnotherPlayersResultIsNotShown()
    {
        // The first result belongs to player 2002 and is ignored. The second, with ball 0, is the
        // player's, and it produces only a prompt. Both still advance the sequence to 3.
        string script = "on 9:1 reply " + Game(7, "{'logicSeq':2,'ball':7,'nowPlayer':{'playerid':'2002','confirmBet':1000,'winLose':35000},'winBet':[]}") + "\n" +
            "on 9:1 reply " + Game(7, "{'logicSeq':3,'ball':0,'nowPlayer':{'playerid':'1001','confirmBet':0},'winBet':[]}") + "\n";
        using (var client = AtTable(script))
        {
            Client.Click("Chip1");
            Client.Click("N7");
            client.RunUntil(() => Client.Find("Prompt/Text") != null);
            Assert.Equal("The result will be announced later", Client.Text("Prompt/Text"));
            Assert.Null(Client.Find("Result/Panel"));
            Assert.Equal(3, UIGame7Root.Instance.LogicSeq);
        }
    }

    [Fact]
    public void TheServersBallFiftyIsZeroOnTheFiftyTable()
    {
        // The server sends ball 50. On the 50 table that is drawn and lit as 0.
        string script = "on 9:1 reply " + Game(7, "{'logicSeq':2,'ball':50,'nowPlayer':{'playerid':'1001','nickName':'player1','totalJetton':50000},'winBet':[]}") + "\n";
        using (var client = AtTable(script, 4))
        {
            Client.Click("Chip1");
            Client.Click("N3");
            client.RunUntil(() => Client.Find("Result/Panel") != null);
            client.Run(1f);
            Assert.Equal("0", Client.Text("Result/Panel/Ball"));
            string[] lit = Client.Find("Item50/H/Cloth").GetComponentsInChildren<Transform>().Where(t => t.name == "Neibu").Select(t => t.parent.parent.name).ToArray();
            // Zero here counts as Small and Even, and lights Head0 and SmallEven besides N0.
            Assert.Equal(new[] { "N0", "Small", "Even", "Head0", "SmallEven" }.OrderBy(n => n), lit.OrderBy(n => n));
        }
    }

    [Fact]
    public void EnteringARoundInPlayShowsMyBetsAndEveryonesConfirmedBets()
    {
        // The status gives the player 1,000 unconfirmed on 7 and 2,000 confirmed on Black. The
        // table's confirmed list totals 5,000 on Black.
        string status = ",'notSureBetList':[" + Bet7 + "],'confirmBetLists':[{'betType':1,'betStart':2,'betCount':2000}]}," +
            "'gameStatus':1,'allConfirmBetLists':[{'betType':1,'betStart':2,'betCount':2000},{'betType':1,'betStart':2,'betCount':3000}]";
        string script = "on 9:1 reply " + Game(2, "{'logicSeq':1,'playerid':'2002','betConfirm':[{'betType':1,'betStart':2,'betCount':4000}]}") + "\n";
        using (var client = AtTable(script, 3, status))
        {
            Assert.Equal("1K", Client.Text("N7/Unconfirmed"));
            Assert.Equal("2K", Client.Text("Black/Confirmed"));
            Assert.Equal("5K", Client.Text("Black/Overall"));
            // The totals show the player's own bets. The chips shown are 49,000 after the 1,000
            // unconfirmed bet.
            Assert.Equal("1,000|2,000|49,000", Client.Text("TotalBet") + "|" + Client.Text("ConfirmBet") + "|" + Client.Text("Chips"));
            Client.Click("Chip1");
            Client.Click("N8");
            // Another player's confirmation of 4,000 raises Black's overall figure from 5K to 9K,
            // but not the player's own labels.
            client.RunUntil(() => Client.Text("Black/Overall") == "9K");
        }
    }

    [Fact]
    public void TheBackKeyOpensTheLeaveBoxAndClosesItAgain()
    {
        using (var client = AtTable(""))
        {
            // The queued Escape key is read on a later frame, so the scene is run briefly after
            // each press.
            Input.QueueKey(KeyCode.Escape);
            client.Run(0.1f);
            Assert.Equal("Leave the table?", Client.Text("Box/Panel/Content"));
            Input.QueueKey(KeyCode.Escape);
            client.Run(0.1f);
            Assert.Null(Client.Find("Box/Panel"));
        }
    }

    [Fact]
    public void TurningTheDeviceShowsThePortraitTableWhereABetIsPlacedAndTurnsBack()
    {
        using (var client = AtTable("on 9:1 reply " + Game(1, "{'logicSeq':1,'playerid':'1001','bet':" + Bet7 + ",'totalJetton':50000}") + "\n"))
        {
            // An acceleration along x switches to the portrait V layout and removes the H one.
            // Acceleration along y switches back.
            Input.acceleration = new Vector3(1, 0);
            client.Run(0.1f);
            Assert.Null(Client.Find("Item36/H"));
            Assert.NotNull(Client.Find("Table/ImgV"));
            Client.Click("Chip3");
            Client.Click("Item36/V/Cloth/N7");
            client.RunUntil(() => Client.Text("Item36/V/Cloth/N7/Unconfirmed") == "1K");
            // The portrait cloth sends the same straight bet as the landscape one.
            Assert.Equal(new[] { "{\"betType\":0,\"betStart\":7,\"betCount\":1000}" }, Sent(client, 1));
            Input.acceleration = new Vector3(0, 1);
            client.Run(0.1f);
            Assert.Null(Client.Find("Item36/V"));
            // The bet placed in portrait is shown again on the rebuilt landscape cloth.
            Assert.Equal("1K", Client.Text("Item36/H/Cloth/N7/Unconfirmed"));
        }
    }
}
