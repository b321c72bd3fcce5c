using UnityEngine;
using UnityEngine.UI;

// A seat's win: the effect of a won pot (by its kind) for a few seconds, and the winner's flag in the history.
public class UIGame4PlayerResult : MonoBehaviour
{
    [SerializeField] private Image mWinEffect;
    [SerializeField] private GameObject mWinFlag;

    public void ShowWinEffect(int winNoticeType)
    {
        mWinEffect.sprite = Resources.Load("Game4/win_" + winNoticeType, typeof(Sprite)) as Sprite;
        mWinEffect.gameObject.SetActive(true);
        CancelInvoke("HideWinEffect");
        Invoke("HideWinEffect", 3f);
    }

    public void HideWinEffect()
    {
        mWinEffect.gameObject.SetActive(false);
    }

    public void SetWinFlag(bool win)
    {
        mWinFlag.SetActive(win);
    }
}
