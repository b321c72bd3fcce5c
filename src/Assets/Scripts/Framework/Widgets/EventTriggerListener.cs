/*
 * Attaches a pointer-click delegate to any GameObject and passes it the clicked object and the
 * event data.
 */
using UnityEngine;
using UnityEngine.EventSystems;

// Hands an object's clicks to a delegate that gets the object clicked.
public class EventTriggerListener : EventTrigger
{
    public delegate void VoidDelegate(GameObject go, PointerEventData eventData);

    public VoidDelegate onClick;

    /// <summary>
    /// Reuses an existing listener, so repeated Get calls share one onClick, and assigning it
    /// replaces the earlier delegate.
    /// </summary>
    public static EventTriggerListener Get(GameObject go)
    {
        EventTriggerListener listener = go.GetComponent<EventTriggerListener>();
        if (listener == null)
        {
            listener = go.AddComponent<EventTriggerListener>();
        }
        return listener;
    }

    public override void OnPointerClick(PointerEventData eventData)
    {
        if (onClick != null)
        {
            onClick(gameObject, eventData);
        }
    }
}
