/*
 * Checks the lobby pages reached from the home page against a scripted server. Every test builds
 * its client with AtHome, whose script begins with the Login replies and continues with the test's
 * own lines. AtHome then logs in through the form. Each script line pairs a command number the
 * client sends with the reply to give. Server.Has checks what the client sent. The purchase tests
 * use TestPaysNextPurchase to choose between a refused purchase and a paid one.
 */
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;
using Xunit;

// The lobby's store, quick seat, jackpot, hand history and bonus pages, opened from the home page.
public class StoreTests
{
    /// <summary>
    /// Two replies are bound to command 1, so one login request yields both the login result, with
    /// 50,000 coins, and a game list that names Texas as game 4.
    /// </summary>
    const string Login = "on 50 reply {\"cmd\":50}\n" +
        "on 1 reply {\"cmd\":1,\"body\":{\"result\":true,\"errmsg\":\"\",\"data\":{\"id\":\"1001\",\"token\":\"t-1001\",\"name\":\"player1\",\"coin\":50000}}}\n" +
        "on 1 reply {\"cmd\":3,\"body\":{\"gamelist\":[{\"gameid\":\"4\",\"name\":\"Texas\"}]}}\n";
    /// <summary>
    /// Room type 2 is open as a 6-player normal table and a 9-player fast table. Room type 3 is
    /// open only as a 9-player normal table. The quick seat page filters its choices from this
    /// list.
    /// </summary>
    const string SeatInfo = "on 90 reply {\"cmd\":90,\"body\":{\"openThings\":[{\"roomType\":2,\"maxPlayer\":6,\"isFast\":false}," +
        "{\"roomType\":2,\"maxPlayer\":9,\"isFast\":true},{\"roomType\":3,\"maxPlayer\":9,\"isFast\":false}]}}\n";
    /// <summary>
    /// One jackpot group with two winners, lucky7 listed before ace.
    /// </summary>
    const string Jackpots = "on 92 reply {\"cmd\":92,\"body\":{\"jackpotGroupList\":[{\"jackPotType\":1,\"nextSaveIndex\":1,\"itemList\":[" +
        "{\"date\":\"2024-05-02\",\"name\":\"lucky7\",\"win\":880000,\"roomId\":12},{\"date\":\"2024-04-30\",\"name\":\"ace\",\"win\":450000,\"roomId\":3}]}]}}\n";

    static Client AtHome(string script)
    {
        // These are static, so they survive from one test to the next. Resetting them first makes
        // every test start with no store controller and the first choice of each quick seat
        // filter.
        UIStorePage.m_Controller = null;
        UIQuickSeatPage.sTableLimitIndex = UIQuickSeatPage.sPlayerLimitIndex = UIQuickSeatPage.sSpeedLimitIndex = 0;
        var client = new Client(Login + script);
        // The login form is filled only after the connection is up.
        client.RunUntil(() => NetManager.GetConnectStatus() == ConnectStatus.enConnectStatus_Connected);
        Client.Type("mAccountInput", "player1");
        Client.Type("mPasswordInput", "secret");
        Client.Click("mLoginButton");
        // The Store button appearing marks the home page as shown.
        client.RunUntil(() => Client.Find("UIHomePage/Pages/Store") != null);
        return client;
    }

    [Fact]
    public void TheStoreListsItsProductsAndTheBillingStandInRefusesAConfirmedPurchase()
    {
        using (var client = AtHome(""))
        {
            Client.Click("UIHomePage/Pages/Store");
            // The store is ready once all six product items are built.
            client.RunUntil(() => UIManager.GetPage("UIStorePage").GetComponentsInChildren<UIStorePageItem>().Length == 6);
            Assert.Equal("8,000,000", Client.Text("m_ProductContent/m_ProductItemPrefab(Clone)/m_ChipsValueText"));
            Client.Click("m_BuyButton");
            Assert.Equal("Do you want to buy 8,000,000 chips ?", Client.Text("UIMessageBoxPage/mContentText"));
            Client.Click("UIMessageBoxPage/mYesButton");
            client.RunUntil(() => Client.Find("UIMessageBoxPage/mTitleText") != null && Client.Text("UIMessageBoxPage/mTitleText") == "Purchase Failed");
            // A refused purchase must never send the receipt command 96.
            Assert.False(client.Server.Has("recv: {\"cmd\":96"));
        }
    }

    [Fact]
    public void APaidPurchaseSendsItsReceiptAndTheServersCreditShowsSuccessAndThePlayersChips()
    {
        using (var client = AtHome("on 96 reply {\"cmd\":96,\"Money\":100000,\"TotalHistoryRechargeMoney\":100000}\n"))
        {
            Client.Click("UIHomePage/Pages/Store");
            client.RunUntil(() => Client.Find("m_BuyButton") != null);
            // This is set before the purchase starts, so that purchase pays with receipt-1. The
            // receipt is then sent in command 96 along with the product id.
            StandardPurchasingModule.TestPaysNextPurchase("receipt-1");
            Client.Click("m_BuyButton");
            Client.Click("UIMessageBoxPage/mYesButton");
            client.RunUntil(() => client.Server.Has("recv: {\"cmd\":96,\"productId\":\"com.alsatro.chi.new.500000gold\",\"receipt\":\"receipt-1\""));
            client.RunUntil(() => Client.Find("UIMessageBoxPage/mTitleText") != null && Client.Text("UIMessageBoxPage/mTitleText") == "Purchase Success");
            Assert.Equal("Purchase 100,000 success.", Client.Text("UIMessageBoxPage/mContentText"));
            // The balance stays at the login value until the success box is closed. Then it
            // becomes 50,000 + 100,000 = 150,000.
            Assert.Equal("50,000", Client.Text("UIHomePage/PlayerInfo/mChipsText"));
            Client.Click("UIMessageBoxPage/mYesButton");
            Assert.Equal("150,000", Client.Text("UIHomePage/PlayerInfo/mChipsText"));
        }
    }

    [Fact]
    public void QuickSeatAsksForTheOpenTablesAndItsSearchEntersTheRoomThatTheServerGives()
    {
        // Command 91 is answered with command 28, which enters room 7 of game 4.
        string enter = "on 91 reply {\"cmd\":28,\"body\":{\"result\":true,\"errmsg\":\"\",\"gameid\":\"4\",\"roomid\":\"7\",\"roomInfo\":{\"roomId\":\"7\"},\"memberlist\":[]}}\n";
        using (var client = AtHome(SeatInfo + enter))
        {
            Client.Click("UIHomePage/Games/Texas");
            // Players/0 disappearing shows that the open-table reply has been applied.
            client.RunUntil(() => Client.Find("UIQuickSeatPage/Players/0") == null);
            Client.Click("UIQuickSeatPage/Players/7");
            Client.Click("UIQuickSeatPage/mSearchBtn");
            // The search sends room type 2, 9 players and fast, which matches the one 9-player
            // table of room type 2 in SeatInfo.
            client.RunUntil(() => client.Server.Has("recv: {\"cmd\":91,\"gameid\":\"4\",\"roomType\":2,\"maxPlayer\":9,\"isFast\":true}"));
            client.RunUntil(() => UpdateManager.CurState == "CStateGame");
            Assert.Equal("7", LobbyManager.GetInstance().mEnterRes.roomid);
        }
    }

    [Fact]
    public void QuickSeatShowsOnlyThePlayerCountsAndSpeedsOpenForTheChosenTable()
    {
        using (var client = AtHome(SeatInfo))
        {
            Client.Click("UIHomePage/Games/Domino");
            client.RunUntil(() => Client.Find("UIQuickSeatPage/Players/0") == null);
            // For the default table no 6-player entry is open at index 0, and only one speed entry
            // is offered.
            Assert.Null(Client.Find("UIQuickSeatPage/Players/0"));
            Assert.NotNull(Client.Find("UIQuickSeatPage/Speeds/0"));
            Assert.Null(Client.Find("UIQuickSeatPage/Speeds/1"));
            // The second table has no entry at index 4. The chosen player count moves to index 7,
            // and that entry's text turns black to mark the choice.
            Client.Click("UIQuickSeatPage/Tables/1");
            Assert.Null(Client.Find("UIQuickSeatPage/Players/4"));
            Assert.Equal(7, UIQuickSeatPage.sPlayerLimitIndex);
            Assert.Equal(Color.black, Client.Find("UIQuickSeatPage/Players/7/Text").GetComponent<Text>().color);
            // Opening Domino asks for open tables with game id 5.
            Assert.True(client.Server.Has("recv: {\"cmd\":90,\"gameid\":\"5\"}"));
        }
    }

    [Fact]
    public void TheJackpotListsEachPrizesWinnersNewestFirst()
    {
        using (var client = AtHome(Jackpots))
        {
            Client.Click("UIHomePage/Pages/Jackpot");
            client.RunUntil(() => Client.Find("UIJackpotPage/List/0") != null);
            Assert.Equal("lucky7", Client.Text("UIJackpotPage/List/0/name"));
            Assert.Equal("ace", Client.Text("UIJackpotPage/List/1/name"));
            Assert.Equal("Royal Flush", Client.Text("UIJackpotPage/List/1/prize"));
            Assert.Null(Client.Find("UIJackpotPage/List/2"));
            // The reply holds a single group, so the second tab lists no winners.
            Client.Click("UIJackpotPage/Tabs/1");
            Assert.Null(Client.Find("UIJackpotPage/List/0"));
        }
    }

    [Fact]
    public void TheDominoJackpotAsksForGameFiveAndNamesItsPrizes()
    {
        using (var client = AtHome(Jackpots))
        {
            Client.Click("UIHomePage/Pages/Jackpot");
            client.RunUntil(() => Client.Find("UIJackpotPage/List/0") != null);
            Client.Click("UIJackpotPage/mDuominoButton");
            // The same scripted reply serves this request, but the page names its prizes for
            // Domino.
            client.RunUntil(() => client.Server.Has("recv: {\"cmd\":92,\"gameid\":\"5\"}"));
            client.RunUntil(() => Client.Text("UIJackpotPage/Tabs/0/Text") == "Six God");
            Assert.Equal("Six God", Client.Text("UIJackpotPage/List/0/prize"));
            Assert.NotNull(Client.Find("UIJackpotPage/mDuominoButton/Mark"));
            Assert.Null(Client.Find("UIJackpotPage/mTexasItemButton/Mark"));
            // opened again from the home page, the page shows Texas hold'em again, whose winners it asks for
            Client.Click("UIHomePage/Pages/Jackpot");
            client.RunUntil(() => Client.Text("UIJackpotPage/List/0/prize") == "Royal Flush");
            Assert.Equal("Royal Flush", Client.Text("UIJackpotPage/Tabs/0/Text"));
            Assert.NotNull(Client.Find("UIJackpotPage/mTexasItemButton/Mark"));
            Assert.Null(Client.Find("UIJackpotPage/mDuominoButton/Mark"));
        }
    }

    /// <summary>
    /// Builds one hand record with single quotes and then turns them into escaped double quotes, so
    /// the record can sit as a string inside the reply's nb array. Player1 is in chair 1, which is
    /// also selfChair, and ace is in chair 0.
    /// </summary>
    static string Hand(string id, int jackpot, int time, string cards) =>
        ("{'uniqueId':'" + id + "','roomId':5,'roomType':2,'mxPlayer':6,'smallBlindCount':500,'bigBlindCount':1500000,'JackPot':" + jackpot +
        ",'publicCardList':[" + cards + "],'selfChair':1,'Button':0,'time':" + time + ",'memList':[{'iChairId':0,'name':'ace','bIsSet':true," +
        "'bIsPlay':true,'handCards':[49,33],'winJetton':-1000},{'iChairId':1,'name':'player1','bIsSet':true,'bIsPlay':true,'handCards':[2,3]," +
        "'winJetton':1000}]}").Replace("'", "\\\"");

    [Fact]
    public void TheHandHistoryShowsTheNewestHandAndAChosenOne()
    {
        // H-2 has a jackpot of 2000 and five public cards. H-1 has no jackpot and three cards. H-2
        // is shown first and opened by default.
        string reply = "on 49 reply {\"cmd\":49,\"nb\":[\"" + Hand("H-1", 0, 1714600000, "1,18,35") + "\",\"" + Hand("H-2", 2000, 1714603600, "4,20,36,52,13") + "\"]}\n";
        using (var client = AtHome(reply))
        {
            Client.Click("UIHomePage/Pages/History");
            client.RunUntil(() => Client.Find("UIHistoryPage/mRightRoot") != null);
            Assert.True(client.Server.Has("recv: {\"cmd\":49,\"gameid\":\"4\"}"));
            // The wait page has to be closed once the history has arrived.
            Assert.Null(Client.Find("UIWaitTipsPage"));
            Assert.Equal("2024-05-02  05:46", Client.Text("mLeftRoot/0/mDateText"));
            Assert.Equal("Hand ID: H-2", Client.Text("mGameUniqueId"));
            // Room id 5 is shown padded to three digits.
            Assert.Equal("Table Small 005", Client.Text("mRoomInfoIDText"));
            // Blinds 500 and 1,500,000 are shown as 500/1.5m.
            Assert.Equal("500/1.5m", Client.Text("mRoomInfoValueText"));
            Assert.Equal("Bought Jackpot : 2000", Client.Text("mJackpotValue"));
            Assert.Equal("13D", Client.Find("mRightRoot/Cards/4").GetComponent<Image>().sprite.name);
            // The seats are rotated around the player. Player1, in chair 1, takes seat 0, and ace,
            // in chair 0, takes seat 8. With only two players, seat 2 is absent.
            Assert.Equal("player1", Client.Text("mRightRoot/Seats/0/mPokerRootObj/Game/mNickName"));
            Assert.Equal("ace", Client.Text("mRightRoot/Seats/8/mPokerRootObj/Game/mNickName"));
            Assert.Null(Client.Find("mRightRoot/Seats/2"));
            // Choosing the second row shows H-1. With no jackpot the jackpot line is removed, and
            // with three public cards Cards/3 is absent.
            Client.Click("UIHistoryPage/mLeftRoot/1");
            Assert.Equal("Hand ID: H-1", Client.Text("mGameUniqueId"));
            Assert.Null(Client.Find("mRightRoot/mJackpotValue"));
            Assert.Null(Client.Find("mRightRoot/Cards/3"));
        }
    }

    [Fact]
    public void TheBonusPageOpensWithItsTitleAndItsBackButtonClosesIt()
    {
        using (var client = AtHome(""))
        {
            Client.Click("UIHomePage/Pages/Bonus");
            // A short run lets the page open before its title is read.
            client.Run(0.1f);
            Assert.Equal("Bonus", Client.Text("UIBonusPage/Title"));
            Client.Click("UIBonusPage/mBackButton");
            client.Run(0.1f);
            Assert.Null(Client.Find("UIBonusPage"));
        }
    }
}
