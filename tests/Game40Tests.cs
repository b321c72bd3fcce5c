using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// Game40, the lottery, from the lobby against the server stand-in and the README's script (scripts/game40.txt).
public class Game40Tests
{
    /// <summary>
    /// Finds the solution root by walking up from the test binaries until Program.sln appears. At
    /// the drive root GetParent returns null, so a missing solution ends in an exception rather
    /// than an endless loop. The script is read fresh on each call, so tests that rewrite it with
    /// Replace never affect one another.
    /// </summary>
    static string Script()
    {
        string root = AppContext.BaseDirectory;
        while (!File.Exists(Path.Combine(root, "Program.sln"))) root = Directory.GetParent(root).FullName;
        return File.ReadAllText(Path.Combine(root, "stubs/GameServer/scripts/game40.txt"));
    }

    // Logs in, taps Lottery on the home page and chooses QUICK BET in the table's list of plays.
    static Client Entering(string script = null)
    {
        // A null script means the unchanged game40 script; tests pass a rewritten copy to change
        // one server reply.
        var client = new Client(script ?? Script());
        client.RunUntil(() => NetManager.GetConnectStatus() == ConnectStatus.enConnectStatus_Connected);
        Client.Type("mAccountInput", "player1");
        Client.Type("mPasswordInput", "secret");
        Client.Click("mLoginButton");
        client.RunUntil(() => Client.Find("UIHomePage/Games/Lottery") != null);
        Client.Click("Lottery");
        client.RunUntil(() => Client.Find("Plays/QuickBet") != null);
        // The short runs around the QuickBet click give the plays list and the opened panel a
        // tenth of a second of frames before the next lookup.
        client.Run(0.1f);
        Client.Click("Plays/QuickBet");
        client.Run(0.1f);
        return client;
    }

    static void Choose(Client client, string path, string option)
    {
        // FindIndex gives -1 when no option has that text, so the text must match an option
        // exactly.
        Dropdown drop = Client.Find(path).GetComponent<Dropdown>();
        drop.value = drop.options.FindIndex(o => o.text == option);
        client.Run(0.1f);
    }

    // The zodiac panel: the Dragon in the first row, 25 units typed on the keypad.
    static void BetOnTheDragon(Client client)
    {
        Choose(client, "dropDown", "SHIO");
        Choose(client, "Item0/type", "Dragon");
        Client.Click("Item0/payBet");
        // Typing 2 then 5 gives an amount of 25 units; the submit test sees it sent as betJetton
        // 25000, so one unit is 1,000 coins.
        foreach (string key in new[] { "Key2", "Key5" }) Client.Click(key);
    }

    // The room's number plays may come as several rooms (types 0, 1 and 2): they give the same two plays once.
    [Theory]
    [InlineData("")]
    [InlineData("{\\\"roomType\\\":1,\\\"odds\\\":[],\\\"specailOdds\\\":[]},{\\\"roomType\\\":2,\\\"odds\\\":[],\\\"specailOdds\\\":[]},")]
    public void EnteringBuildsOnePanelForEachBetTypeOfTheRoom(string numberRooms)
    {
        // Inserts the extra rooms just before the script's roomType 4 entry; the empty case leaves
        // the script as it is. Either way exactly six plays and six panels must result, so the
        // added rooms of types 1 and 2 must not add plays of their own.
        using (var client = Entering(Script().Replace("{\\\"roomType\\\":4,", numberRooms + "{\\\"roomType\\\":4,")))
        {
            Assert.Equal(new[] { "QUICK BET", "4D/3D/2D KOMBINASI", "2D KOMBINASI", "COLOK BEBAS", "SHIO", "50-50" }, Client.Find("dropDown").GetComponent<Dropdown>().options.Select(o => o.text));
            Assert.Equal(6, Client.Find("gameMiddle").transform.childCount);
            Assert.Equal("50,000", Client.Text("myCoin"));
            // The enter request carries gameid 40, and the client then reports logicSeq 1 with
            // isInRoom 1 as cmd 50.
            Assert.True(client.Server.Has("recv: {\"cmd\":28,\"body\":{\"gameid\":\"40\""));
            client.RunUntil(() => client.Server.Has("recv: {\"cmd\":50,\"logicSeq\":1,\"isInRoom\":1}"));
        }
    }

    [Fact]
    public void TheDropdownShowsThePanelOfItsBetTypeWithItsOdds()
    {
        using (var client = Entering())
        {
            Choose(client, "dropDown", "COLOK BEBAS");
            Assert.Equal("2024-06-01  #2406011", Client.Text("mDrawText"));
            // In COLOK BEBAS the fourth row has number 3 and odds 1,500; the SHIO panel has no
            // tenth row, and a row shows its odds for the zodiac chosen in it, 9,500 for Dragon.
            Assert.Equal("1,500", Client.Text("Item3/txtOdds"));
            Assert.Equal("3", Client.Text("Item3/numsBtn"));
            Choose(client, "dropDown", "SHIO");
            Assert.Null(Client.Find("Item9"));
            Choose(client, "Item0/type", "Dragon");
            Assert.Equal("9,500", Client.Text("Item0/txtOdds"));
        }
    }

    [Fact]
    public void TheKeypadTypesTheAmountOfTheChosenRow()
    {
        using (var client = Entering())
        {
            BetOnTheDragon(client);
            Assert.Equal("25", Client.Text("Item0/payBet/TextNum"));
            // Worked numbers: 25 units are 25,000 coins, a discount of 2,500 leaves a subtotal of
            // 22,500, and with one row the total equals it.
            Assert.Equal("22,500", Client.Text("Item0/TextSubtotal"));
            Assert.Equal("2,500", Client.Text("Item0/TextDis"));
            Assert.Equal("22,500", Client.Text("Total"));
        }
    }

    [Fact]
    public void AnAmountTakesNoLeadingZeroAndAtMostFiveDigitsAndTheDeleteKeyTakesTheLast()
    {
        using (var client = Entering())
        {
            Choose(client, "dropDown", "COLOK BEBAS");
            Client.Click("Item7/payBet");
            // Key0 first is dropped as a leading zero, 1 to 5 fill the five digits, 6 is refused,
            // and Del takes the 5, leaving 1234.
            foreach (string key in new[] { "Key0", "Key1", "Key2", "Key3", "Key4", "Key5", "Key6", "Del" }) Client.Click(key);
            Assert.Equal("1234", Client.Text("Item7/payBet/TextNum"));
        }
    }

    [Fact]
    public void SubmitSendsTheBetAndTheRepliedBetsAndBalanceShow()
    {
        using (var client = Entering())
        {
            BetOnTheDragon(client);
            Client.Click("Submit");
            client.RunUntil(() => Client.Find("UILotteryDetailsPage") != null);
            // The bet goes as cmd 9, subcmd 1, with the bets JSON inside privatedata: Dragon in
            // SHIO is roomType 7, betType 505, number "0", 25,000 coins.
            Assert.True(client.Server.Has("recv: {\"cmd\":9,\"gameid\":\"40\",\"subcmd\":1,\"body\":{\"privatedata\":\"{\\\"bets\\\":[{\\\"countryType\\\":1,\\\"roomType\\\":7,\\\"betType\\\":505,\\\"betNumber\\\":\\\"0\\\",\\\"betJetton\\\":25000"));
            Assert.Equal("1", Client.Text("mCountText"));
            // The balance 27,500 is 50,000 less the 22,500 subtotal; the account's coin holds the
            // same value, and the rows are emptied afterwards.
            Assert.Equal("27,500", Client.Text("mBalanceText"));
            Assert.Equal(27500, LoginManager.GetInstance().GetAccountBaseInfo().coin);
            Assert.Equal("0", Client.Text("Total"));
            Assert.Null(Client.Find("Item0/payBet/TextNum"));
        }
    }

    [Fact]
    public void AGapAtTheLotteryTableReconnectsAndEndsBackAtTheTableWithTheNewDrawsPlaysOnce()
    {
        // Rewriting this rule's tag changes when the script sends the bet reply. The test expects
        // the client to send cmd 51, show the next draw and stay in CStateGame.
        using (var client = Entering(Script().Replace("on 9:1#4 reply", "on 9:1#1 reply")))
        {
            BetOnTheDragon(client);
            Client.Click("Submit");
            client.RunUntil(() => client.Server.Has("recv: {\"cmd\":51}") && Client.Text("mDrawText") == "2024-06-02  #2406012");
            Assert.Equal("CStateGame", UpdateManager.CurState);
            Choose(client, "dropDown", "COLOK BEBAS");
            Dropdown drop = Client.Find("dropDown").GetComponent<Dropdown>();
            // After the reconnect only the rebuilt plays exist, three options and three panels
            // with no copies from the first entry, and picking the last option must log no
            // exception.
            Assert.Equal(new[] { "QUICK BET", "COLOK BEBAS", "SHIO" }, drop.options.Select(o => o.text));
            Assert.Equal(3, Client.Find("gameMiddle").transform.childCount);
            drop.value = drop.options.Count - 1;
            client.Run(0.1f);
            Assert.DoesNotContain(client.Log, l => l.Contains("Exception"));
        }
    }

    [Fact]
    public void BackShowsThePlaysAndTheirBackLeavesTheRoomWithTheCoinsOfTheReply()
    {
        using (var client = Entering())
        {
            // Back on the table hides GamePage and shows the plays list; the list's own Back sends
            // cmd 32, returns to CStateHome and sets the coin from the leave reply.
            Client.Click("btnBack");
            Assert.Null(Client.Find("GamePage"));
            Client.Click("Plays/Back");
            client.RunUntil(() => UpdateManager.CurState == "CStateHome" && Client.Find("UIGame40Root") == null);
            Assert.True(client.Server.Has("recv: {\"cmd\":32}"));
            Assert.Equal(27500, LoginManager.GetInstance().GetAccountBaseInfo().coin);
        }
    }

    [Fact]
    public void APlayChosenInTheListBetsUnderItsOwnRoomType()
    {
        using (var client = Entering())
        {
            Client.Click("btnBack");
            // Picking COLOK BEBAS from the list bets under roomType 4 with betType 201, row 3's
            // number and 4 units, sent as 4000.
            Client.Click("Plays/ColokBebas");
            client.Run(0.1f);
            Client.Click("Item3/payBet");
            Client.Click("Key4");
            Client.Click("Submit");
            client.RunUntil(() => client.Server.Has("\\\"roomType\\\":4,\\\"betType\\\":201,\\\"betNumber\\\":\\\"3\\\",\\\"betJetton\\\":4000"));
        }
    }

    [Fact]
    public void RowsWithoutABetTypeOrAmountAreNotSentAndNothingIsSentWithoutABet()
    {
        using (var client = Entering())
        {
            // Row 1 has an amount but no zodiac and row 2 a zodiac but no amount, so neither is
            // sent and no subcmd 1 goes out at all.
            Choose(client, "dropDown", "SHIO");
            Client.Click("Item1/payBet");
            Client.Click("Key5");
            Choose(client, "Item2/type", "Pig");
            Client.Click("Submit");
            client.Run(0.5f);
            Assert.False(client.Server.Has("\"subcmd\":1"));
        }
    }

    /// <summary>
    /// Clicks a row's button to make it the keypad's target, then types each digit; with no digits
    /// it only selects the button.
    /// </summary>
    static void TypeOn(string button, params int[] keys)
    {
        Client.Click(button);
        foreach (int key in keys) Client.Click("Key" + key);
    }

    [Fact]
    public void AQuickBetSendsTheRowsNumberWithTheBetTypeOfItsLengthAndTheAmountThatPlusAddsTo()
    {
        using (var client = Entering())
        {
            // Number 25 with 2 units; Plus raises the amount to 3 units, sent as 3000, and the
            // total shows 2,940. A two-digit number goes as betType 802 in roomType 10.
            TypeOn("Item0/numsBtn", 2, 5);
            TypeOn("Item0/payBet", 2);
            Client.Click("mAddButton");
            Assert.Equal("2,940", Client.Text("Total"));
            Client.Click("Submit");
            client.RunUntil(() => Client.Find("UILotteryDetailsPage") != null);
            Assert.True(client.Server.Has("\\\"bets\\\":[{\\\"countryType\\\":1,\\\"roomType\\\":10,\\\"betType\\\":802,\\\"betNumber\\\":\\\"25\\\",\\\"betJetton\\\":3000,"));
        }
    }

    [Fact]
    public void A4DBetSendsTheTypedNumbersEachWithTheBetTypeOfItsDigits()
    {
        using (var client = Entering())
        {
            Choose(client, "dropDown", "4D/3D/2D KOMBINASI");
            TypeOn("Item0/numsBtn", 1, 2, 3, 4);
            TypeOn("Item0/payBet", 2);
            // Row 1 gets 5678 and Del trims it to 567, so it is sent as a three-digit number with
            // betType 2, while row 0's 1234 goes with betType 1, both in roomType 0.
            TypeOn("Item1/numsBtn", 5, 6, 7, 8);
            Client.Click("Del");
            TypeOn("Item1/payBet", 1);
            Assert.Equal("400,000", Client.Text("Item1/txtOdds"));
            Client.Click("Submit");
            client.RunUntil(() => Client.Find("UILotteryDetailsPage") != null);
            Assert.True(client.Server.Has("\\\"roomType\\\":0,\\\"betType\\\":1,\\\"betNumber\\\":\\\"1234\\\",\\\"betJetton\\\":2000,\\\"betType_2\\\":0},{\\\"countryType\\\":1,\\\"roomType\\\":0,\\\"betType\\\":2,\\\"betNumber\\\":\\\"567\\\",\\\"betJetton\\\":1000,"));
        }
    }

    [Fact]
    public void TheRandomPickFillsTheChosenRowsNumberAndTheMasksClickTurnsTheKeypadToItsAmount()
    {
        using (var client = Entering())
        {
            Choose(client, "dropDown", "4D/3D/2D KOMBINASI");
            TypeOn("Item0/numsBtn");
            // Random writes a four-digit number into the selected row; the mask click moves the
            // keypad to the amount, so Key3 gives 3000 coins for that same number.
            Client.Click("Random");
            string number = Client.Text("Item0/numsBtn/TextNum");
            Assert.Matches("^[0-9]{4}$", number);
            Client.Click("imageMask");
            Assert.Null(Client.Find("imageMask"));
            Client.Click("Key3");
            Client.Click("Submit");
            client.RunUntil(() => Client.Find("UILotteryDetailsPage") != null);
            Assert.True(client.Server.Has("\\\"betType\\\":1,\\\"betNumber\\\":\\\"" + number + "\\\",\\\"betJetton\\\":3000,"));
        }
    }

    [Fact]
    public void NumberRowsWithoutANumberOrAmountAreNotSent()
    {
        using (var client = Entering())
        {
            // Row 0 has a number without an amount and row 1 an amount without a number; neither
            // is sent.
            TypeOn("Item0/numsBtn", 7);
            TypeOn("Item1/payBet", 5);
            Client.Click("Submit");
            client.Run(0.5f);
            Assert.False(client.Server.Has("\"subcmd\":1"));
        }
    }

    [Fact]
    public void TheBlankZodiacChosenAgainTakesTheRowsBetBack()
    {
        using (var client = Entering())
        {
            BetOnTheDragon(client);
            // Choosing the blank entry again drops the Dragon bet from the total, so Submit has
            // nothing to send.
            Choose(client, "Item0/type", "-");
            Assert.Equal("0", Client.Text("Total"));
            Client.Click("Submit");
            client.Run(0.5f);
            Assert.False(client.Server.Has("\"subcmd\":1"));
        }
    }

    [Fact]
    public void ClearEmptiesTheRows()
    {
        using (var client = Entering())
        {
            BetOnTheDragon(client);
            // Clear resets the zodiac dropdown to index 0, removes the amount label and sets the
            // total to 0.
            Client.Click("Clear");
            Assert.Equal(0, Client.Find("Item0/type").GetComponent<Dropdown>().value);
            Assert.Null(Client.Find("Item0/payBet/TextNum"));
            Assert.Equal("0", Client.Text("Total"));
        }
    }

    [Fact]
    public void ARefusedBetShowsTheServersErrorAndKeepsTheRows()
    {
        // Swaps the script's success reply for a refusal with an error text; the client shows that
        // text in a tip, opens no details page and keeps the typed 25.
        string refused = Script().Replace("\\\"isOk\\\":true,\\\"error\\\":\\\"\\\"", "\\\"isOk\\\":false,\\\"error\\\":\\\"Betting is closed\\\"");
        using (var client = Entering(refused))
        {
            BetOnTheDragon(client);
            Client.Click("Submit");
            client.RunUntil(() => Client.Find("UITipsPage") != null);
            Assert.Equal("Betting is closed", Client.Text("UITipsPage/mContentText"));
            Assert.Null(Client.Find("UILotteryDetailsPage"));
            Assert.Equal("25", Client.Text("Item0/payBet/TextNum"));
        }
    }
}
