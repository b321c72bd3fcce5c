using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

// A seat's bet on the table: the picture of the action and the chips bet this round. Shown at scale 1, hidden at 0.
public class UIGame4PlayerChip : MonoBehaviour
{
    [SerializeField] private Image mStateImage;
    [SerializeField] private Text mChipsText;

    public void Init()
    {
        transform.localScale = Vector3.zero;
        mStateImage.sprite = null;
        mChipsText.text = string.Empty;
    }

    public void SetStateOnImage(PlayerState state)
    {
        transform.localScale = Vector3.one;
        // The sprite path comes from the enum name, e.g. "Game4/chip_FOLD". If no such resource
        // exists, the `as` cast leaves the image with a null sprite.
        mStateImage.sprite = Resources.Load("Game4/chip_" + state, typeof(Sprite)) as Sprite;
    }

    public void UpdateInfo(PlayerState state, long amount, bool isLeft)
    {
        SetStateOnImage(state);
        mChipsText.text = GameHelper.GetMoneyStr(amount);
    }

    // The chips go into the pot.
    public void DoAction()
    {
        // Shrinks over 0.3 s. Init then runs as the completion callback to clear the sprite and
        // text, so the chip is empty before its next bet.
        transform.DOScale(Vector3.zero, 0.3f).OnComplete(Init);
    }
}
