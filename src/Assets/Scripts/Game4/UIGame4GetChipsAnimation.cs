using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

// A won pot: its chips fly from the middle of the table to the winner, and the chips won show for a few seconds.
public class UIGame4GetChipsAnimation : MonoBehaviour
{
    [SerializeField] private Image mChipsImage;
    [SerializeField] private Text mWinText;

    public void Play(long amount, long winNoticeType, UIGame4PlayerPoker owner)
    {
        gameObject.SetActive(true);
        mWinText.text = "+" + GameHelper.GetMoneyStr(amount);
        mChipsImage.sprite = Resources.Load("Game4/pot_chips", typeof(Sprite)) as Sprite;
        // Each play starts from the pot, so a replay snaps the chips back.
        mChipsImage.transform.position = UIGame4Root.GetInstance().GetPotTransform().position;
        mChipsImage.transform.DOMove(owner.transform.position, 0.6f);
        // Cancelling first lets a replay within 3 seconds restart the hide timer rather than be
        // cut short.
        CancelInvoke("Hide");
        Invoke("Hide", 3f);
    }

    private void Hide()
    {
        gameObject.SetActive(false);
    }
}
