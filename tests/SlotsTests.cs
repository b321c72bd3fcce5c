/*
 * Tests the slot room's carousel of machines, the Game6 machine list with its history page, and
 * two small page widgets. Each Client script logs in, gives the account's game list and answers
 * the room request (command 35) with machine states. A home page button then opens the page under
 * test. Cards are read through their Open, Closed and Mask children, which Opened and Centre look
 * up, and Swipe sends drag events to the carousel. Animation checks step Engine.Tick directly in
 * thirtieths of a second.
 */
using System.Collections.Generic;
using Evrolia;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

// The slot room with its dragons carousel, the Game6 machine list, and the sprite widgets that pages carry.
public class SlotsTests
{
    /// <summary>
    /// The login reply plus an isInRoom false answer to command 46. Each test supplies its own game
    /// list.
    /// </summary>
    const string Login = "on 50 reply {\"cmd\":50}\n" +
        "on 1 reply {\"cmd\":1,\"body\":{\"result\":true,\"errmsg\":\"\",\"data\":{\"id\":\"1001\",\"token\":\"t\",\"name\":\"player1\",\"coin\":50000}}}\n" +
        "on 46 reply {\"cmd\":46,\"body\":{\"isInRoom\":false}}\n";
    /// <summary>
    /// The command 35 reply. Game 17 has 12 players and a jackpot object, and 21 has 3 players and
    /// no data. Game 6's privateData holds two machines: 101 with no player and three records, and
    /// 102 with a named player. The privateData values are JSON strings inside the JSON, hence the
    /// escaped quotes.
    /// </summary>
    const string Rooms = "on 35 reply {\"cmd\":35,\"gamelist\":[" +
        "{\"gameId\":\"17\",\"playerCnt\":12,\"privateData\":\"{\\\"grandJackpot\\\":1000,\\\"majorJackPot\\\":500}\"}," +
        "{\"gameId\":\"21\",\"playerCnt\":3,\"privateData\":\"\"}," +
        "{\"gameId\":\"6\",\"playerCnt\":1,\"privateData\":\"{\\\"rooms\\\":[{\\\"roomId\\\":101,\\\"playerName\\\":\\\"\\\",\\\"money\\\":1500000,\\\"records\\\":[{\\\"t\\\":0,\\\"c\\\":6},{\\\"t\\\":2,\\\"c\\\":8},{\\\"t\\\":1,\\\"c\\\":10}]}," +
        "{\\\"roomId\\\":102,\\\"playerName\\\":\\\"lucky7\\\",\\\"money\\\":250000,\\\"records\\\":[]}]}\"}]}\n";
    /// <summary>
    /// The account's games are 6, 17, 18 and 21. 18 has no entry in the room reply.
    /// </summary>
    const string AllGames = "on 1 reply {\"cmd\":3,\"body\":{\"gamelist\":[{\"gameid\":\"6\"},{\"gameid\":\"17\"},{\"gameid\":\"18\"},{\"gameid\":\"21\"}]}}\n";

    /// <summary>
    /// Logs in, waits for the home state, lets the home page run 0.2 s and clicks the given page
    /// button.
    /// </summary>
    static Client AtHome(string games, string page)
    {
        var client = new Client(Login + games + Rooms);
        client.RunUntil(() => NetManager.GetConnectStatus() == ConnectStatus.enConnectStatus_Connected);
        Client.Type("mAccountInput", "player1");
        Client.Type("mPasswordInput", "secret");
        Client.Click("mLoginButton");
        client.RunUntil(() => UpdateManager.CurState == "CStateHome");
        client.Run(0.2f);
        Client.Click(page);
        return client;
    }

    /// <summary>
    /// A card counts as open when it has an Open child, and as centred when it has no Mask child.
    /// </summary>
    static bool Opened(string card) { return Client.Find("List/Carousel/Content/" + card + "/Open") != null; }

    static bool Centre(string card) { return Client.Find("List/Carousel/Content/" + card + "/Mask") == null; }

    [Fact]
    public void TheSlotRoomAsksForTheMachinesAndShowsEachOnesState()
    {
        using (var client = AtHome(AllGames, "Slots"))
        {
            // Waits until card 17 is open and shows the majorJackPot value of 500, read from
            // inside its privateData string.
            client.RunUntil(() => Opened("17") && Client.Text("List/Carousel/Content/17/Open/MajorJackpot") == "500");
            Assert.True(client.Server.Has("recv: {\"cmd\":35}"));
            Assert.Equal("12", Client.Text("List/Carousel/Content/17/Open/Players"));
            // Game 21's player count is read from the vertical carousel, ListV.
            Assert.Equal("3", Client.Text("ListV/CarouselV/Content/21/Open/Players"));
            // 18 is in the game list but absent from the room reply, so it shows Closed and no
            // Open.
            Assert.NotNull(Client.Find("List/Carousel/Content/18/Closed"));
            Assert.Null(Client.Find("List/Carousel/Content/18/Open"));
        }
    }

    [Fact]
    public void AGameOutsideTheAccountsGameListStaysClosed()
    {
        // Only 17 is in this game list, so 21 stays closed though the room reply lists it with
        // players.
        using (var client = AtHome("on 1 reply {\"cmd\":3,\"body\":{\"gamelist\":[{\"gameid\":\"17\"}]}}\n", "Slots"))
        {
            client.RunUntil(() => Opened("17"));
            Assert.NotNull(Client.Find("List/Carousel/Content/21/Closed"));
        }
    }

    [Fact]
    public void ASwipeMovesTheCarouselToTheNextCardAndBack()
    {
        using (var client = AtHome(AllGames, "Slots"))
        {
            // The cards run 17, 18, 21, and 18 starts in the centre.
            client.RunUntil(() => Opened("17") && Centre("18"));
            // A drag of -60 moves on to 21. A drag of 130 then moves back one card to 18, and 60
            // moves one more to 17.
            Swipe(-60);
            client.RunUntil(() => Centre("21") && !Centre("18"));
            Swipe(130);
            client.Run(2f);
            Assert.True(Centre("18"), "a swipe of one card and a third moves one card");
            Swipe(60);
            client.RunUntil(() => Centre("17"));
        }
    }

    [Fact]
    public void ThePageButtonsAndDotsMoveTheCarousel()
    {
        using (var client = AtHome(AllGames, "Slots"))
        {
            client.RunUntil(() => Opened("17") && Centre("18"));
            // Right moves from 18 to 21, and dot 0 jumps straight to 17.
            Client.Click("List/Right");
            client.RunUntil(() => Centre("21"));
            Client.Click("List/Dots/0");
            client.RunUntil(() => Centre("17"));
        }
    }

    [Fact]
    public void TheRoomAsksAgainFortySecondsAfterAReply()
    {
        using (var client = AtHome(AllGames, "Slots"))
        {
            client.RunUntil(() => Opened("17"));
            // At 35 s only the first request has gone, and a second must come within the next 15
            // s.
            client.Run(35f);
            Assert.Equal(1, Requests(client));
            client.RunUntil(() => Requests(client) == 2, 15f);
        }
    }

    static int Requests(Client client)
    {
        // Counted under a lock on Lines, since the list is read while the client runs.
        lock (client.Server.Lines) return client.Server.Lines.FindAll(l => l.StartsWith("recv: {\"cmd\":35}")).Count;
    }

    /// <summary>
    /// Sends begin-drag, drag and end-drag with the same delta as one swipe; a positive dx moves
    /// towards earlier cards.
    /// </summary>
    static void Swipe(float dx)
    {
        GameObject carousel = Client.Find("List/Carousel");
        var data = new PointerEventData(EventSystem.current) { delta = new Vector2(dx, 0) };
        ExecuteEvents.Execute(carousel, data, ExecuteEvents.beginDragHandler);
        ExecuteEvents.Execute(carousel, data, ExecuteEvents.dragHandler);
        ExecuteEvents.Execute(carousel, data, ExecuteEvents.endDragHandler);
    }

    [Fact]
    public void ASideCardComesToTheCentreAndTheCentreCardEntersItsGame()
    {
        using (var client = AtHome(AllGames, "Slots"))
        {
            client.RunUntil(() => Opened("17"));
            // The first click on a side card only centres it. The second click, on the centred
            // card, sends command 28 for game 17 with an empty room and coin -1.
            Client.Click("List/Carousel/Content/17/Title");
            client.RunUntil(() => Centre("17"));
            Assert.False(client.Server.Has("recv: {\"cmd\":28"));
            Client.Click("List/Carousel/Content/17/Title");
            client.RunUntil(() => client.Server.Has("recv: {\"cmd\":28,\"body\":{\"gameid\":\"17\",\"roomid\":\"\",\"coin\":-1}}"));
        }
    }

    [Fact]
    public void AClosedMachineDoesNotOpen()
    {
        using (var client = AtHome(AllGames, "Slots"))
        {
            client.RunUntil(() => Opened("17"));
            // 18 is closed, so clicking its title sends no enter request within half a second.
            Client.Click("List/Carousel/Content/18/Title");
            client.Run(0.5f);
            Assert.False(client.Server.Has("recv: {\"cmd\":28"));
        }
    }

    [Fact]
    public void TheGame6ListShowsPlayOrViewAndJoiningAsksToEnter()
    {
        using (var client = AtHome(AllGames, "SevenPoker"))
        {
            client.RunUntil(() => Client.Find("Room102") != null);
            // Machine 101 has no player name and offers PLAY; 102 has one and offers VIEW, showing
            // that name.
            Assert.Equal("PLAY", Client.Text("Room101/Join/Text"));
            Assert.Equal("VIEW", Client.Text("Room102/Join/Text"));
            Assert.Equal("lucky7", Client.Text("Room102/Name"));
            Assert.Equal("1,500,000", Client.Text("Room101/Money"));
            Assert.Equal("FUL  / <color=#FF0000FF>5K </color>", Client.Text("Room101/History/Text"));
            client.Run(0.1f);
            // Joining a free machine asks to enter game 6 with room 101.
            Client.Click("Room101/Join");
            client.RunUntil(() => client.Server.Has("recv: {\"cmd\":28,\"body\":{\"gameid\":\"6\",\"roomid\":\"101\""));
        }
    }

    [Fact]
    public void AMachinesHistoryAsksTheServerShowsARowPerHandWithItsCardsAndClosesToTheList()
    {
        // These lines answer the first and second history requests in turn: first two hands, cards
        // 1,2 and 3, then one hand with card 5.
        string hands = "on 9:16#1 reply {\"cmd\":9,\"gameid\":\"6\",\"subcmd\":16,\"body\":{\"privatedata\":\"{\\\"list\\\":[{\\\"Card\\\":[1,2]},{\\\"Card\\\":[3]}]}\"}}\n" +
            "on 9:16#2 reply {\"cmd\":9,\"gameid\":\"6\",\"subcmd\":16,\"body\":{\"privatedata\":\"{\\\"list\\\":[{\\\"Card\\\":[5]}]}\"}}\n";
        using (var client = AtHome(AllGames + hands, "SevenPoker"))
        {
            client.RunUntil(() => Client.Find("Room101") != null);
            client.Run(0.1f);
            Client.Click("Room101/History");
            client.RunUntil(() => Client.Find("Hands/Hand1") != null);
            // The room id is sent inside privatedata, again as a JSON string.
            Assert.True(client.Server.Has("recv: {\"cmd\":9,\"gameid\":\"6\",\"subcmd\":16,\"body\":{\"privatedata\":\"{\\\"roomId\\\":101}\"}}"));
            Assert.Equal("Type: 4Kf", Client.Text("Hands/Hand0/mTypeText"));
            // The assertions map card 2 to 2D, 3 to 3D and 18 to 2H. A one-card hand gets no
            // second image.
            Assert.Equal("2D", Client.Find("Hands/Hand0/mCardImage1").GetComponent<Image>().sprite.name);
            Assert.Equal("3D", Client.Find("Hands/Hand1/mCardImage0").GetComponent<Image>().sprite.name);
            Assert.Null(Client.Find("Hands/Hand1/mCardImage1"));
            Assert.Null(Client.Find("Hands/Hand2"));
            // While the history page is open the machine list is gone, and closing the page brings
            // Room101 back.
            Assert.Null(Client.Find("Room101"));
            // a row filled from a record shows its cards
            Client.Find("Hands/Hand1").GetComponent<Game6.UIGame6HistoryPageItem>().SetHistoryItem(new Game6.UIGame6HistoryPage.HistoryItem { Card = new[] { 17, 18 } });
            Assert.Equal("2H", Client.Find("Hands/Hand1/mCardImage1").GetComponent<Image>().sprite.name);
            // the page asked for another machine shows that machine's hands alone
            Client.Find("Game6HistoryPageVertical").GetComponent<Game6.UIGame6HistoryPage>().ShowRoomHistory(102);
            client.RunUntil(() => client.Server.Has("recv: {\"cmd\":9,\"gameid\":\"6\",\"subcmd\":16,\"body\":{\"privatedata\":\"{\\\"roomId\\\":102}\"}}"));
            client.RunUntil(() => Client.Find("Hands/Hand0/mCardImage0").GetComponent<Image>().sprite.name == "5D");
            client.Run(0.1f);
            // The second reply has one hand, so the earlier second row is removed.
            Assert.Null(Client.Find("Hands/Hand1"));
            Client.Click("Game6HistoryPageVertical/mCloseButton");
            client.Run(0.1f);
            Assert.Null(Client.Find("Game6HistoryPageVertical"));
            Assert.NotNull(Client.Find("Room101"));
        }
    }

    /// <summary>The sprites that an animated image shows, each change in turn from the one it shows now (all count of them).</summary>
    internal static string Frames(Image image, int count)
    {
        // Starts from the sprite shown now and records a name whenever it differs from the last
        // one recorded, so a sprite shown again later counts again.
        var shown = new List<string> { image.sprite.name };
        // Steps at most 300 frames of 1/30 s, ten seconds in all, and stops once count names are
        // collected. Too few changes fail the assertion.
        for (int i = 0; i < 300 && shown.Count < count; i++)
        {
            Engine.Tick(1f / 30);
            if (shown[shown.Count - 1] != image.sprite.name) shown.Add(image.sprite.name);
        }
        Assert.Equal(count, shown.Count);
        // Padding both ends with a space lets a caller match a run of whole names with Contains.
        return " " + string.Join(" ", shown) + " ";
    }

    [Fact]
    public void TheWaitTipsPageSpinsItsCircleADegreeAFrame()
    {
        using (var client = AtHome(AllGames, "History"))
        {
            client.RunUntil(() => Client.Find("UIWaitTipsPage/Circle") != null);
            Transform circle = Client.Find("UIWaitTipsPage/Circle").transform;
            float from = circle.localEulerAngles.z;
            for (int i = 0; i < 10; i++) Engine.Tick(1f / 30);
            // Ten ticks add ten degrees, wrapped at 360 and compared to three decimals.
            Assert.Equal((from + 10) % 360, circle.localEulerAngles.z, 3);
        }
    }

    [Fact]
    public void TheLockScreensMaskFollowsTheScreensRatio()
    {
        // No login reply is scripted; the test reads the lock screen 0.1 s after the login click.
        using (var client = new Client("on 50 reply {\"cmd\":50}\n"))
        {
            client.RunUntil(() => NetManager.GetConnectStatus() == ConnectStatus.enConnectStatus_Connected);
            Client.Type("mAccountInput", "player1");
            Client.Type("mPasswordInput", "secret");
            Client.Click("mLoginButton");
            client.Run(0.1f);
            // The mask's vertical scale must equal the screen's height over its width.
            Assert.Equal((float)Screen.height / Screen.width, Client.Find("UILockScreenPage/Mask").transform.localScale.y, 3);
        }
    }
}
