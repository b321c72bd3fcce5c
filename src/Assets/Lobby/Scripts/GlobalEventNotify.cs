using System.Collections.Generic;

// The client's events: the lobby raises them with the typed message, and the pages and tables listen.
// 6: a room was entered; 9: a game message; 11: the hand history; 14: a room was reverted (a resync or a reconnect:
// the room message is marked isReconnect and raises 14 instead of 6).
public class GlobalEventNotify : LMMonoSingleton<GlobalEventNotify>
{
    public delegate void EventHandler(int eventId, object data);

    private readonly Dictionary<int, EventHandler> mHandlers = new Dictionary<int, EventHandler>();

    public void AddEventListener(int eventId, EventHandler handler)
    {
        EventHandler current;
        mHandlers.TryGetValue(eventId, out current);
        mHandlers[eventId] = current + handler;
    }

    public void RemoveEventListener(int eventId, EventHandler handler)
    {
        EventHandler current;
        if (mHandlers.TryGetValue(eventId, out current))
        {
            mHandlers[eventId] = current - handler;
        }
    }

    public void DispatchEvent(int eventId, object data)
    {
        EventHandler handler;
        if (mHandlers.TryGetValue(eventId, out handler) && handler != null)
        {
            handler(eventId, data);
        }
    }
}

public enum GlobalEventNotifyEnum
{
    QUICKSEAT_INFO_RESP = 45,
}
