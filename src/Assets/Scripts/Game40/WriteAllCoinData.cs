using UnityEngine.UI;

// Writes coins into a text, as the lottery shows them.
public static class WriteAllCoinData
{
    public static void WriteCoinData(Text text, int coin)
    {
        // Uses the same money format as the rest of the lottery UI.
        text.text = GameHelper.GetMoneyStr(coin);
    }
}
