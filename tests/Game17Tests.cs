/*
 * Checks Game17's dragon choice. The slot room opens game 17's card to reach the table, where
 * entering (command 28) also brings a choice offer from Offer. The player's pick is sent as
 * sub-command 5, whose reply names dragon 3 with 10 free times whatever the pick, after which the
 * choice page closes.
 */
using UnityEngine.UI;
using Xunit;

// Game17, Five Dragons, entered from the slot room against the server stand-in: the dragon choice the server offers,
// the player's pick, the server's dragon and the hand-back to the table.
public class Game17Tests
{
    /// <summary>
    /// Command 35 lists game 17 for the slot room, and command 28 enters room 1701. Any pick (9:5)
    /// is answered with dragon 3 and 10 free times.
    /// </summary>
    const string Table = "on 50 reply {\"cmd\":50}\n" +
        "on 1 reply {\"cmd\":1,\"body\":{\"result\":true,\"data\":{\"id\":\"1001\",\"token\":\"t\",\"name\":\"player1\",\"coin\":50000}}}\n" +
        "on 1 reply {\"cmd\":3,\"body\":{\"gamelist\":[{\"gameid\":\"17\"}]}}\n" +
        "on 46 reply {\"cmd\":46,\"body\":{\"isInRoom\":false}}\n" +
        "on 35 reply {\"cmd\":35,\"gamelist\":[{\"gameId\":\"17\",\"playerCnt\":12,\"privateData\":\"\"}]}\n" +
        "on 28 reply {\"cmd\":28,\"body\":{\"result\":true,\"gameid\":\"17\",\"roomid\":\"1701\",\"roomInfo\":{\"roomId\":\"1701\"},\"memberlist\":[{\"id\":\"1001\",\"name\":\"player1\"}]}}\n" +
        "on 9:5 reply {\"cmd\":9,\"gameid\":\"17\",\"subcmd\":5,\"body\":{\"privatedata\":\"{\\\"dragon\\\":\\\"3\\\",\\\"freeTimes\\\":10}\"}}\n";

    /// <summary>
    /// A second reply to command 28, so the choice offer (sub 4) follows entering the room.
    /// </summary>
    static string Offer(int freeTimes) { return "on 28 reply {\"cmd\":9,\"gameid\":\"17\",\"subcmd\":4,\"body\":{\"privatedata\":\"{\\\"freeTimes\\\":" + freeTimes + "}\"}}\n"; }

    static Client AtTheTable(string script)
    {
        var client = new Client(Table + script);
        client.RunUntil(() => NetManager.GetConnectStatus() == ConnectStatus.enConnectStatus_Connected);
        Client.Type("mAccountInput", "player1");
        Client.Type("mPasswordInput", "secret");
        Client.Click("mLoginButton");
        // Waits for the home state, then a few frames so its page can take clicks.
        client.RunUntil(() => UpdateManager.CurState == "CStateHome");
        client.Run(0.2f);
        Client.Click("Slots");
        client.RunUntil(() => Client.Find("List/Carousel/Content/17/Open") != null);
        // A first click on the card's title; once its Mask is gone, a second click enters the
        // table.
        Client.Click("List/Carousel/Content/17/Title");
        client.RunUntil(() => Client.Find("List/Carousel/Content/17/Mask") == null);
        Client.Click("List/Carousel/Content/17/Title");
        client.RunUntil(() => Client.Find("UIGame17Root/Title") != null);
        return client;
    }

    /// <summary>
    /// Reads the red channel of an image's colour; a value below 1 means the image is dimmed.
    /// </summary>
    static float Shade(string path) { return Client.Find(path).GetComponent<Image>().color.r; }

    [Fact]
    public void TheServersDragonPlaysOnTheChoicePageWhichHandsBackToTheTable()
    {
        using (var client = AtTheTable(Offer(10)))
        {
            client.RunUntil(() => Client.Find("UIGame17NewChoiceDragonPage/m_UIRootH/Dragon1") != null);
            Assert.Equal("10", Client.Text("m_UIRootH/m_FreeGameAllowTimeAtSelectText/m_Text"));
            client.Run(1.2f);
            // After 1.2 seconds, the first dragon's background and the fifth's text both read
            // dimmed.
            Assert.True(Shade("m_UIRootH/Dragon1/image_bg") < 1f && Shade("m_UIRootH/Dragon5/image_text") < 1f);
            Client.Click("m_UIRootH/Dragon2");
            client.RunUntil(() => Client.Find("m_UIRootH/m_MidDragonSptH") != null);
            // The pick of dragon 2 is what the server received.
            Assert.True(client.Server.Has("recv: {\"cmd\":9,\"gameid\":\"17\",\"subcmd\":5,\"body\":{\"privatedata\":\"{\\\"dragon\\\":\\\"2\\\"}\"}}"));
            // The dragon shown comes from the reply, dragon 3, not from the pick.
            Assert.Equal("dragon3", Client.Find("m_MidDragonSptH").GetComponent<Image>().sprite.name);
            // Only the server's dragon is lit: Dragon3 has no Off mark and full shade, while
            // Dragon2 is marked off.
            Assert.Null(Client.Find("Dragon3/Off"));
            Assert.NotNull(Client.Find("Dragon2/Off"));
            Assert.Equal(1f, Shade("m_UIRootH/Dragon3/image_bg"));
            // The page hands back to the table within 5 seconds, showing the reply's 10 free
            // times.
            client.RunUntil(() => Client.Find("UIGame17NewChoiceDragonPage") == null, 5f);
            Assert.Equal("FREE GAMES 10", Client.Text("UIGame17Root/mFreeGameText"));
        }
    }

    [Fact]
    public void AChoiceWithoutFreeGamesHidesTheCount()
    {
        using (var client = AtTheTable(Offer(0)))
        {
            client.RunUntil(() => Client.Find("UIGame17NewChoiceDragonPage/m_UIRootH/Dragon1") != null);
            // With 0 free times the count object is absent, not merely empty.
            Assert.Null(Client.Find("m_FreeGameAllowTimeAtSelectText"));
        }
    }
}
