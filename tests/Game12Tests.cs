/*
 * Checks Game12's custom-chip keypad and the tips of its chip areas. The table is entered from the
 * lobby's Game12 button, and the server answers from the game12 script found by walking up to the
 * folder holding Program.sln.
 */
using System.IO;
using System.Linq;
using UnityEngine.EventSystems;
using Xunit;

// Game12's table entered from the lobby's Game12 button against the game server stand-in (its README script): the
// keypad of the player's own chip and the tip of a held chip area.
public class Game12Tests
{
    /// <summary>
    /// Returns a client at the table with the keypad closed, since it waits for ChipCustom to exist
    /// and InputChips to be absent.
    /// </summary>
    static Client AtTable()
    {
        string root = System.AppContext.BaseDirectory;
        while (!File.Exists(Path.Combine(root, "Program.sln"))) root = Directory.GetParent(root).FullName;
        var client = new Client(File.ReadAllText(Path.Combine(root, "stubs/GameServer/scripts/game12.txt")));
        client.RunUntil(() => NetManager.GetConnectStatus() == ConnectStatus.enConnectStatus_Connected);
        Client.Type("mAccountInput", "player1");
        Client.Type("mPasswordInput", "secret");
        Client.Click("mLoginButton");
        client.RunUntil(() => Client.Find("Game12") != null);
        Client.Click("Game12");
        client.RunUntil(() => Client.Find("ChipCustom") != null && Client.Find("InputChips") == null);
        return client;
    }

    /// <summary>
    /// Sends only a pointer-down or only a pointer-up, with no click, so a held state can be
    /// checked between the two.
    /// </summary>
    static void Press(string path, bool down)
    {
        var data = new PointerEventData(EventSystem.current);
        if (down)
            ExecuteEvents.ExecuteHierarchy(Client.Find(path), data, ExecuteEvents.pointerDownHandler);
        else
            ExecuteEvents.ExecuteHierarchy(Client.Find(path), data, ExecuteEvents.pointerUpHandler);
    }

    [Fact]
    public void TheKeypadBuildsDeletesRefusesNothingAndHandsTheAmountBack()
    {
        using (var client = AtTable())
        {
            Client.Click("ChipCustom");
            // Confirming with nothing typed shows a tip and keeps the keypad open.
            Client.Click("InputChips/Ok");
            Assert.Equal("Please enter an amount", Client.Text("UITipsPage/mContentText"));
            Assert.NotNull(Client.Find("InputChips"));
            foreach (string key in new[] { "1", "2", "5", "0", "0", "Delete" })
                Client.Click("InputChips/" + key);
            // Keys 1, 2, 5, 0, 0 build 12500, and Delete drops the last digit, giving 1250 with a
            // separator.
            Assert.Equal("1,250", Client.Text("InputChips/Num"));
            Client.Click("InputChips/Ok");
            Assert.Null(Client.Find("InputChips"));
            Assert.Equal("1,250", Client.Text("ChipCustom/Label"));
        }
    }

    [Fact]
    public void TheKeypadTakesNoDigitOnceItsTextIsEighteenLongAndOpensEmptyAgain()
    {
        using (var client = AtTable())
        {
            Client.Click("ChipCustom");
            foreach (int i in Enumerable.Range(0, 16))
                Client.Click("InputChips/9");
            // Only 14 nines are taken: 14 digits plus 4 separators already make 18 characters, so
            // the last two presses are refused.
            Assert.Equal("99,999,999,999,999", Client.Text("InputChips/Num"));
            Client.Click("InputChips/Close");
            Assert.Null(Client.Find("InputChips"));
            Client.Click("ChipCustom");
            // Closing discards the typed digits, so the keypad opens empty again.
            Assert.Equal("", Client.Text("InputChips/Num"));
        }
    }

    [Fact]
    public void HoldingAChipAreaShowsItsKindsLimitsAndReleasingHidesThem()
    {
        using (var client = AtTable())
        {
            Assert.Null(Client.Find("Tip"));
            Press("Areas/RedBlack", true);
            Assert.Equal("200 - 50,000", Client.Text("Tip/Text"));
            // Releasing the area removes the tip object itself, not just its text.
            Press("Areas/RedBlack", false);
            Assert.Null(Client.Find("Tip"));
            Press("Areas/Head", true);
            Assert.Equal("100 - 10,000", Client.Text("Tip/Text"));
        }
    }
}
