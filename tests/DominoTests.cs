/*
 * Drives game 5 the way a player reaches it: log in, tap Domino on the home page, search a quick
 * seat, then inspect the 3D table and its 2D overlay by object path. Each test builds a server
 * script from Login plus lines made by Enter, Msg and Hand. AtTable plays that script through to
 * the table. The helpers Text3D, Shown, Mesh and Chips then read TextMesh text, whether an object
 * is active, tile mesh names and the sum of chip values. A script line reads "on trigger reply
 * message". Several lines may share a trigger, as command 1 and command 91 do here.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The domino point game (game 5) against the server stand-in, entered by the home page's Domino quick seat: the
// seats of 5 and 7 seat tables, sitting down, the deal, the bets, pots and pay-out with their chip heaps, the turn
// ring, the show-down and the last tile; then the chip heaps' arithmetic.
public class DominoTests
{
    /// <summary>
    /// Answers command 50 with itself and command 1 with two replies: the account with 50000 coins,
    /// then a game list holding game 5. Command 90 is answered with one room type of 7 players.
    /// </summary>
    const string Login = "on 50 reply {\"cmd\":50}\n" +
        "on 1 reply {\"cmd\":1,\"body\":{\"result\":true,\"data\":{\"id\":\"1001\",\"token\":\"t\",\"name\":\"player1\",\"coin\":50000}}}\n" +
        "on 1 reply {\"cmd\":3,\"body\":{\"gamelist\":[{\"gameid\":\"5\",\"name\":\"Domino\"}]}}\n" +
        "on 90 reply {\"cmd\":90,\"body\":{\"openThings\":[{\"roomType\":1,\"maxPlayer\":7,\"isFast\":false}]}}\n";

    // The room the quick seat enters: lucky at chair 0 and tiger at chair 4, the player at chair 2 if seated.
    static string Enter(int seats, bool seated, long minGold = 1000)
    {
        string member = "{\"id\":\"%0\",\"name\":\"%1\",\"icon\":%2,\"jetton\":%3,\"chair\":%4,\"bReady\":true}";
        // Icon and chair both take the chair number, so the player at chair 2 gets icon 2, which
        // the seat test reads back as texture head_2.
        string M(string id, string name, int chair, long jetton) => member.Replace("%0", id).Replace("%1", name).Replace("%2", chair.ToString()).Replace("%3", jetton.ToString()).Replace("%4", chair.ToString());
        // The player (id 1001, 5000 chips) is only in the member list when seated; otherwise the
        // test starts as a watcher.
        string members = M("2002", "lucky", 0, 8000) + "," + M("2003", "tiger", 4, 12000) + (seated ? "," + M("1001", "player1", 2, 5000) : "");
        // fixRoomPrivate is JSON carried inside a JSON string, so its quotes are escaped once
        // more. With seats 7 and the default minGold it unescapes to
        // {"maxPlayer":7,"minGold":1000,"maxGold":200000}.
        return "on 91 reply {\"cmd\":28,\"body\":{\"result\":true,\"gameid\":\"5\",\"roomid\":\"501\",\"roomInfo\":{\"roomId\":\"501\",\"fixRoomPrivate\":\"{\\\"maxPlayer\\\":" +
            seats + ",\\\"minGold\\\":" + minGold + ",\\\"maxGold\\\":200000}\"},\"memberlist\":[" + members + "]}}\n";
    }

    // A game message of game 5 that the server sends on the trigger (a command, or command:sub-command).
    static string Msg(string on, int sub, string body)
    {
        // The body travels as the string privatedata, so its quotes gain a backslash. A trigger
        // such as "9:16" answers command 9 with sub-command 16, while "91" answers command 91
        // itself.
        return "on " + on + " reply {\"cmd\":9,\"gameid\":\"5\",\"subcmd\":" + sub + ",\"body\":{\"privatedata\":\"" + body.Replace("\"", "\\\"") + "\"}}\n";
    }

    /// <summary>
    /// Dealer at chair 0; chairs 0, 2 and 4 are in the hand, and the player holds tiles 12, 34 and
    /// 6. Chair 2 posts 100 (4900 left) and chair 4 posts 200 (11800 left), then the turn goes to
    /// chair 0 with 2000 of 4000 left.
    /// </summary>
    const string Deal = "{\"dealer\":0,\"chairs\":[0,2,4],\"handCards\":[12,34,6],\"blinds\":[{\"chair\":2,\"betState\":7,\"totalJetton\":4900,\"betJetton\":100}," +
        "{\"chair\":4,\"betState\":8,\"totalJetton\":11800,\"betJetton\":200}],\"turn\":{\"chair\":0,\"leftTime\":2000,\"totalTime\":4000}}";
    /// <summary>
    /// Two bet messages split on '|' in Hand: chair 0 with state 1 and nothing bet, and chair 2
    /// betting 200 with 4800 left, which is 5000 minus 200.
    /// </summary>
    const string Bets = "{\"chair\":0,\"betState\":1,\"totalJetton\":8000,\"betJetton\":0}|{\"chair\":2,\"betState\":3,\"totalJetton\":4800,\"betJetton\":200}";
    /// <summary>
    /// The default pot list; Hand takes another, as the two-pot test passes [300,100].
    /// </summary>
    const string Pot = "{\"pots\":[400]}";
    /// <summary>
    /// Chairs 2 and 4 stay in for the last tile, and the turn goes to the player's chair 2.
    /// </summary>
    const string LastCard = "{\"chairs\":[2,4],\"turn\":{\"chair\":2,\"leftTime\":20000,\"totalTime\":20000}}";
    /// <summary>
    /// Chair 2 shows its fourth tile 11 and chair 4 its whole hand. Chair 2 wins 400 less a fee of
    /// 20, ending at 5180 = 4800 + 400 − 20.
    /// </summary>
    const string ShowDown = "{\"players\":[{\"iChairId\":2,\"handCards\":[12,34,6,11]},{\"iChairId\":4,\"handCards\":[0,13,25,56]}]," +
        "\"winners\":[{\"iChairId\":2,\"winJetton\":400,\"totalJetton\":5180,\"feeJetton\":20}]}";

    // The hand up to the last tile, on entering; the show-down when the player asks to see the last tile.
    static string Hand(string upTo, string pot = Pot)
    {
        // The room and the deal are both replies to command 91, so the deal arrives right after
        // entering.
        string script = Enter(7, true) + Msg("91", 3, Deal);
        // Any value other than "deal", such as "last", goes on to the bets and the show-down.
        if (upTo == "deal") return script;
        // The two bets, the pot list and the last-tile turn all follow on command 91, in that
        // order.
        script += string.Concat(Bets.Split('|').Select(b => Msg("91", 4, b))) + Msg("91", 5, pot) + Msg("91", 6, LastCard);
        // Asking to show the last tile (9:16) is answered with tile 11 for chair 2 and then the
        // show-down.
        return script + Msg("9:16", 16, "{\"chair\":2,\"card\":11}") + Msg("9:16", 7, ShowDown);
    }

    /// <summary>
    /// Returns a client seated at the table with the script's entry messages applied; the caller
    /// owns and disposes it.
    /// </summary>
    static Client AtTable(string script)
    {
        // These indices are static and outlive a test, so they are reset for the search to use the
        // first option of each list.
        UIQuickSeatPage.sTableLimitIndex = UIQuickSeatPage.sPlayerLimitIndex = UIQuickSeatPage.sSpeedLimitIndex = 0;
        var client = new Client(Login + script);
        // Login is only typed and clicked once the socket reports connected.
        client.RunUntil(() => NetManager.GetConnectStatus() == ConnectStatus.enConnectStatus_Connected);
        Client.Type("mAccountInput", "player1");
        Client.Type("mPasswordInput", "secret");
        Client.Click("mLoginButton");
        client.RunUntil(() => Client.Find("UIHomePage/Games/Domino") != null);
        Client.Click("UIHomePage/Games/Domino");
        client.RunUntil(() => Client.Find("UIQuickSeatPage/mSearchBtn") != null);
        Client.Click("UIQuickSeatPage/mSearchBtn");
        client.RunUntil(() => Client.Find("UIGame5Root/Table3D") != null);
        // One more second of frames lets the messages the script sends on entering be applied
        // before any assert.
        client.Run(1f);
        return client;
    }

    /// <summary>
    /// Throws if the path is not found, unlike Client.Text, which returns null.
    /// </summary>
    static string Text3D(string path) { return Client.Find(path).GetComponent<TextMesh>().text; }

    /// <summary>
    /// Returns false both for a missing object and for one inactive anywhere up its hierarchy.
    /// </summary>
    static bool Shown(string path) { GameObject go = Client.Find(path); return go != null && go.activeInHierarchy; }

    /// <summary>
    /// Tile meshes are named by value, e.g. tile_12, or tile_back when face down.
    /// </summary>
    static string Mesh(string path) { return Client.Find(path).GetComponent<MeshFilter>().sharedMesh.name; }

    // The chips drawn at a place of the table: the sum of their values.
    static long Chips(string path)
    {
        // Only active children named Chip count, and each one's value is the number after the
        // first five characters of its mesh name. A heap whose chips have moved away therefore
        // sums to 0.
        return Client.Find(path).GetComponentsInChildren<MeshFilter>().Where(f => f.name == "Chip" && f.gameObject.activeInHierarchy)
            .Sum(f => long.Parse(f.sharedMesh.name.Substring(5)));
    }

    /// <summary>
    /// With the player at chair 2, the table turns so the own chair is Seat0. The asserts expect
    /// chair 0 at Seat7, chair 4 at Seat2 and chair 5 at Seat4 on seven seats; on five seats they
    /// expect chair 0 at Seat6 and chair 4 at Seat4.
    /// </summary>
    [Fact]
    public void SeatsFillAndEmptyAtTablesOfSevenAndFiveWithTheOwnChairAtTheBottom()
    {
        // After entering, rose sits at chair 5 (sub 1) and chair 4 leaves (sub 2).
        using (var client = AtTable(Enter(7, true) + Msg("91", 1, "{\"member\":{\"id\":\"2004\",\"name\":\"rose\",\"icon\":4,\"jetton\":6000,\"chair\":5,\"bReady\":true}}") +
            Msg("91", 2, "{\"chair\":4,\"betJetton\":0}")))
        {
            Assert.Equal("player1", Text3D("Seat0/0/m_NameText"));
            Assert.Equal("5,000", Text3D("Seat0/0/m_ChipText"));
            Assert.Equal("head_2", Client.Find("Seat0/0/m_HeadGo").GetComponent<Renderer>().sharedMaterial.mainTexture.name);
            Assert.Equal("lucky", Text3D("Seat7/7/m_NameText"));
            Assert.Equal("rose", Text3D("Seat4/4/m_NameText"));
            // Tiger's seat, emptied by the leave, shows "-" and an invite.
            Assert.Equal("-", Text3D("Seat2/2/m_NameText"));
            Assert.True(Shown("Seat2/2/m_InviteGo"));
            // Overlay PlayerInfo_n follows 3D seat n; PlayerInfo_3 stays hidden at a seven-seat
            // table.
            Assert.Equal("rose", Client.Text("PlayerInfo_4 (4)/mUIGame4PlayerPokerGame/mNameText"));
            Assert.Equal("6,000", Client.Text("PlayerInfo_4 (4)/mUIGame4PlayerPokerGame/mChipText"));
            Assert.Equal("head_4", Client.Find("PlayerInfo_4 (4)/mUIGame4PlayerPokerGame/mHeadImage").GetComponent<Image>().sprite.name);
            Assert.False(Shown("PlayerInfo_2 (2)/mPokerRootObj"));
            Assert.True(Shown("PlayerInfo_2 (2)/mInviteRootObj/Invite"));
            Assert.False(Shown("PlayerInfo_3 (3)"));
        }
        // At five seats, seat 1 has no cards, name or overlay.
        using (var client = AtTable(Enter(5, true)))
        {
            Assert.False(Shown("Table3D/Seat1/Cards"));
            Assert.False(Shown("Table3D/Seat1/1"));
            Assert.False(Shown("PlayerInfo_1 (1)"));
            Assert.Equal("lucky", Text3D("Seat6/6/m_NameText"));
            Assert.Equal("tiger", Text3D("Seat4/4/m_NameText"));
        }
    }

    /// <summary>
    /// The first room's minGold of 100000 exceeds the 50000 coins from login, so sitting down ends
    /// in the not-enough tip.
    /// </summary>
    [Fact]
    public void AWatcherSitsDownThroughTheTakeCoinPageIfTheCoinsAreEnough()
    {
        using (var client = AtTable(Enter(7, false, 100000)))
        {
            // As a watcher, empty seats show a sit-down marker.
            Assert.True(Shown("Seat1/1/m_SitdownGo"));
            Client.Click("PlayerInfo_1 (1)/mSitdownRootObj/SitDown");
            client.RunUntil(() => Client.Find("UITipsPage") != null);
            Assert.Contains(LocManager.GetInstance().GetText(LocKey.KEY_GAME5_SITDOWN_MONEY_NOT_ENOUGH), Client.Find("UITipsPage").GetComponentsInChildren<Text>().Select(t => t.text));
        }
        using (var client = AtTable(Enter(7, false)))
        {
            // With the default minGold of 1000, clicking empty Seat4 records it as the chosen
            // seat.
            Client.Click("Seat4/4/m_ClickInUIRootGo");
            Assert.Equal(4, RootForPointGame.GetInstance().mCurSitNum);
        }
        // tiger leaves before the player sits down: the table turned to the player's chair keeps his seat empty
        using (var client = AtTable(Enter(7, false) + Msg("91", 2, "{\"chair\":4,\"betJetton\":0}") +
            Msg("91", 1, "{\"member\":{\"id\":\"1001\",\"name\":\"player1\",\"icon\":1,\"jetton\":5000,\"chair\":2,\"bReady\":true}}")))
        {
            // The table only turns once the player's own sit-down (sub 1 at chair 2) arrives, so
            // the test waits for the name at Seat0.
            client.RunUntil(() => Text3D("Seat0/0/m_NameText") == "player1");
            Assert.Equal("lucky", Text3D("Seat7/7/m_NameText"));
            // Chair 4 left earlier, so its turned place Seat2 stays empty.
            Assert.Equal("-", Text3D("Seat2/2/m_NameText"));
            Assert.False(Shown("PlayerInfo_2 (2)/mPokerRootObj"));
        }
    }

    [Fact]
    public void AClickOnASeatedPlayersHeadShowsTheirDetails()
    {
        using (var client = AtTable(Enter(7, true)))
        {
            Assert.False(Shown("InfoDetail/mNameText"));
            // Clicking lucky at Seat7 opens the detail panel with that player's name and 8,000
            // chips.
            Client.Click("Seat7/7/m_ClickInUIRootGo");
            Assert.True(Shown("InfoDetail/mNameText"));
            Assert.Equal("lucky", Client.Text("InfoDetail/mNameText"));
            Assert.Equal("8,000", Client.Text("InfoDetail/mChipText"));
        }
    }

    [Fact]
    public void FourTilesAreDealtFromTheMiddleDeckTheOwnFaceUpAndTheDealerMoves()
    {
        using (var client = AtTable(Hand("deal")))
        {
            // Tile numbers below 10 are padded to two digits, so tile 6 draws tile_06.
            Assert.Equal(new[] { "tile_12", "tile_34", "tile_06" }, new[] { 0, 1, 2 }.Select(i => Mesh("Seat0/Cards/Tile" + i)));
            // Only three tiles are dealt here; the fourth comes with the last-tile turn.
            Assert.False(Shown("Seat0/Cards/Tile3"));
            Assert.Equal("tile_back", Mesh("Seat2/Cards/Tile0"));
            // Three tiles to each of the three chairs leave 28 − 9 = 19 tiles in the middle deck.
            Assert.Equal(28 - 9, Enumerable.Range(0, 28).Count(i => Shown("Table3D/Middle/Deck" + i)));
            // The dealer marker slides over frames, so the test waits for its end position rather
            // than reading it at once.
            client.RunUntil(() => Client.Find("Table3D/Dealer").transform.position.x == 7f);
            // Seat4 matches chair 5, which has no player in this room, so it gets no tiles.
            Assert.False(Shown("Seat4/Cards/Tile0"));
        }
    }

    [Fact]
    public void BetsGoToThePotWithTheirChipsAndThePotToTheWinner()
    {
        using (var client = AtTable(Hand("last")))
        {
            Assert.Equal(400, Chips("Table3D/Pots/Pot0"));
            Assert.Equal("400", Text3D("Table3D/Pots/Pot0/Label"));
            // The total pot is drawn zero-padded in three groups of three digits.
            Assert.Equal("000,000,400", Text3D("Table3D/PotCount"));
            Assert.Equal(0, Chips("Seat0/Bet"));
            // The player's 200 bet has gone into the pot, leaving 5000 − 200 = 4800 chips on the
            // stack.
            Assert.Equal(4800, Chips("Seat0/Stack"));
            // Chair 0's bet with state 1 labels its seat, Seat7, as FOLD.
            Assert.Equal("FOLD", Text3D("Seat7/Bet/Label"));
            // Two quick clicks on the own fourth tile ask to show it, which brings the show-down.
            Client.Click("Seat0/Cards/Tile3");
            Client.Click("Seat0/Cards/Tile3");
            // the win is counted once, when the pot's chips land on the stack
            client.RunUntil(() => Chips("Table3D/Pots/Pot0") == 0);
            // While the pot's chips are still travelling, neither the stack nor its label has
            // taken the win yet.
            Assert.Equal(4800, Chips("Seat0/Stack"));
            Assert.Equal("4,800", Text3D("Seat0/0/m_ChipText"));
            // The label then shows the new total, the win and the fee on three lines.
            client.RunUntil(() => Text3D("Seat0/0/m_ChipText") == "5,180\n+400\nFee 20");
            Assert.Equal(5180, Chips("Seat0/Stack"));
            Assert.Equal(0, Chips("Table3D/Pots/Pot0"));
            Assert.Equal("000,000,000", Text3D("Table3D/PotCount"));
            Assert.Equal("QIUQIU", Client.Text("PlayerInfo_0 (0)/mUIGame4PlayerPokerGame/mResultText"));
            Assert.Equal("+400", Client.Text("PlayerInfo_0 (0)/mUIGame4PlayerPokerGame/mWinText"));
        }
        // with two pots the bets go to the first and the second shows its own heap
        using (var client = AtTable(Hand("last", "{\"pots\":[300,100]}")))
        {
            // Each pot keeps its own heap and label, while the total still reads 300 + 100 = 400.
            Assert.Equal(new long[] { 300, 100 }, new[] { 0, 1 }.Select(i => Chips("Table3D/Pots/Pot" + i)));
            Assert.Equal(new[] { "300", "100" }, new[] { 0, 1 }.Select(i => Text3D("Table3D/Pots/Pot" + i + "/Label")));
            Assert.Equal("000,000,400", Text3D("Table3D/PotCount"));
            Assert.Equal(0, Chips("Seat0/Bet"));
        }
    }

    [Fact]
    public void TheNextHandsDealClearsTheSeatsResultWinAndFoldOfTheLastHand()
    {
        // The next deal is a second reply to 9:16, so asking to show the tile brings both the
        // show-down and the next hand.
        using (var client = AtTable(Hand("last") + Msg("9:16", 3, Deal)))
        {
            string fold = "PlayerInfo_7 (7)/mUIGame4PlayerPokerGame/mFoldMask", own = "PlayerInfo_0 (0)/mUIGame4PlayerPokerGame/";
            Assert.True(Shown(fold));
            Client.Click("Seat0/Cards/Tile3");
            Client.Click("Seat0/Cards/Tile3");
            // The new deal gives three tiles, so the fourth tile hiding marks that it has been
            // applied.
            client.RunUntil(() => !Shown("Seat0/Cards/Tile3"));
            Assert.False(Shown(fold) || Shown(own + "mResultText") || Shown(own + "mWinText"));
        }
    }

    [Fact]
    public void TheTurnRingCountsDownAndGoesAtTheEndOfTheTime()
    {
        using (var client = AtTable(Hand("deal")))
        {
            // The material is shared, so reading it again later sees the angle as it changes.
            Material ring = Client.Find("Seat7/7/m_HeadMaskScp").GetComponent<Renderer>().sharedMaterial;
            float angle = ring.GetFloat("_Angle");
            // Chair 0 has 2000 of 4000 left, so the ring starts partly swept.
            Assert.InRange(angle, 180f, 300f);
            client.Run(0.5f);
            Assert.True(ring.GetFloat("_Angle") > angle);
            client.Run(1.5f);
            // The ring hides once the turn's remaining time has run out.
            Assert.False(Shown("Seat7/7/m_HeadMaskScp"));
        }
    }

    [Fact]
    public void DoubleClickingTheOwnLastTileAsksToShowItAndTheShowDownTurnsTheTiles()
    {
        using (var client = AtTable(Hand("last")))
        {
            Assert.Equal("tile_back", Mesh("Seat0/Cards/Tile3"));
            Assert.Equal("tile_back", Mesh("Seat2/Cards/Tile3"));
            Client.Click("Seat0/Cards/Tile3");
            // Half a second apart, the two clicks do not count as a double click, so no request is
            // sent.
            client.Run(0.5f);
            Client.Click("Seat0/Cards/Tile3");
            Assert.False(client.Server.Has("\"subcmd\":16"));
            // This click follows the one before at once and makes the pair that asks to show the
            // tile.
            Client.Click("Seat0/Cards/Tile3");
            client.RunUntil(() => Mesh("Seat0/Cards/Tile3") == "tile_11");
            // The request carries empty privatedata; the server logs each message it receives with
            // "recv: ".
            Assert.True(client.Server.Has("recv: {\"cmd\":9,\"gameid\":\"5\",\"subcmd\":16,\"body\":{\"privatedata\":\"{}\"}}"));
            // The show-down turns chair 4's tiles, at Seat2, face up.
            Assert.Equal(new[] { "tile_00", "tile_13", "tile_25", "tile_56" }, new[] { 0, 1, 2, 3 }.Select(i => Mesh("Seat2/Cards/Tile" + i)));
            // This hand is rated QIUQIU, the same result text the pot test reads.
            Assert.Equal("QIUQIU", PointGame.PointCard.GetCardLevelName(new[] { 12, 34, 6, 11 }));
        }
    }

    // The heaps of an amount: one heap below 100000, a full heap counted as one, a heap of 1e8 over a heap of 5; each
    // drawn from the largest chips that fit (10000 2000 200 100 20 20 5; 50000 50000; 5e7 5e7 over 5).
    [Theory]
    [InlineData(12345, 7)]
    [InlineData(100000, 2)]
    [InlineData(100000005, 3)]
    public void AStackIsDrawnAsChipsThatSumToItsAmount(long amount, int chips)
    {
        // Rose sits at chair 5, which is Seat4, holding the theory's amount as chips.
        using (var client = AtTable(Enter(7, true) + Msg("91", 1, "{\"member\":{\"id\":\"2004\",\"name\":\"rose\",\"icon\":4,\"jetton\":" + amount + ",\"chair\":5,\"bReady\":true}}")))
        {
            Assert.Equal(amount, Chips("Seat4/Stack"));
            Assert.Equal(chips, Client.Find("Seat4/Stack").GetComponentsInChildren<MeshFilter>().Count(f => f.name == "Chip" && f.gameObject.activeInHierarchy));
            // Heaps are counted among Heap0 to Heap2; two are filled from 1e8 upward, otherwise
            // one.
            Assert.Equal(amount >= 100000000 ? 2 : 1, Enumerable.Range(0, 3).Count(h => Chips("Seat4/Stack/Heap" + h) > 0));
        }
    }
}
