using UnityEngine;
using UnityEngine.UI;

// Interim: the Texas seat (Dummy_WeldaRo/Assets/Scripts/UIGame4Player.cs, Game4's) does not build yet; the hand
// history page shows its seats through this one call of it. This declaration goes when that file is brought in.
public class UIGame4Player : MonoBehaviour
{
    [SerializeField]
    private Text mNameText;
    [SerializeField]
    private Text mWinText;
    [SerializeField]
    private Image[] mHandCards;
    [SerializeField]
    private GameObject mButtonMark;

    // A seat of a past hand: its player, result and cards (hidden if the player folded or did not play).
    public void lir(TexaspokerProto.hisMemberInfo info, bool flag)
    {
        mNameText.text = info.bIsSet ? info.name : string.Empty;
        mWinText.text = info.bIsSet ? info.winJetton.ToString() : string.Empty;
        mButtonMark.SetActive(info.bIsSet && flag);
        for (int i = 0; i < mHandCards.Length; i++)
        {
            bool shown = info.bIsSet && info.bIsPlay && info.betState != 1 && info.handCards != null && i < info.handCards.Length;
            mHandCards[i].gameObject.SetActive(shown);
            if (shown)
            {
                mHandCards[i].sprite = MyTool.GetPokerSpriteByPokerInt(info.handCards[i]);
            }
        }
    }
}
