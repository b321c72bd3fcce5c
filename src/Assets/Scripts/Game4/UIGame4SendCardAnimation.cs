using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

// The deal: a card back flies from the middle of the table to the seat.
public class UIGame4SendCardAnimation : MonoBehaviour
{
    [SerializeField] private Image mCardImage;

    public void Play()
    {
        mCardImage.sprite = Resources.Load("Poker/card_back", typeof(Sprite)) as Sprite;
        mCardImage.gameObject.SetActive(true);
        mCardImage.transform.position = UIGame4Root.GetInstance().GetPotTransform().position;
        mCardImage.transform.DOMove(transform.position, 0.3f).OnComplete(HideAnyImage);
    }

    public void HideAnyImage()
    {
        mCardImage.gameObject.SetActive(false);
    }
}
