using System;
using System.IO;
using Game6;
using Poker7Proto;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// Game6, seven poker, against the server stand-in: the round of stubs/GameServer/scripts/game6.txt (machine 801,
// entered after login because the server says the player is in it), and its variations.
public class Game6Tests
{
    /// <summary>
    /// Read once when the class is first used and shared by all tests, which only take rewritten
    /// copies through Replace.
    /// </summary>
    static readonly string Round = File.ReadAllText(System.IO.Path.Combine(Root(), "stubs/GameServer/scripts/game6.txt"));
    /// <summary>
    /// Eleven rates by hand type, used as both the win table and the bet table; the pay table test
    /// reads row 4 from the 10 at index 6.
    /// </summary>
    const string Rates = "[0,1,2,3,5,7,10,40,100,200,500]";

    /// <summary>
    /// Walks up from the test binaries to the folder holding Program.sln; GetParent gives null at
    /// the drive root, so a missing solution ends in an exception.
    /// </summary>
    static string Root()
    {
        string root = AppContext.BaseDirectory;
        while (!File.Exists(System.IO.Path.Combine(root, "Program.sln"))) root = Directory.GetParent(root).FullName;
        return root;
    }

    static string Gm(int sub, string json)
    {
        // JsonSerializer.Serialize on a string yields a quoted, escaped JSON string literal, so
        // any inner JSON fits in privatedata; the result is a cmd 9 message for gameid 6.
        return "{\"cmd\":9,\"gameid\":\"6\",\"subcmd\":" + sub + ",\"body\":{\"privatedata\":" + System.Text.Json.JsonSerializer.Serialize(json) + "}}";
    }

    static string Enter(int seq, string player, int state, bool reconnect = false)
    {
        // The room info sets a blind of 10, a cash-to-credit ratio of 10 and a call-in of 1,000.
        // It also carries the game status: sequence, the player whose hand is shown, state and
        // both rate tables. It is stored as a serialized string inside fixRoomPrivate, and
        // isReconnect marks a reply to a resync.
        string info = "{\"blind\":10,\"coinToCash\":10,\"callInCoin\":1000,\"gameStatus\":{\"logicSeq\":" + seq + ",\"nowPlayer\":" + player +
            ",\"gameUniqueId\":77,\"mWinGet\":" + Rates + ",\"bBet\":" + Rates + ",\"gameStatus\":" + state + ",\"fullSet\":1}}";
        return "{\"cmd\":28,\"body\":{\"result\":true,\"gameid\":\"6\",\"roomid\":\"801\",\"isReconnect\":" + (reconnect ? "true" : "false") +
            ",\"roomInfo\":{\"roomId\":\"801\",\"fixRoomPrivate\":" + System.Text.Json.JsonSerializer.Serialize(info) + "}}}";
    }

    static Client AtTheTable(string script)
    {
        var client = new Client(script);
        client.RunUntil(() => NetManager.GetConnectStatus() == ConnectStatus.enConnectStatus_Connected);
        Client.Type("mAccountInput", "player1");
        Client.Type("mPasswordInput", "secret");
        Client.Click("mLoginButton");
        // Both must hold: the game root exists and the room reply has set the room label.
        client.RunUntil(() => UIGame6Root.GetInstance() != null && Client.Text("mRoomIdText") == "ROOM 801");
        return client;
    }

    static void Seated(Client client)
    {
        // Calls in, waits until the player's name is shown, then runs briefly for the rest of the
        // reply.
        Client.Click("mConvertButton");
        client.RunUntil(() => Client.Text("mPlayerNameText") == "player1");
        client.Run(0.2f);
    }

    static void Bet(Client client, int cards)
    {
        // Waits until card number cards is active in the hierarchy, then 1.2 seconds so the deal
        // finishes before the next bet.
        Client.Click("mBetButton");
        client.RunUntil(() => Shown("CardPoker/Card" + cards));
        client.Run(1.2f);
    }

    /// <summary>
    /// Checks activeInHierarchy rather than existence, since hidden controls stay in the scene.
    /// </summary>
    static bool Shown(string path) { GameObject go = Client.Find(path); return go != null && go.activeInHierarchy; }

    static string Credit() { return Client.Text("Chips/Credit/Value"); }

    [Fact]
    public void AFreeMachineShowsItsTableAndCallingInSeatsThePlayerWithCreditAndCash()
    {
        using (var client = AtTheTable(Round))
        {
            Assert.True(Shown("mTishiText"));
            Assert.False(Shown("Chips/Cash"));
            Assert.Equal("0", Credit());
            Seated(client);
            // Calling in with no credit sends nowCoin 0 and callCoinCount 1; 1,000 cash at a ratio
            // of 10 gives a credit of 100, and the cash panel, hidden before, now shows.
            Assert.True(client.Server.Has("\"subcmd\":1,\"body\":{\"privatedata\":\"{\\\"nowCoin\\\":0,\\\"callCoinCount\\\":1}\"}"));
            Assert.Equal("100", Credit());
            Assert.Equal("CASH: 49,000", Client.Text("Chips/Cash"));
            Assert.Equal("P :501", Client.Text("mUniqueIdText"));
            Assert.False(Shown("mTishiText"));
        }
    }

    [Fact]
    public void AWatcherSeesTheOthersHandWithoutTheControls()
    {
        string other = "{\"playerid\":\"2002\",\"playerNickName\":\"rich\",\"holeCards\":[1,18,35],\"totalJetton\":500,\"betLists\":[10,10],\"fullSet\":1}";
        string deal = "after 2 send " + Gm(6, "{\"logicSeq\":31,\"cardList\":[1,18,35,2,3]}") + "\n";
        // The round's room reply is swapped for one whose shown player is someone else holding
        // five cards. The table opens in view mode, with the bet controls and cash hidden. The
        // appended deal of the same five cards at sequence 31 must keep them face up.
        using (var client = AtTheTable(Round.Replace("on 28 reply", "#") + "on 28 reply " + Enter(30, other.Replace("[1,18,35]", "[1,18,35,2,3]"), 5) + "\n" + deal))
        {
            Assert.Equal("rich", Client.Text("mPlayerNameText"));
            Assert.Equal("VIEW MODE", Client.Text("mViewModeText"));
            Assert.Equal("500", Credit());
            Assert.False(Shown("mBetButton"));
            Assert.False(Shown("mCoinBtnRoot"));
            Assert.False(Shown("Chips/Cash"));
            Assert.Equal("[2H]", "[" + Client.Find("CardPoker/Card2").GetComponent<Image>().sprite.name + "]");
            // the same five cards dealt again stay face up
            client.RunUntil(() => UIGame6Root.GetInstance().GetLogicSeq() == 31);
            client.Run(0.5f);
            Assert.Equal("[3D]", "[" + Client.Find("CardPoker/Card5").GetComponent<Image>().sprite.name + "]");
        }
    }

    [Fact]
    public void CallingOutTurnsTheCreditBackIntoCash()
    {
        using (var client = AtTheTable(Round))
        {
            Seated(client);
            // Calling out sends subcmd 2 with the credit of 100; the credit drops to 0 and a
            // second later the cash shows 58,600.
            Client.Click("mCoinOutButton");
            client.RunUntil(() => Credit() == "0");
            Assert.True(client.Server.Has("\"subcmd\":2,\"body\":{\"privatedata\":\"{\\\"nowCoin\\\":100,"));
            client.Run(1f);
            Assert.Equal("CASH: 58,600", Client.Text("Chips/Cash"));
        }
    }

    [Fact]
    public void EachBetDealsTheNextCardsAndFoldOpensFromTheSecondBet()
    {
        using (var client = AtTheTable(Round))
        {
            Seated(client);
            // Fold before the second bet does nothing: no betType 1 is sent.
            Client.Click("mFoldButton");
            client.Run(0.5f);
            Assert.False(client.Server.Has("{\\\"betType\\\":1}"));
            Bet(client, 2);
            Assert.False(Shown("CardPoker/Card3"));
            // The first bet takes 10 from the credit of 100 and leaves a chip of 10; row 4 pays
            // rate 10 × last bet 10 × one bet = 100.
            Assert.Equal("90", Credit());
            Assert.Equal("10", Client.Text("mChipsValueTexts0"));
            Assert.Equal("100", Client.Text("Row4/Value"));
            Bet(client, 3);
            Assert.Equal("[13H]", "[" + Client.Find("CardPoker/Card3").GetComponent<Image>().sprite.name + "]");
            Client.Click("mFoldButton");
            // After the third card, Fold sends betType 1.
            client.RunUntil(() => client.Server.Has("{\\\"betType\\\":1}"));
        }
    }

    [Fact]
    public void TheResultNamesTheHandAndSaveCountsTheFulBonusAndTheWinIntoTheCredit()
    {
        using (var client = AtTheTable(Round))
        {
            Seated(client);
            // Bets for cards 2, 3 and 4, then one more until card 7 shows, after which the button
            // turns to SAVE.
            for (int cards = 2; cards <= 4; cards++) Bet(client, cards);
            Bet(client, 7);
            client.RunUntil(() => Client.Text("mBetButton/Label") == "SAVE");
            client.Run(0.5f);
            Assert.Equal("FULL HOUSE", Client.Text("Result/CardType"));
            Assert.True(Shown("CardPoker/Card5/Win"));
            Assert.False(Shown("CardPoker/Card6/Win"));
            Client.Click("mBetButton");
            // SAVE sends subcmd 8; three seconds in, the credit lies between its start and the end
            // of 960, which it reaches within 15 seconds.
            client.RunUntil(() => client.Server.Has("\"subcmd\":8"));
            client.Run(3f);
            long counting = long.Parse(Credit());
            Assert.InRange(counting, 61, 959);
            client.RunUntil(() => Credit() == "960", 15f);
            Assert.True(Shown("CardPoker/FulWin"));
            // The ful win image must play its frames forward and back; SlotsTests.Frames collects
            // the sprite names shown and this sequence must appear among them.
            string yoyo = " FulWin FulWin1 FulWin2 FulWin1 FulWin FulWin1 FulWin2 FulWin1 FulWin ";
            Assert.Contains(SlotsTests.Frames(Client.Find("CardPoker/FulWin").GetComponent<Image>(), 5), yoyo);
        }
    }

    [Fact]
    public void StopWinEndsTheCountAndTheNextRoundShowsTheWholeCredit()
    {
        using (var client = AtTheTable(Round))
        {
            Seated(client);
            for (int cards = 2; cards <= 4; cards++) Bet(client, cards);
            Bet(client, 7);
            client.RunUntil(() => Client.Text("mBetButton/Label") == "SAVE");
            Client.Click("mBetButton");
            client.RunUntil(() => Shown("mStopWinButoon"));
            client.Run(1f);
            // Stop Win cuts the count short; the next round (P :502) shows the full credit of 960,
            // the FUL rank K and the button back at BET.
            Client.Click("mStopWinButoon");
            client.RunUntil(() => Client.Text("mUniqueIdText") == "P :502");
            Assert.Equal("960", Credit());
            Assert.Equal("FUL K", Client.Text("Chips/Ful"));
            Assert.Equal("BET", Client.Text("mBetButton/Label"));
        }
    }

    [Fact]
    public void TheJackpotAndMurniWinsAreCountedIntoTheCreditToo()
    {
        string me = "{\"playerid\":\"1001\",\"playerNickName\":\"player1\",\"holeCards\":[],\"totalJetton\":100,\"allPacketJetton\":49000,\"betLists\":[],\"fullSet\":1}";
        // The result pays jpWin 300, murniWin 200 and winJetton 40 on a credit of 100, so the
        // count ends at 100 + 300 + 200 + 40 = 640.
        string res = "{\"logicSeq\":11,\"cardList\":[1,17,33,49,66,2,3],\"ShowKeyCard\":[1,17,33,49],\"cardType\":7,\"jPCardType\":10," +
            "\"nowPlayer\":{\"totalJetton\":100,\"jpWin\":300,\"murniWin\":200,\"winJetton\":40}}";
        // The round's room and 9:15 rules are replaced: the player enters at sequence 10 in state
        // 1 with credit 100, and the 9:15 request, triggered here by the cash refresh click, is
        // answered with this subcmd 8 result.
        using (var client = AtTheTable(Round.Replace("on 28 reply", "#").Replace("on 9:15 reply", "#") + "on 28 reply " + Enter(10, me, 1) + "\non 9:15 reply " + Gm(8, res) + "\n"))
        {
            Client.Click("mCashRefreshButton");
            client.RunUntil(() => Shown("mStopWinButoon"));
            client.RunUntil(() => Credit() == "640", 20f);
            Assert.True(Shown("CardPoker/WinImg"));
        }
    }

    [Fact]
    public void ChoosingTheFulRankSendsItAndShowsTheServersRank()
    {
        using (var client = AtTheTable(Round))
        {
            Seated(client);
            Client.Click("mFullHouseBtn");
            client.Run(0.2f);
            // Rank A is not selectable; choosing K sends card 13 in subcmd 3, closes the page, and
            // the label shows the server's FUL K.
            Assert.False(Client.Find("Game6EditFULPage/Ranks/A").GetComponent<Button>().interactable);
            Client.Click("Game6EditFULPage/Ranks/K");
            client.RunUntil(() => Client.Text("Chips/Ful") == "FUL K");
            Assert.True(client.Server.Has("\"subcmd\":3,\"body\":{\"privatedata\":\"{\\\"card\\\":13}\"}"));
            Assert.Null(Client.Find("Game6EditFULPage"));
        }
    }

    [Fact]
    public void TheTipsAndRulesPagesOpenAndClose()
    {
        using (var client = AtTheTable(Round))
        {
            // The tips page opens on entry with the room's ratio of 10 and is gone 2.5 seconds
            // later.
            Assert.Equal("Cash/Chips: 10/1 in this room", Client.Text("Game6TipsPage/Root/mContentImage/mContentText"));
            client.Run(2.5f);
            Assert.Null(Client.Find("Game6TipsPage"));
            Client.Click("mRulerButton");
            client.Run(0.1f);
            Client.Click("Game6RulesPage/mPg1/mPage1RightBtn");
            Assert.True(Shown("Game6RulesPage/mPg2"));
            Assert.False(Shown("Game6RulesPage/mPg1"));
            Client.Click("Game6RulesPage/mCloseButton");
            client.Run(0.1f);
            Assert.Null(Client.Find("Game6RulesPage"));
        }
    }

    [Fact]
    public void ExitAsksAndOkLeavesToTheLobby()
    {
        using (var client = AtTheTable(Round))
        {
            // A box opened with the OK_NO_CLOSE type hides its close button, and the exit box
            // opened next must show it again, so that setting does not carry over between boxes.
            UIManager.ShowUI(UIGame6Config.S_GAME6_TISHIPAGE, false).GetComponent<UIGame6TishiPage>().OpenMessageBox(enMessageBoxType.enMessageBoxType_OK_NO_CLOSE, "Notice", "Wait", null);
            client.Run(0.1f);
            Assert.False(Shown("Game6TishiPage/Root/mCloseButton"));
            Client.Click("mExitButton");
            client.Run(0.2f);
            Assert.Equal("Leave this table?", Client.Text("Game6TishiPage/Root/mContentText"));
            Assert.True(Shown("Game6TishiPage/Root/mCloseButton"));
            Client.Click("Game6TishiPage/Root/mCancelButton");
            client.Run(0.2f);
            // Cancel sends no leave request; OK leaves, returns to CStateHome, removes the game
            // root and sets the coin to 58,600.
            Assert.False(client.Server.Has("recv: {\"cmd\":32"));
            Client.Click("mExitButton");
            client.Run(0.2f);
            Client.Click("Game6TishiPage/Root/mOkButton");
            client.RunUntil(() => UpdateManager.CurState == "CStateHome");
            Assert.True(UIGame6Root.GetInstance() == null);
            Assert.Equal(58600, LoginManager.GetInstance().GetAccountBaseInfo().coin);
        }
    }

    [Fact]
    public void AGapInTheSequenceAsksForAResyncAndTheRevertRestoresIt()
    {
        // The refresh reply jumps from sequence 10 to 40, so the client asks for a resync with cmd
        // 51. The script answers with a reconnect room reply at sequence 50 and no player, and the
        // table is restored with its tip.
        string script = Round.Replace("on 9:15 reply", "#") + "on 9:15 reply " + Gm(15, "{\"logicSeq\":40,\"allPacketJetton\":1}") + "\n" +
            "on 51 reply " + Enter(50, "{\"playerid\":null,\"holeCards\":[]}", 0, true) + "\n";
        using (var client = AtTheTable(script))
        {
            Assert.Equal(10, UIGame6Root.GetInstance().GetLogicSeq());
            Client.Click("mCashRefreshButton");
            client.RunUntil(() => client.Server.Has("recv: {\"cmd\":51}"));
            client.RunUntil(() => UIGame6Root.GetInstance().GetLogicSeq() == 50);
            Assert.Equal("ROOM 801", Client.Text("mRoomIdText"));
            Assert.Equal("The game has been restored", Client.Text("Game6TipsPage/Root/mContentImage/mContentText"));
        }
    }

    // The rules under the round, on the machine's own panel.
    static UIGame6Chips Chips() { return Client.Find("Chips").GetComponent<UIGame6Chips>(); }

    [Fact]
    public void ThePayTableIsTheRateTimesTheLastBetTimesTheBetsOnceBetsArePlaced()
    {
        using (var client = AtTheTable(Round))
        {
            // Pay table rule: once betting has started a row shows rate × last bet × number of
            // bets. One bet of 10 gives row 4 (rate 10) 100; bets of 10 and 20 give 10 × 20 × 2 =
            // 400. In the null state the row shows the bare rate, and the bonus and chip labels
            // are empty.
            Chips().SetChipsCount(GameStateType.enGameState_waitBet_2, false, new[] { 10 });
            Assert.Equal("100", Client.Text("Row4/Value"));
            Assert.Equal("100", Client.Text("Chips/Bonus"));
            Chips().SetChipsCount(GameStateType.enGameState_waitCompareCard, false, new[] { 10, 20 });
            Assert.Equal("400", Client.Text("Row4/Value"));
            Assert.Equal("300", Client.Text("Chips/Bonus"));
            Assert.Equal("20", Client.Text("mChipsValueTexts1"));
            Chips().SetChipsCount(GameStateType.enGameState_Null, false, null);
            Assert.Equal("10", Client.Text("Row4/Value"));
            Assert.False(Shown("Chips/Bonus") && Client.Text("Chips/Bonus").Length > 0);
            Assert.False(Shown("mChipsValueTexts0") && Client.Text("mChipsValueTexts0").Length > 0);
        }
    }

    [Fact]
    public void AHandsRowIsTenLessItsTypeAndTypesOutsideTheTableChangeNoRow()
    {
        using (var client = AtTheTable(Round))
        {
            // A hand of type t writes row 10 − t, so type 10 lands on Row0. Types 0 and 11 would
            // fall on rows 10 and −1, which do not exist, so Row9 keeps its rate of 1.
            Chips().SetOnlyWin(77, 10);
            Assert.Equal("77", Client.Text("Row0/Value"));
            Chips().SetOnlyWin(88, 0);
            Chips().SetOnlyWin(88, 11);
            Assert.Equal("1", Client.Text("Row9/Value"));
            Chips().SetValueRed(10 - 0, 99);
            Assert.Equal("99", Client.Text("Row9/Value"));
        }
    }

    [Fact]
    public void ACountUpTakesASecondAHundredAndEndsOnTheSum()
    {
        using (var client = AtTheTable(Round))
        {
            Seated(client);
            // EndOnlyWin returns the count-up time, 3.34 seconds for 1,234 at type 6; the credit
            // climbs from 100 to 1,334 and is still in between after 1.5 seconds.
            Assert.Equal(3.34f, Chips().EndOnlyWin(1234, 6), 3);
            client.Run(1.5f);
            Assert.InRange(long.Parse(Credit().Replace(",", "")), 101, 1333);
            client.Run(2f);
            Assert.Equal("1,334", Credit());
            // A zero shadow win takes no time; a win of 50 at type 0 returns 0 yet is still added,
            // 1,334 + 50 = 1,384, and no chips sound is left playing.
            Assert.Equal(0f, Chips().EndShadowWin(0));
            // a win outside the table's hands is counted too, and no count-up leaves its sound looping
            Assert.Equal(0f, Chips().EndOnlyWin(50, 0));
            client.Run(0.5f);
            Assert.Equal("1,384", Credit());
            Assert.DoesNotContain(GameObject.Find("Boot").GetComponents<AudioSource>(), s => s.isPlaying && s.clip != null && s.clip.name == "SevenPoker_CHIPS_MOVETO_TABLE");
        }
    }
}
