using UnityEngine;
using UnityEngine.EventSystems;

// Hands the press on an object to a delegate.
public class ButtonPointerDown : MonoBehaviour, IPointerDownHandler
{
    public delegate void PointDownDelegate(PointerEventData eventData);

    public PointDownDelegate onPointDown;

    public void OnPointerDown(PointerEventData eventData)
    {
        if (onPointDown != null)
        {
            onPointDown(eventData);
        }
    }
}
