/*
 * Forwards pointer events on a card to the game root's cardManager, passing the card's own
 * transform: pointer down and exit go to CardDown, pointer enter and up go to DragEnter. It also
 * shows or hides the card's first child, which it caches in flg.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class CardMove : MonoBehaviour, IPointerDownHandler, IPointerEnterHandler
{


    private Transform flg;

    public void OnPointerDown(PointerEventData eventData)
    {
        UIGame14Root.GetInstance().cardManager.CardDown(transform);

    }
    void Start()
    {
        flg = transform.GetChild(0);
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        UIGame14Root.GetInstance().cardManager.DragEnter(transform);
    }

    public void SetGameObjActive(bool a)
    {
        // flg is fetched here as well because this can run before Start has cached it; the card
        // needs at least one child.
        if (flg==null)
        {
            flg = transform.GetChild(0);
        }
        flg.gameObject.SetActive(a);
    }

    private void InitFlg()
    {
        flg = transform.GetChild(0);
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        UIGame14Root.GetInstance().cardManager.CardDown(transform);
    }
    
    public void SetFlgActive(bool a)
    {
        if (flg==null)
        {
            flg = transform.GetChild(0);
        }
        flg.gameObject.SetActive(a);
    }

    public void OnPointerEnter(PointerEventData eventData)
    {
        UIGame14Root.GetInstance().cardManager.DragEnter(transform);

    }

}
