using UnityEngine;
using UnityEngine.UI;
using Xunit;

// Game4, Texas hold'em: the table and its seats, entered from the lobby (the server sends the player back to room
// 101: Alice on chair 1, Bob on 3, Carol on 5 of six), fed by the server stand-in.
public class Game4Tests
{
    /// <summary>
    /// Each line is a rule "on &lt;cmd&gt; reply &lt;json&gt;"; two cmd 1 rules answer the login
    /// with the account, its coin as given, and the game list. The room allows 1,000 to 20,000 and
    /// six players, with members on chairs 1, 3 and 5.
    /// </summary>
    static string Room(long coin)
    {
        return "on 50 reply {\"cmd\":50}\n" +
            "on 1 reply {\"cmd\":1,\"body\":{\"result\":true,\"data\":{\"id\":\"1001\",\"token\":\"t\",\"name\":\"player1\",\"coin\":" + coin + "}}}\n" +
            "on 1 reply {\"cmd\":3,\"body\":{\"gamelist\":[{\"gameid\":\"4\",\"name\":\"Texas\"}]}}\n" +
            "on 46 reply {\"cmd\":46,\"body\":{\"isInRoom\":true,\"gameid\":\"4\",\"roomid\":\"101\"}}\n" +
            "on 28 reply {\"cmd\":28,\"body\":{\"result\":true,\"gameid\":\"4\",\"roomid\":\"101\",\"roomInfo\":{\"roomId\":\"101\",\"fixRoomPrivate\":\"{\\\"minGold\\\":1000,\\\"maxGold\\\":20000,\\\"maxPlayer\\\":6}\"}," +
            "\"memberlist\":[{\"id\":\"2001\",\"name\":\"Alice\",\"icon\":\"3\",\"jetton\":8000,\"chair\":1},{\"id\":\"2002\",\"name\":\"Bob\",\"icon\":\"5\",\"jetton\":500,\"chair\":3},{\"id\":\"2003\",\"name\":\"Carol\",\"icon\":\"2\",\"jetton\":3000,\"chair\":5}]}}\n";
    }

    // After the room, the server seats player1 on chair 4 (seat 0) and starts a hand (button: Carol).
    const string SitMe = "on 28 reply {\"cmd\":29,\"body\":{\"result\":true,\"member\":{\"id\":\"1001\",\"name\":\"player1\",\"icon\":\"1\",\"jetton\":5000,\"chair\":4}}}\n";
    /// <summary>
    /// Hand start as subcmd 1: the button is chair 5, chairs 1, 3, 4 and 5 play, and player1 holds
    /// cards 49 and 1.
    /// </summary>
    static readonly string Start = Game(1, "{\"logicSeq\":1,\"button\":5,\"playChairs\":[1,3,4,5],\"handCards\":[49,1]}");

    /// <summary>
    /// Wraps a game message as cmd 9, gameid 4, answering cmd 28; the inner JSON sits in
    /// privatedata as a string, and only its double quotes are escaped.
    /// </summary>
    static string Game(int sub, string json)
    {
        return "on 28 reply {\"cmd\":9,\"gameid\":\"4\",\"subcmd\":" + sub + ",\"body\":{\"privatedata\":\"" + json.Replace("\"", "\\\"") + "\"}}\n";
    }

    static Client AtTable(string script)
    {
        var client = new Client(script);
        client.RunUntil(() => NetManager.GetConnectStatus() == ConnectStatus.enConnectStatus_Connected);
        Client.Type("mAccountInput", "player1");
        Client.Type("mPasswordInput", "secret");
        Client.Click("mLoginButton");
        // Waiting for a seat's nickname means the room reply has been applied and the seats are
        // drawn.
        client.RunUntil(() => Client.Find("Seat1/mPokerRootObj/Game/mNickName") != null);
        return client;
    }

    static string Poker(int seat, string path) { return "Seat" + seat + "/mPokerRootObj/Game/" + path; }
    static string Sprite(string path) { return Client.Find(path).GetComponent<Image>().sprite.name; }

    [Fact]
    public void TheSeatsShowTheMembersAndTheEmptyOnesOfferToSit()
    {
        using (AtTable(Room(50000)))
        {
            // Before sitting, chair 1 (Alice) shows on Seat1 and chair 3 (Bob) on Seat5.
            Assert.Equal("Alice", Client.Text(Poker(1, "mNickName")));
            Assert.Equal("8,000", Client.Text(Poker(1, "mChipsText")));
            Assert.Equal("head_3", Sprite(Poker(1, "mHeadImage")));
            Assert.Equal("Bob", Client.Text(Poker(5, "mNickName")));
            // An empty seat has only its sit-down part with the arrow, and no poker part.
            Assert.Equal("Sit down", Client.Text("Seat0/mSitdownRootObj/mSitdownButton/Label"));
            Assert.NotNull(Client.Find("Seat0/mSitdownRootObj/jiantou"));
            Assert.Null(Client.Find("Seat0/mPokerRootObj"));
        }
    }

    [Fact]
    public void SittingDownTurnsTheSeatsSoThatThePlayerIsAtTheBottom()
    {
        using (var client = AtTable(Room(50000) + SitMe))
        {
            // After SitMe, chair 4 is drawn on Seat0, Carol (chair 5) moves to Seat1 and Alice
            // (chair 1) to Seat5. Empty seats turn to Invite and no sit-down button remains.
            client.RunUntil(() => Client.Find(Poker(0, "mNickName")) != null);
            Assert.Equal("player1", Client.Text(Poker(0, "mNickName")));
            Assert.Equal("Carol", Client.Text(Poker(1, "mNickName")));
            Assert.Equal("Alice", Client.Text(Poker(5, "mNickName")));
            Assert.Equal("Invite", Client.Text("Seat3/mInviteRootObj/mInviteButton/Label"));
            Assert.Null(Client.Find("mSitdownButton"));
        }
    }

    [Fact]
    public void ASitDownWithTooFewCoinsGivesItsTipAndOpensNoTakeCoinPage()
    {
        using (var client = AtTable(Room(500)))
        {
            // The account has 500 coins against the room's minimum of 1,000, so the client refuses
            // with a tip and never opens the take-coin page.
            Client.Click("Seat0/mSitdownRootObj/mSitdownButton");
            client.Run(0.1f);
            Assert.Equal("Not enough coins to sit down", Client.Text("UITipsPage/mContentText"));
            Assert.Null(UIManager.GetPage("UITakeCoinPage"));
        }
    }

    [Fact]
    public void ARefusedSitDownShowsTheServersMessage()
    {
        // The cmd 29 reply refuses the seat; its errmsg is shown and the sit-down button stays.
        using (var client = AtTable(Room(50000) + "on 28 reply {\"cmd\":29,\"body\":{\"result\":false,\"errmsg\":\"The seat is taken\"}}\n"))
        {
            client.RunUntil(() => Client.Find("UITipsPage/mContentText") != null);
            Assert.Equal("The seat is taken", Client.Text("UITipsPage/mContentText"));
            Assert.NotNull(Client.Find("Seat0/mSitdownRootObj/mSitdownButton"));
        }
    }

    [Fact]
    public void TheDealShowsMyCardsFaceUpTheOthersBacksAndTheDealerButton()
    {
        using (var client = AtTable(Room(50000) + SitMe + Start))
        {
            // Waiting for the second hand card makes sure the deal has been drawn. My cards show
            // faces, the others show card_back, and the dealer mark sits on Carol's seat, chair 5,
            // which IsBanker confirms.
            client.RunUntil(() => Client.Find(Poker(0, "mHandCardRoot/Poker1")) != null);
            Assert.Equal("1S", Sprite(Poker(0, "mHandCardRoot/Poker0")));
            Assert.Equal("1D", Sprite(Poker(0, "mHandCardRoot/Poker1")));
            Assert.Equal("card_back", Sprite(Poker(5, "mHandCardRoot/Poker0")));
            Assert.Equal("card_back", Sprite(Poker(1, "mHandCardRoot/Poker1")));
            Assert.Equal("dealer", Sprite(Poker(1, "mZhangJiaImage")));
            Assert.Null(Client.Find(Poker(0, "mZhangJiaImage")));
            Assert.True(UIGame4Root.GetInstance().IsBanker(5));
        }
    }

    [Fact]
    public void AnActionShowsItsChipAndBetAZeroStackIsAllInAndTheTurnTimerRuns()
    {
        // Chair 3 bets 100, then 400 with no stack left (betState 6), so its chip shows 500 and
        // its stack ALL IN; chair 5's betState 7 shows the fold chip, and subcmd 3 starts chair
        // 4's 15-second timer.
        string bets = Game(2, "{\"logicSeq\":2,\"chair\":3,\"betState\":0,\"betJetton\":100,\"jetton\":400}") +
            Game(2, "{\"logicSeq\":3,\"chair\":3,\"betState\":6,\"betJetton\":400,\"jetton\":0}") +
            Game(2, "{\"logicSeq\":4,\"chair\":5,\"betState\":7,\"betJetton\":0,\"jetton\":3000}") +
            Game(3, "{\"logicSeq\":5,\"chair\":4,\"useTime\":0,\"totalTime\":15}");
        using (var client = AtTable(Room(50000) + SitMe + Start + bets))
        {
            client.RunUntil(() => Client.Find(Poker(0, "mTimeCutdown/mTimeText")) != null);
            Assert.Equal("chip_RIASE", Sprite(Poker(8, "mPlayerChip/mStateImage")));
            Assert.Equal("500", Client.Text(Poker(8, "mPlayerChip/mChipsText")));
            Assert.Equal("ALL IN", Client.Text(Poker(8, "mChipsText")));
            Assert.Equal("chip_FOLD", Sprite(Poker(1, "mPlayerChip/mStateImage")));
            Assert.Equal("15", Client.Text(Poker(0, "mTimeCutdown/mTimeText")));
            client.Run(2.1f);
            // After 2.1 seconds the timer reads 13, and the logic sequence is the last message's
            // 5.
            Assert.Equal("13", Client.Text(Poker(0, "mTimeCutdown/mTimeText")));
            Assert.Equal(5, UIGame4Root.GetInstance().GetLogicSeq());
        }
    }

    [Fact]
    public void TheShowdownShowsTheCardsAndGivesThePotLessTheFeeToTheWinner()
    {
        // The pot pays 1,425 to chair 4 after a fee of 75, so player1's stack of 5,000 becomes
        // 6,425. Chair 1's hole cards turn face up, and the fee label is checked after a further
        // 1.6 seconds.
        string result = Game(4, "{\"logicSeq\":6,\"players\":[{\"chair\":1,\"holeCards\":[10,27],\"cardList\":[10,27,42,7,5]},{\"chair\":4,\"holeCards\":[49,1],\"cardList\":[49,1,42,7,5]}]," +
            "\"pots\":[{\"winChair\":4,\"winJetton\":1425,\"feeJetton\":75,\"winNoticeType\":1,\"bestCards\":[49,1,42,7,5]}]}");
        using (var client = AtTable(Room(50000) + SitMe + Start + result))
        {
            client.RunUntil(() => !string.IsNullOrEmpty(Client.Text(Poker(0, "mGetChipsAnimation/mWinText"))));
            Assert.Equal("10D", Sprite(Poker(5, "mHandCardRoot/Poker0")));
            Assert.Equal("11H", Sprite(Poker(5, "mHandCardRoot/Poker1")));
            Assert.Equal("+1,425", Client.Text(Poker(0, "mGetChipsAnimation/mWinText")));
            Assert.Equal("6,425", Client.Text(Poker(0, "mChipsText")));
            Assert.Equal("win_1", Sprite(Poker(0, "mPlayerResult/mWinEffect")));
            Assert.NotNull(Client.Find(Poker(0, "mHandCardRoot/Poker0/SelectPoker")));
            client.Run(1.6f);
            Assert.Equal("Fee: 75", Client.Text(Poker(0, "mCardTypeAndFee")));
        }
    }

    [Fact]
    public void ALeavingPlayerEmptiesTheSeatAndAChatLineShowsAtItsSeat()
    {
        // Subcmd 6 puts a chat line at chair 1's seat and subcmd 5 removes chair 3, whose Seat5
        // turns back into a sit-down seat; the chat line is gone 3.1 seconds later.
        string more = Game(6, "{\"chair\":1,\"text\":\"Good luck!\"}") + Game(5, "{\"logicSeq\":2,\"chair\":3,\"turnJetton\":0}");
        using (var client = AtTable(Room(50000) + more))
        {
            client.RunUntil(() => Client.Find("Seat5/mSitdownRootObj/mSitdownButton") != null);
            Assert.Equal("Good luck!", Client.Text("Seat1/mTalk/mTalkText"));
            Assert.Null(Client.Find("Seat5/mPokerRootObj"));
            client.Run(3.1f);
            Assert.Null(Client.Find("Seat1/mTalk"));
        }
    }
}
