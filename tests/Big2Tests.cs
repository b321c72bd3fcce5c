/*
 * Plays the Big2 table end to end: a Client runs the game against a scripted server read from
 * game14.txt, and the tests click and touch UI objects found by path, then assert on texts,
 * sprites and the messages the server received. AtTable and Seated build up state in a fixed
 * order: connect, log in, open the table, then sit and buy in until the Play action appears. Touch
 * imitates a tap or a slide across cards. The theories at the end use no server: Deal shows the
 * table UI directly, gives a card list to the CardDataManager singleton and sorts it, and Pick
 * selects cards by their shown names before the typing, beating and hint rules are checked.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

// Big2 (game 14): the table against the server stand-in with the README's hand (stubs/GameServer/scripts/game14.txt),
// then the hand's rules (CardDataManager) on hands dealt to the table.
public class Big2Tests
{
    /// <summary>
    /// Climbs from the test binary's folder until it finds a folder holding Program.sln, then reads
    /// the game 14 script relative to it, so the tests need that solution file in some ancestor
    /// folder.
    /// </summary>
    static string Script()
    {
        string root = AppContext.BaseDirectory;
        while (!File.Exists(Path.Combine(root, "Program.sln"))) root = Directory.GetParent(root).FullName;
        return File.ReadAllText(Path.Combine(root, "stubs/GameServer/scripts/game14.txt"));
    }

    // Logged in, the home page's Big2 button pressed: at the table.
    static Client AtTable(string script = null)
    {
        // A null script means the unchanged game14.txt; tests that need another reply pass an
        // edited copy of Script().
        var client = new Client(script ?? Script());
        // The login fields are typed into only after the connection is up.
        client.RunUntil(() => NetManager.GetConnectStatus() == ConnectStatus.enConnectStatus_Connected);
        Client.Type("mAccountInput", "player1");
        Client.Type("mPasswordInput", "secret");
        Client.Click("mLoginButton");
        client.RunUntil(() => Client.Find("Big2") != null);
        Client.Click("Big2");
        // The name on seat 0 appearing marks the table as entered, with its seated players filled
        // in.
        client.RunUntil(() => Client.Find("Seat0/seatParent/myDataOBj/playerName") != null);
        return client;
    }

    // Sat down on seat 1 with the buy-in page: the hand dealt, the player's turn.
    static Client Seated(string script = null)
    {
        var client = AtTable(script);
        // Seat 1 is the seat the tests take; the click opens the buy-in page, and its OK sends the
        // sit request.
        Client.Click("Seat1/sit");
        Client.Click("UIGame14BuyIn/mOkButton");
        client.RunUntil(() => Client.Find("Actions/Play") != null);
        // The extra tenth of a second of frames lets whatever the turn's arrival started run
        // before the test acts.
        client.Run(0.1f);
        return client;
    }

    /// <summary>
    /// Reads the sprite names of CardNormal/1 to 13 in order and skips slots that are gone, so
    /// after a pair is played it returns 11 names; positions in this array are the indices Pick and
    /// cardIndex use.
    /// </summary>
    static string[] Hand() { return Enumerable.Range(1, 13).Select(i => Client.Find("CardNormal/" + i)).Where(c => c != null).Select(c => c.GetComponent<Image>().sprite.name).ToArray(); }

    /// <summary>
    /// A picked card is told apart by a positive local y.
    /// </summary>
    static bool Raised(string card) { return Client.Find("CardNormal/" + card).transform.localPosition.y > 0; }

    // A finger on the cards: a tap on one, or a slide across several.
    static void Touch(Client client, params string[] cards)
    {
        // One PointerEventData serves the whole gesture, so the enter events on later cards belong
        // to the same press as the first card.
        var data = new PointerEventData(EventSystem.current);
        ExecuteEvents.ExecuteHierarchy(Client.Find("CardNormal/" + cards[0]), data, ExecuteEvents.pointerDownHandler);
        Input.QueueTouch(TouchPhase.Began, TouchPhase.Moved);
        // The 0.07 s between press and slide lets the began and moved touches be read before any
        // further card is entered.
        client.Run(0.07f);
        foreach (string card in cards.Skip(1)) ExecuteEvents.ExecuteHierarchy(Client.Find("CardNormal/" + card), data, ExecuteEvents.pointerEnterHandler);
        Input.QueueTouch(TouchPhase.Ended);
        // Ending the touch and running 0.4 s lets the pick settle before the caller asserts.
        client.Run(0.4f);
    }

    [Fact]
    public void SeatsFillAndTheSitButtonOpensTheBuyInSendsOpenInputMoneyThenSitsDown()
    {
        using (var client = AtTable())
        {
            // The names and coins come from the room reply in the script.
            Assert.Equal("lucky", Client.Text("Seat0/seatParent/myDataOBj/playerName"));
            Assert.Equal("12,000", Client.Text("Seat2/seatParent/myDataOBj/coin"));
            // Seat 0 is taken, so it has no sit button.
            Assert.Null(Client.Find("Seat0/sit"));
            Client.Click("Seat1/sit");
            Assert.Equal("50,000", Client.Text("UIGame14BuyIn/mTakeText"));
            // The sit click alone already sends cmd 87 with the seat number, before the buy-in is
            // confirmed.
            client.RunUntil(() => client.Server.Has("recv: {\"cmd\":87,\"gameid\":\"14\",\"sitNum\":1}"));
            Client.Click("UIGame14BuyIn/mOkButton");
            // Only the start of the sit message is matched; the rest of its body is not checked.
            client.RunUntil(() => client.Server.Has("recv: {\"cmd\":29,\"body\":{\"chair\":1,\"roomid\":\"1401\","));
            client.RunUntil(() => Client.Find("Seat1/seatParent/myDataOBj/playerName") != null);
            Assert.Equal("player1", Client.Text("Seat1/seatParent/myDataOBj/playerName"));
            // Once the player has sat, the other empty seats lose their sit buttons too.
            Assert.Null(Client.Find("Seat3/sit"));
        }
    }

    [Fact]
    public void ThirteenCardsAreDealtSortedAndSortLowersThePickedAndResorts()
    {
        using (var client = Seated())
        {
            // The hand is sorted from 3D at the bottom up to 2S at the top.
            Assert.Equal("3D 3H 4C 5S 7D 7H 8C 9S 10D JH QC KS 2S", string.Join(" ", Hand()));
            Assert.Equal("n3", Client.Find("Seat0/seatParent/CardNum/doubleCard").GetComponent<Image>().sprite.name);
            // Slot 13 holds 2S; Sort must lower it and empty the selection.
            Touch(client, "13");
            Client.Click("Sort");
            Assert.False(Raised("13"));
            Assert.Empty(CardDataManager.GetInstance().cardIndex);
        }
    }

    [Fact]
    public void ATapPicksACardAndASlidePicksTheCardsItCrosses()
    {
        using (var client = Seated())
        {
            Touch(client, "4");
            Assert.True(Raised("4"));
            // A picked card also gets a back child object.
            Assert.NotNull(Client.Find("CardNormal/4/back"));
            Touch(client, "4");
            // A second tap on slot 4 drops 5S, and the slide then picks slots 5 and 6, 7D 7H,
            // which types as a pair.
            Touch(client, "5", "6");
            Assert.False(Raised("4"));
            Assert.True(Raised("5") && Raised("6"));
            Assert.Equal(Big2CardType.pair, CardDataManager.GetInstance().handCType);
            Assert.Equal("GROUP", Client.Text("GroupButton/Text"));
        }
    }

    [Fact]
    public void PlayRefusesAFirstPlayWithoutTheThreeWithItsTipAndSendsThePairOfThrees()
    {
        using (var client = Seated())
        {
            // Slot 3 holds 4C, a single without 3D, which the first play of the hand must hold.
            Touch(client, "3");
            Client.Click("Play");
            Assert.Equal("These cards cannot be played", Client.Text("UITipsPage/mContentText"));
            // The refusal sends no play (subcmd 3) to the server.
            Assert.False(client.Server.Has("\"subcmd\":3"));
            Touch(client, "3");
            Touch(client, "1", "2");
            Client.Click("Play");
            // The pair of threes goes out in the same values Code gives: 3H = 3 + 1*16 = 19 and 3D
            // = 3.
            client.RunUntil(() => client.Server.Has("recv: {\"cmd\":9,\"gameid\":\"14\",\"subcmd\":3,\"body\":{\"privatedata\":\"{\\\"cards\\\":[19,3]}\"}}"));
            client.RunUntil(() => Hand().Length == 11);
            // With both threes gone, 4C is now the lowest card.
            Assert.Equal("4C", Hand()[0]);
        }
    }

    [Fact]
    public void HintCyclesThroughThePairsThatBeatTheTableAndPassIsSent()
    {
        using (var client = Seated())
        {
            Touch(client, "1", "2");
            Client.Click("Play");
            // Waits until the others have answered and it is the player's turn again.
            client.RunUntil(() => Hand().Length == 11 && Client.Find("Actions/Play") != null);
            Client.Click("Hint");
            // After the threes leave, slots 3 and 4 hold 7D 7H, the only pair in the hand.
            Assert.True(Raised("3") && Raised("4"));
            // The values are sorted so the check does not depend on the order GetSelectedCards
            // returns.
            Assert.Equal(new[] { 107, 307 }, CardDataManager.GetInstance().GetSelectedCards().OrderBy(c => c));
            Client.Click("Hint");
            // With one pair that beats the table, the second press selects nothing and the third
            // starts over.
            Assert.Null(CardDataManager.GetInstance().GetSelectedCards());
            Client.Click("Hint");
            Assert.True(Raised("3") && Raised("4"));
            Client.Click("Pass");
            // Pass goes out as subcmd 4.
            client.RunUntil(() => client.Server.Has("\"subcmd\":4,"));
        }
    }

    [Fact]
    public void GroupTakesThePickedCardsAsideAndUngroupReturnsThem()
    {
        using (var client = Seated())
        {
            // Slots 5 and 6 hold 7D 7H; grouping takes them out of the 13 cards.
            Touch(client, "5", "6");
            Client.Click("GroupButton");
            Assert.Equal(11, Hand().Length);
            Assert.Equal("7H", Client.Find("GroupCard/1/Image1").GetComponent<Image>().sprite.name);
            // Clicking the group selects it, which turns the button into UNGROUP.
            Client.Click("GroupCard/1");
            Assert.Equal("UNGROUP", Client.Text("GroupButton/Text"));
            Client.Click("GroupButton");
            // Ungrouping puts both cards back in sorted order and removes the group.
            Assert.Equal("3D 3H 4C 5S 7D 7H 8C 9S 10D JH QC KS 2S", string.Join(" ", Hand()));
            Assert.Null(Client.Find("GroupCard/1"));
        }
    }

    [Fact]
    public void OncePlayedTheGroupButtonHides()
    {
        using (var client = Seated())
        {
            Touch(client, "1", "2");
            Assert.NotNull(Client.Find("GroupButton"));
            Client.Click("Play");
            client.RunUntil(() => Hand().Length == 11);
            // The group button stays hidden once the player has played.
            Assert.Null(Client.Find("GroupButton"));
        }
    }

    [Fact]
    public void EnteringAHandInProgressShowsItsPlayersAsPlaying()
    {
        // Spliced into the script's room reply in place of the plain smallStake body; the quotes
        // are escaped because the body sits as a string inside the script line.
        string status = "{\\\"smallStake\\\":100,\\\"gameStatus\\\":{\\\"chairs\\\":[{\\\"chair\\\":0,\\\"isPlaying\\\":true,\\\"playerAction\\\":1,\\\"playCardList\\\":[5,21],\\\"cardCount\\\":11}]}}";
        using (var client = AtTable(Script().Replace("{\\\"smallStake\\\":100}", status)))
        {
            client.RunUntil(() => Client.Find("Seat0/seatParent/fiveCard/1") != null);
            // Chair 0 is marked playing in the status, so it shows no wait image, while seat 2,
            // not listed, still waits.
            Assert.Null(Client.Find("Seat0/seatParent/waitImg"));
            Assert.NotNull(Client.Find("Seat2/seatParent/waitImg"));
        }
    }

    [Fact]
    public void SeatsShowTheirPlayedCardsCardsLeftTurnTimerAndTheSettlement()
    {
        using (var client = Seated())
        {
            Image timer = Client.Find("Seat1/seatParent/time").GetComponent<Image>();
            client.Run(1.5f);
            // Checks that the turn timer's fill has moved part of the way after 1.5 s, without
            // fixing its exact length.
            Assert.InRange(timer.fillAmount, 0.8f, 0.95f);
            Touch(client, "1", "2");
            Client.Click("Play");
            client.RunUntil(() => Client.Find("Seat2/seatParent/fiveCard/1") != null);
            Assert.Equal("5H", Client.Find("Seat2/seatParent/fiveCard/1").GetComponent<Image>().sprite.name);
            // Seat 2 has one card left after its play, shown by the n1 sprite.
            Assert.Equal("n1", Client.Find("Seat2/seatParent/CardNum/doubleCard").GetComponent<Image>().sprite.name);
            Assert.NotNull(Client.Find("Seat0/seatParent/pass"));
            client.RunUntil(() => Client.Find("Actions/Pass") != null);
            Client.Click("Pass");
            client.RunUntil(() => Client.Find("Seat2/seatParent/winEffect") != null);
            string loop = " win_effect win_effect1 win_effect2 win_effect win_effect1 win_effect2 win_effect ";
            // The spaces around the loop string make Contains match whole sprite names only.
            Assert.Contains(SlotsTests.Frames(Client.Find("Seat2/seatParent/winEffect").GetComponent<Image>(), 4), loop);
            client.Run(2f);
            // Seat 2's coins go from 12,000 to 12,300 at the settlement.
            Assert.Equal("12,300", Client.Text("Seat2/seatParent/myDataOBj/coin"));
            Assert.Equal("lose", Client.Find("Seat1/seatParent/ImgCoin/ImgArrow").GetComponent<Image>().sprite.name);
        }
    }

    [Fact]
    public void TheNextDealClearsTheLastHandsPassCoinMarksAndWinEffect()
    {
        // after the settlement, the chat's reply deals the next hand
        string deal = Script().Split('\n').First(l => l.Contains("\"subcmd\":1,")).Replace("on 29", "on 9:6");
        using (var client = Seated(Script() + "\n" + deal))
        {
            Touch(client, "1", "2");
            Client.Click("Play");
            client.RunUntil(() => Hand().Length == 11 && Client.Find("Actions/Pass") != null);
            Client.Click("Pass");
            client.RunUntil(() => Client.Find("Seat2/seatParent/winEffect") != null);
            client.Run(1f);
            Assert.NotNull(Client.Find("Seat0/seatParent/pass"));
            Client.Click("Chat");
            client.Run(0.1f);
            Client.Click("UIGame14ChatPage/Content/smile");
            // A full 13 cards again marks the new deal.
            client.RunUntil(() => Hand().Length == 13);
            Assert.Null(Client.Find("Seat0/seatParent/pass"));
            Assert.Null(Client.Find("ImgCoin"));
            Assert.Null(Client.Find("winEffect"));
        }
    }

    [Fact]
    public void AChatEmotionShowsAtItsSendersSeatAndTheMovesListShowsEachMove()
    {
        using (var client = Seated())
        {
            Client.Click("Chat");
            client.Run(0.1f);
            Client.Click("UIGame14ChatPage/Content/smile");
            client.RunUntil(() => Client.Find("Seat1/seatParent/mTalk/mBubble/mEmotionImage") != null);
            // The emotion sprite is shown on the sender's seat, seat 1.
            Assert.Equal("smile", Client.Find("mBubble/mEmotionImage").GetComponent<Image>().sprite.name);
            Assert.Null(Client.Find("UIGame14ChatPage"));
            Touch(client, "1", "2");
            Client.Click("Play");
            client.RunUntil(() => Client.Find("Moves/Content/3") != null);
            // Each move row reads as the player's name followed by the cards played, or Pass.
            Assert.Equal(new[] { "player1: 3D 3H", "tiger: 5D 5H", "lucky: Pass" }, Enumerable.Range(1, 3).Select(i => Client.Text("Moves/Content/" + i + "/infoParent/playMove")));
        }
    }

    // The rules: a hand dealt to a table without a server (with a 6C besides: a hand of five would not be sorted
    // with its aces as aces), the cards picked by name.
    static int Code(string card)
    {
        string rank = card.Substring(0, card.Length - 1);
        int r = rank == "A" ? 1 : rank == "J" ? 11 : rank == "Q" ? 12 : rank == "K" ? 13 : int.Parse(rank);
        // Rank plus suit index times 16: 10S = 10 + 3*16 = 58, AD = 1 + 0 = 1.
        return r + "DHCS".IndexOf(card[card.Length - 1]) * 16;
    }

    /// <summary>
    /// Empty entries are dropped, so an empty string gives an empty list, as the theories use for
    /// an empty table.
    /// </summary>
    static List<int> Codes(string cards) { return cards.Split(' ', StringSplitOptions.RemoveEmptyEntries).Select(Code).ToList(); }

    static CardDataManager Deal(string cards)
    {
        // An empty private room body lets the table page build without any server reply.
        LobbyManager.GetInstance().mEnterRes = new ClientProto.SC_CMD_ROOM_ENTER_body { roomInfo = new ClientProto.FixRoomInfo { fixRoomPrivate = "{}" } };
        UIManager.ShowUI("UIGame14Root", false);
        // One tick at 30 frames per second lets the shown page set up before cards are dealt.
        Engine.Tick(1f / 30);
        CardDataManager hand = CardDataManager.GetInstance();
        // The extra 6C is the one the comment above the Code helper explains.
        hand.SetHandCards(Codes(cards + " 6C"));
        hand.SortHand();
        return hand;
    }

    static void Pick(CardDataManager hand, string cards)
    {
        string[] names = Hand();
        // Each name becomes its position in the sorted hand, so picks follow the display order.
        hand.SelectCards(cards.Split(' ').Select(c => Array.IndexOf(names, c)).ToList());
    }

    [Theory]
    [InlineData("3D", Big2CardType.single)]
    [InlineData("3D 3H", Big2CardType.pair)]
    [InlineData("3D 4D", Big2CardType.zero)]
    [InlineData("9D 9H 9S", Big2CardType.triple)]
    [InlineData("3D 3H 5C 5S", Big2CardType.zero)]
    [InlineData("3D 4C 5S 6D 7H", Big2CardType.straight)]
    [InlineData("AD 2C 3S 4D 5H", Big2CardType.straight)]
    [InlineData("10D JC QS KD AH", Big2CardType.straight)]
    [InlineData("JD QC KS AD 2H", Big2CardType.zero)]
    [InlineData("3D 5D 7D 9D JD", Big2CardType.flush)]
    [InlineData("3S 4S 5S 6S 7S", Big2CardType.SFlush)]
    [InlineData("3D 3H 3C 5S 5D", Big2CardType.fullHouse)]
    [InlineData("KD KH KC AS AD", Big2CardType.fullHouse)]
    [InlineData("4D 4H 4C 4S 9D", Big2CardType.fourKind)]
    [InlineData("AD AH AC AS KD", Big2CardType.fourKind)]
    public void APickIsTypedAsItsCombination(string cards, Big2CardType type)
    {
        using (new Client())
        {
            CardDataManager hand = Deal(cards);
            Pick(hand, cards);
            Assert.Equal(type, hand.handCType);
            // The group button shows only for types ordered above single; single and zero show
            // none.
            Assert.Equal(type > Big2CardType.single, Client.Find("GroupButton") != null);
        }
    }

    [Theory]
    [InlineData("3D 3H", Big2CardType.zero, "", false, true)]
    [InlineData("3D 4C", Big2CardType.zero, "", false, false)]
    [InlineData("4D", Big2CardType.single, "3S", false, true)]
    [InlineData("3S", Big2CardType.single, "3D", false, true)]
    [InlineData("3D", Big2CardType.single, "3S", false, false)]
    [InlineData("2D", Big2CardType.single, "AS", false, true)]
    [InlineData("5C 5S", Big2CardType.pair, "5D 5H", false, true)]
    [InlineData("5D 5H", Big2CardType.pair, "5C 5S", false, false)]
    [InlineData("3D 3H 3C", Big2CardType.pair, "5D 5H", false, false)]
    [InlineData("3D 3H 3C 5S 5D", Big2CardType.straight, "8D 9C 10S JD QH", false, true)]
    [InlineData("4D 4H 4C 4S 3D", Big2CardType.fullHouse, "2D 2H 2C KS KD", false, true)]
    [InlineData("2D 2H 2C 3S 3D", Big2CardType.fullHouse, "AD AH AC KS KD", false, true)]
    [InlineData("AD AH AC 3S 3D", Big2CardType.fullHouse, "2D 2H 2C KS KD", false, false)]
    [InlineData("10D JC QS KD AH", Big2CardType.straight, "9D 10C JS QD KH", false, true)]
    [InlineData("AD 2C 3S 4D 5H", Big2CardType.straight, "2D 3C 4S 5D 6H", false, false)]
    [InlineData("10D JD QD KD AD", Big2CardType.SFlush, "9S 10S JS QS KS", false, true)]
    [InlineData("4D", Big2CardType.zero, "", true, false)]
    [InlineData("3D 3H", Big2CardType.zero, "", true, true)]
    [InlineData("3D 10C", Big2CardType.zero, "", true, false)]
    public void APlayBeatsTheTablesByTheRulesAndTheFirstHoldsTheThree(string mine, Big2CardType lastType, string last, bool first, bool beats)
    {
        using (new Client())
        {
            CardDataManager hand = Deal(mine);
            Pick(hand, mine);
            // A first play passes 3D in server form as the card it must hold; 0 means no such card
            // is required.
            hand.CheckCanPlay(lastType, Codes(last), first ? hand.ConvertServerCard(Code("3D")) : 0);
            Assert.Equal(beats, hand.isOutOfLastCard);
        }
    }

    [Fact]
    public void TheHintCyclesThroughThePairsAboveTheTablesThenAnEmptyPress()
    {
        using (new Client())
        {
            CardDataManager hand = Deal("3D 4H 7D 7S 9C 9H JD KD KS 2H");
            var picks = new List<string>();
            for (int i = 0; i < 5; i++)
            {
                hand.ClearSelection();
                // The table's pair of fives is beaten by the 7s, 9s and Ks in turn, the fourth
                // press selects nothing, and the fifth starts over.
                hand.PromptCards(Big2CardType.pair, Codes("5D 5H"), Big2CardType.pair);
                picks.Add(string.Join(" ", Hand().Where((c, n) => hand.cardIndex.Contains(n)).ToArray()));
            }
            Assert.Equal(new[] { "7D 7S", "9C 9H", "KD KS", "", "7D 7S" }, picks);
        }
    }

    [Fact]
    public void TheFlushHintOffersEachSuitsFlush()
    {
        using (new Client())
        {
            // The hand holds a five-card flush in diamonds and another in spades, so each of the
            // two presses against the club flush offers a flush.
            CardDataManager hand = Deal("3D 5D 7D 9D KD 4S 6S 8S 10S QS");
            var types = new List<Big2CardType>();
            for (int i = 0; i < 2; i++)
            {
                hand.ClearSelection();
                hand.PromptCards(Big2CardType.flush, Codes("3C 5C 7C 9C JC"), Big2CardType.flush);
                types.Add(hand.handCType);
            }
            Assert.Equal(new[] { Big2CardType.flush, Big2CardType.flush }, types);
        }
    }
}
