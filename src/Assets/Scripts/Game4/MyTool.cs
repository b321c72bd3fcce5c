/*
 * Loads a playing card's sprite from Resources, or returns null for an invalid card number.
 */
using UnityEngine;

public static class MyTool
{
    // A card's picture (Resources/Poker/<rank><suit>): 1-13 diamonds, 17-29 hearts, 33-45 clubs, 49-61 spades.
    public static Sprite GetPokerSpriteByPokerInt(int card)
    {
        string[] suits = { "D", "H", "C", "S" };
        int rank = card % 16;
        if (card < 1 || card > 61 || rank < 1 || rank > 13)
        {
            return null;
        }
        // card / 16 picks the suit, so card 35 has rank 3 and suit C and loads Poker/3C.
        return Resources.Load("Poker/" + rank + suits[card / 16], typeof(Sprite)) as Sprite;
    }
}
