/*
 * Drives the lobby pages end to end. Each test starts a Client whose local test server answers by
 * a reply script, logs in through the login inputs, and then clicks, types and waits on the UI or
 * on the lines the server recorded before asserting. Scripts are built from the constants below,
 * or read from the lobby script file when none is given. AtHome is the common entry and
 * AtBankWithdraw builds on it, while Keypad and TakeCoin drive the two pages that take amounts.
 * Waits poll a condition with RunUntil, and short Run calls let a page settle.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The lobby's pages from the home page: the player panel, mail, bank, and take-coin, against the server stand-in.
public class LobbyTests
{
    /// <summary>
    /// Each "on N reply" line answers a received command N. The two lines for command 1 give two
    /// replies: the login result, then an empty game list. The id, coin and icon are what the
    /// player panel test expects as 1001, 50,000 and head_3.
    /// </summary>
    const string Login = "on 50 reply {\"cmd\":50}\n" +
        "on 1 reply {\"cmd\":1,\"body\":{\"result\":true,\"errmsg\":\"\",\"data\":{\"id\":\"1001\",\"token\":\"t\",\"name\":\"player1\",\"coin\":50000,\"icon\":\"3\"}}}\n" +
        "on 1 reply {\"cmd\":3,\"body\":{\"gamelist\":[]}}\n";
    /// <summary>
    /// Two inbox mails. m1 has no isReaded field and shows its red dot; m2 is marked read. The mail
    /// tests wait for exactly these two rows.
    /// </summary>
    const string Mails = "on 39 reply {\"cmd\":39,\"body\":{\"isInBox\":true,\"mailList\":[{\"mailid\":\"m1\",\"title\":\"Welcome\",\"date\":\"d1\",\"information\":\"Hello\"},{\"mailid\":\"m2\",\"title\":\"Bonus\",\"date\":\"d2\",\"information\":\"Coins\",\"isReaded\":true}]}}\n";
    /// <summary>
    /// The withdrawal checks compare against the balance of 250,000, so 250,001 is the first amount
    /// over it. The two records fill the history with two rows, and the second row is the deposit.
    /// </summary>
    const string Bank = "on 61 reply {\"cmd\":61,\"body\":{\"result\":true,\"balance\":250000}}\n" +
        "on 62 reply {\"cmd\":62,\"body\":{\"result\":true,\"trans\":[{\"time\":\"2026-01-10 12:00:00\",\"ket\":\"Withdraw\",\"nominal\":\"20,000\",\"status\":\"Done\"},{\"time\":\"2026-01-11 18:30:00\",\"ket\":\"Deposit\",\"nominal\":\"50,000\",\"status\":\"Done\"}]}}\n";

    // Logs in with the README's script (or the one given) and waits for the home page.
    static Client AtHome(string script = null)
    {
        // With no script given, the file is found by climbing from the test binary's directory to
        // the first one holding Program.sln. If none does, GetParent returns null at the root and
        // the loop throws.
        if (script == null)
        {
            string root = System.AppContext.BaseDirectory;
            while (!File.Exists(Path.Combine(root, "Program.sln"))) root = Directory.GetParent(root).FullName;
            script = File.ReadAllText(Path.Combine(root, "stubs/GameServer/scripts/lobby.txt"));
        }
        var client = new Client(script);
        // Login is only attempted once the net manager reports connected.
        client.RunUntil(() => NetManager.GetConnectStatus() == ConnectStatus.enConnectStatus_Connected);
        Client.Type("mAccountInput", "player1");
        Client.Type("mPasswordInput", "secret");
        Client.Click("mLoginButton");
        // Returns only once the home page exists. The short run after it lets the page finish its
        // first frames before a test reads its texts.
        client.RunUntil(() => Client.Find("UIHomePage") != null);
        client.Run(0.1f);
        return client;
    }

    /// <summary>
    /// Returns the name of the sprite on an object's Image, or null when it has none. The object
    /// must exist, since a missing path leaves GetComponent called on null.
    /// </summary>
    static string Sprite(string path) { Sprite s = Client.Find(path).GetComponent<Image>().sprite; return s == null ? null : s.name; }

    /// <summary>
    /// Returns -1 while the object does not exist, so checks such as Count(...) == 2 keep waiting
    /// instead of throwing.
    /// </summary>
    static int Count(string path) { GameObject go = Client.Find(path); return go == null ? -1 : go.transform.childCount; }

    [Fact]
    public void ThePlayerPanelShowsThePlayerAndItsHeadOpensTheProfile()
    {
        using (var client = AtHome())
        {
            // The coin of 50000 from the login reply is shown with a thousands separator, and the
            // icon "3" becomes the sprite head_3.
            Assert.Equal("player1", Client.Text("PlayerInfo/mNameText"));
            Assert.Equal("50,000", Client.Text("PlayerInfo/mChipsText"));
            Assert.Equal("head_3", Sprite("PlayerInfo/mHeadButton"));
            // The ping image is polled for up to five seconds until it shows net_4.
            client.RunUntil(() => Sprite("mNetPing/mNetImage") == "net_4", 5f);
            Client.Click("PlayerInfo/mHeadButton");
            Assert.Equal("1001", Client.Text("UIProfilePage/mIdText"));
        }
    }

    [Fact]
    public void TheMailPageListsTheInboxAndTheOutboxTabAsksForItsMails()
    {
        using (var client = AtHome())
        {
            Client.Click("Mail");
            client.RunUntil(() => Count("mRootObject") == 2);
            Transform first = Client.Find("mRootObject").transform.GetChild(0);
            Assert.Equal("Welcome", first.Find("mContentDesText").GetComponent<Text>().text);
            // Rows follow the reply's order: row 0 is unread m1 with its dot on, and row 1 is read
            // m2 with it off.
            Assert.True(first.Find("mRedImage").gameObject.activeSelf);
            Assert.False(Client.Find("mRootObject").transform.GetChild(1).Find("mRedImage").gameObject.activeSelf);
            Client.Click("UIMailPage/mOutboxButton");
            // The outbox tab is checked by the request it records, with isInBox false, and by the
            // swapped tab sprites.
            client.RunUntil(() => client.Server.Has("recv: {\"cmd\":39,\"body\":{\"isInBox\":false}}"));
            Assert.Equal("tab_selected", Sprite("mOutboxButton"));
            Assert.Equal("tab_unselected", Sprite("mInboxButton"));
        }
    }

    /// <summary>
    /// Delivers a pointer click at go or at the nearest parent that handles clicks, so a row can be
    /// clicked without naming its button.
    /// </summary>
    static void ExecuteClick(GameObject go)
    {
        UnityEngine.EventSystems.ExecuteEvents.ExecuteHierarchy(go, new UnityEngine.EventSystems.PointerEventData(null) { pointerEnter = go }, UnityEngine.EventSystems.ExecuteEvents.pointerClickHandler);
    }

    [Fact]
    public void ReadingAnUnreadInboxMailAsksTheServerAndClearsItsDot()
    {
        using (var client = AtHome())
        {
            Client.Click("Mail");
            client.RunUntil(() => Count("mRootObject") == 2);
            Transform first = Client.Find("mRootObject").transform.GetChild(0);
            ExecuteClick(first.gameObject);
            Assert.Equal("Welcome", Client.Text("mReadPage/Title"));
            Assert.Equal("2026-01-05 10:00", Client.Text("mReadPage/Date"));
            // The dot clears later than the read page opens, so it is awaited; the read request
            // naming m1 must be recorded by then.
            client.RunUntil(() => !first.Find("mRedImage").gameObject.activeSelf);
            Assert.True(client.Server.Has("recv: {\"cmd\":40,\"body\":{\"isRead\":true,\"mailId\":\"m1\"}}"));
        }
    }

    [Fact]
    public void DeletingAMailRemovesItWithItsTip()
    {
        using (var client = AtHome(Login + Mails + "on 40 reply {\"cmd\":40,\"body\":{\"result\":true,\"isRead\":false,\"mailId\":\"m2\"}}\n"))
        {
            Client.Click("Mail");
            client.RunUntil(() => Count("mRootObject") == 2);
            Client.Click("mRootObject/MailItem(Clone)/mDelButton");
            client.RunUntil(() => Count("mRootObject") == 1);
            Assert.Equal("The mail was deleted", Client.Text("UITipsPage/mContentText"));
            // The delete request carries isRead false and m2's id, matching the scripted reply.
            Assert.True(client.Server.Has("recv: {\"cmd\":40,\"body\":{\"isRead\":false,\"mailId\":\"m2\"}}"));
        }
    }

    [Fact]
    public void ARefusedDeleteShowsTheServersError()
    {
        // Here the reply to command 40 refuses with an errmsg. The box must show that text under a
        // fixed title, and both rows must remain.
        using (var client = AtHome(Login + Mails + "on 40 reply {\"cmd\":40,\"body\":{\"result\":false,\"isRead\":false,\"mailId\":\"m2\",\"errmsg\":\"No such mail\"}}\n"))
        {
            Client.Click("Mail");
            client.RunUntil(() => Count("mRootObject") == 2);
            // m2's row is opened and then deleted from the read page rather than from its row
            // button.
            ExecuteClick(Client.Find("mRootObject").transform.GetChild(1).gameObject);
            Client.Click("mReadPage/Delete");
            client.RunUntil(() => Client.Find("UIMessageBoxPage") != null);
            Assert.Equal("No such mail", Client.Text("UIMessageBoxPage/mContentText"));
            Assert.Equal("Deleting the mail failed", Client.Text("UIMessageBoxPage/mTitleText"));
            Assert.Equal(2, Client.Find("mRootObject").transform.childCount);
        }
    }

    [Fact]
    public void SendAndReplyOpenTheSendPageWhichSendsTheMail()
    {
        using (var client = AtHome(Login + Mails + "on 41 reply {\"cmd\":41,\"body\":{\"result\":true}}\n"))
        {
            Client.Click("Mail");
            client.RunUntil(() => Count("mRootObject") == 2);
            // Reply on m2's read page opens the send page at once, so the check after it needs no
            // wait.
            ExecuteClick(Client.Find("mRootObject").transform.GetChild(1).gameObject);
            Client.Click("mReadPage/Reply");
            Assert.NotNull(Client.Find("UISendMailPage"));
            Client.Type("UISendMailPage/mReceiverInput", "player2");
            Client.Type("UISendMailPage/mTitleInput", "Hi");
            Client.Click("UISendMailPage/mSendButton");
            client.RunUntil(() => Client.Find("UISendMailPage") == null);
            Assert.Equal("The mail was sent", Client.Text("UITipsPage/mContentText"));
            // Has matches part of a recorded line, so fields after the title are not checked.
            Assert.True(client.Server.Has("recv: {\"cmd\":41,\"body\":{\"receiver\":\"player2\",\"title\":\"Hi\""));
        }
    }

    /// <summary>
    /// Opens the bank, waits for the history list to show, switches to tab 0 and returns once the
    /// withdraw balance is visible.
    /// </summary>
    static Client AtBankWithdraw(string script = null)
    {
        var client = AtHome(script);
        Client.Click("Bank");
        client.RunUntil(() => Client.Find("mHistoryItemContent") != null && Client.Find("mHistoryItemContent").activeInHierarchy);
        Client.Click("Tabs/0");
        client.RunUntil(() => Client.Find("mWithdrawBalance") != null && Client.Find("mWithdrawBalance").activeInHierarchy);
        return client;
    }

    /// <summary>
    /// Presses each digit key by its character on the named page's keypad, then OK. An empty string
    /// presses only OK.
    /// </summary>
    static void Keypad(string page, string digits)
    {
        foreach (char d in digits)
        {
            Client.Click(page + "/mInputNumPage/Keys/" + d);
        }
        Client.Click(page + "/mInputNumPage/mOkBtn");
    }

    [Fact]
    public void TheBankListsTheRecordsShowsTheBalanceAndWithdrawsTheKeypadsAmount()
    {
        using (var client = AtBankWithdraw(Login + Bank + "on 63 reply {\"cmd\":63,\"body\":{\"result\":true}}\n"))
        {
            Assert.Equal("250,000", Client.Text("mWithdrawBalance"));
            Client.Click("mWithdrawPage/Amount");
            // Keys 1, 2, 0, 0, 0 build 12000, which is shown as 12,000 and sent as the plain
            // number 12000.
            Keypad("UIBankGartaroPage", "12000");
            Assert.Equal("12,000", Client.Text("mWithdrawAmount"));
            Client.Click("mWithdrawSubmit");
            client.RunUntil(() => Client.Find("UIMessageBoxPage") != null);
            Assert.True(client.Server.Has("recv: {\"cmd\":63,\"body\":{\"amount\":12000}}"));
            Assert.Equal("The withdrawal was made", Client.Text("UIMessageBoxPage/mContentText"));
            // Confirming the success box reloads the records. The wait for two rows and the short
            // run let the box close before the test checks that it is gone.
            Client.Click("UIMessageBoxPage/mYesButton");
            client.RunUntil(() => Count("mHistoryItemContent") == 2);
            client.Run(0.1f);
            Assert.Null(Client.Find("UIMessageBoxPage"));
            Assert.Equal("Deposit", Client.Find("mHistoryItemContent").transform.GetChild(1).Find("depositWithdraw").GetComponent<Text>().text);
        }
    }

    [Fact]
    public void ARecordsClickShowsItsDaysRecords()
    {
        // The day query's reply holds only the deposit record, so the list should drop to one row.
        using (var client = AtHome(Login + Bank + "on 67 reply {\"cmd\":67,\"body\":{\"result\":true,\"trans\":[{\"time\":\"2026-01-11 18:30:00\",\"ket\":\"Deposit\",\"nominal\":\"50,000\",\"status\":\"Done\"}]}}\n"))
        {
            Client.Click("Bank");
            client.RunUntil(() => Count("mHistoryItemContent") == 2);
            Client.Click("mHistoryItemContent/Record(Clone)/time");
            // The day request carries a date taken from a record's time, and page 1.
            client.RunUntil(() => client.Server.Has("recv: {\"cmd\":67,\"body\":{\"date\":\"2026-01-11\",\"page\":1}}"));
            client.RunUntil(() => Count("mHistoryItemContent") == 1);
            Assert.Equal("Deposit", Client.Text("mHistoryItemContent/Record(Clone)/depositWithdraw"));
        }
    }

    [Fact]
    public void TheHomePagesTutorialOpensThePageWhosePlayOpensTheVideoAndBackCloses()
    {
        using (var client = AtHome(Login))
        {
            Client.Click("UIHomePage/Pages/Tutorial");
            client.Run(0.1f);
            Client.Click("UITutorialPage/mPlayButton");
            // Play is checked through the last entry in Application.OpenedUrls.
            Assert.Equal("https://youtu.be/FEnRBKoZjcc", Application.OpenedUrls.Last());
            Client.Click("UITutorialPage/mBackButton");
            client.Run(0.1f);
            // The page counts as closed once its back button can no longer be found.
            Assert.Null(Client.Find("UITutorialPage/mBackButton"));
        }
    }

    [Theory]
    [InlineData("", "Withdrawal amount must not be empty")]
    [InlineData("12a", "Withdrawal amount must be a number")]
    [InlineData("250,001", "Withdrawal amount > Balance")]
    public void TheWithdrawalsAmountChecksGiveTheirTipsAndSendNothing(string amount, string tip)
    {
        using (var client = AtBankWithdraw(Login + Bank))
        {
            // The text is set directly, bypassing the keypad, so any string reaches the submit
            // checks.
            Client.Find("mWithdrawAmount").GetComponent<Text>().text = amount;
            Client.Click("mWithdrawSubmit");
            // An empty amount gives the empty tip and 12a fails as a number. 250,001 is read
            // despite its separator and exceeds the 250,000 balance.
            Assert.Equal(tip, Client.Text("UITipsPage/mContentText"));
            client.Run(0.3f);
            // The 0.3 s run gives any request time to go out; no command 63 may appear.
            Assert.False(client.Server.Has("recv: {\"cmd\":63"));
        }
    }

    [Fact]
    public void ASecondWithdrawalWithinAMinuteIsRefused()
    {
        using (var client = AtBankWithdraw(Login + Bank))
        {
            Client.Click("mWithdrawSubmit");
            // The second submit comes 1.5 s after the first and must meet a box titled Please
            // wait.
            client.Run(1.5f);
            Client.Click("mWithdrawSubmit");
            Assert.Equal("Please wait", Client.Text("UIMessageBoxPage/mTitleText"));
        }
    }

    [Fact]
    public void ARefusedBankQueryShowsTheServersError()
    {
        // Only the records query is scripted, and it refuses; its errmsg is shown in a message
        // box.
        using (var client = AtHome(Login + "on 62 reply {\"cmd\":62,\"body\":{\"result\":false,\"errmsg\":\"Bank closed\"}}\n"))
        {
            Client.Click("Bank");
            client.RunUntil(() => Client.Find("UIMessageBoxPage") != null);
            Assert.Equal("Bank closed", Client.Text("UIMessageBoxPage/mContentText"));
        }
    }

    // Opens the take-coin page as a seat does, for a player with 50,000 coins.
    static UITakeCoinPage TakeCoin(Client client, long min, long max)
    {
        // The page is shown and run briefly before InitCarryMoney fills it as a seat would: game
        // 4, room r1, seat 3, with the given limits.
        UITakeCoinPage page = UIManager.ShowUI("UITakeCoinPage", false).GetComponent<UITakeCoinPage>();
        client.Run(0.1f);
        page.InitCarryMoney(50000, min, max, "4", "r1", UITakeCoinPage.OPENTYPE_SITDOWN, 3);
        return page;
    }

    [Fact]
    public void TakeCoinOpensWithItsLimitsAndSitsDownWithTheSlidersAmount()
    {
        using (var client = AtHome(Login))
        {
            TakeCoin(client, 1000, 100000);
            // Opening the page sends a request for game 4 and seat 3 by itself, and the test waits
            // for it.
            client.RunUntil(() => client.Server.Has("recv: {\"cmd\":87,\"gameid\":\"4\",\"sitNum\":3}"));
            client.Run(0.1f);
            // The limits 1000 and 100000 are shown as 1K and 100K. The start amount is the 50,000
            // coins, which lies within them.
            Assert.Equal("Buy-in min/max: 1K/100K", Client.Text("mMinMaxText"));
            Assert.Equal("50K", Client.Text("mTakeMoneyText"));
            Client.Find("mTakeScrollBar").GetComponent<Scrollbar>().value = 0.25f;
            // A quarter of the scrollbar shows 25,500, the same amount the buy request then sends
            // as takeInJetton for chair 3 in room r1.
            Assert.Equal("25.5K", Client.Text("mTakeMoneyText"));
            Client.Click("mBuyBtn");
            client.RunUntil(() => client.Server.Has("recv: {\"cmd\":29,\"body\":{\"chair\":3,\"roomid\":\"r1\",\"takeInJetton\":25500}}"));
            Assert.Null(Client.Find("UITakeCoinPage"));
        }
    }

    /// <summary>
    /// Typed amounts are clamped to 1,000 to 100,000: 7 rises to 1K and 900000 falls to 100K. 60000
    /// stays 60K above the 50,000 coins, since this player is not a tourist.
    /// </summary>
    [Theory]
    [InlineData("7", "1K")]
    [InlineData("900000", "100K")]
    [InlineData("60000", "60K")]
    public void TheKeypadsAmountIsKeptWithinTheLimits(string typed, string shown)
    {
        using (var client = AtHome(Login))
        {
            TakeCoin(client, 1000, 100000);
            client.Run(0.1f);
            Client.Click("mShowInputBtn");
            Keypad("UITakeCoinPage", typed);
            Assert.Equal(shown, Client.Text("mTakeMoneyText"));
        }
    }

    [Fact]
    public void MoreThanThePlayersCoinsTurnsSitDownIntoBuyWhichOpensTheBank()
    {
        using (var client = AtHome(Login + Bank))
        {
            TakeCoin(client, 1000, 100000);
            client.Run(0.1f);
            // One step up from 50K gives 50.5K, above the coins held, and the button label turns
            // to Buy.
            Client.Click("mAddBtn");
            Assert.Equal("50.5K", Client.Text("mTakeMoneyText"));
            Assert.Equal("Buy", Client.Text("mBuyBtn/Text"));
            Client.Click("mBuyBtn");
            // Buy opens the bank page, and no sit-down request (command 29) is recorded.
            Assert.NotNull(Client.Find("UIBankGartaroPage"));
            Assert.False(client.Server.Has("recv: {\"cmd\":29"));
        }
    }

    [Fact]
    public void ATouristCannotTakeMoreThanItsCoinsAndNoRoomBetweenTheLimitsClosesThePage()
    {
        using (var client = AtHome(Login))
        {
            // The tourist flag is set on the account info before the page reads it.
            LoginManager.GetInstance().GetAccountBaseInfo().isTourist = true;
            TakeCoin(client, 1000, 100000);
            client.Run(0.1f);
            Client.Click("mAddBtn");
            // For a tourist, the add button stops at the coins held, so the amount stays 50K.
            Assert.Equal("50K", Client.Text("mTakeMoneyText"));
            Assert.Equal("Sit down", Client.Text("mBuyBtn/Text"));
            // A minimum of 60,000 above the 50,000 coins leaves no amount to offer, and the page
            // closes itself.
            TakeCoin(client, 60000, 100000);
            client.Run(0.1f);
            Assert.Null(Client.Find("UITakeCoinPage"));
        }
    }
}
