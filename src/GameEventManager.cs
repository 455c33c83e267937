/*
 * Keeps one multicast delegate for each event type; adding combines handlers onto it, and removing
 * takes one back off. SendEvent calls the delegate for that event, if there is one, passing the
 * event type and the arguments.
 */
using System.Collections.Generic;

/// <summary>
/// Keeps the handlers of each event and calls them in the order they were added.
/// </summary>
public class GameEventManager : IGameEventManager
{
    private readonly Dictionary<GameEventType, GameEventHandler> handlers = new Dictionary<GameEventType, GameEventHandler>();

    public void AddHandler(GameEventHandler handler, params GameEventType[] events)
    {
        foreach (GameEventType e in events)
        {
            handlers.TryGetValue(e, out GameEventHandler existing);
            // With no earlier handler, existing is null and the sum is just the new handler.
            handlers[e] = existing + handler;
        }
    }

    public void DelHandler(GameEventType e, GameEventHandler handler)
    {
        if (handlers.ContainsKey(e))
            handlers[e] -= handler;
    }

    public void ClearHandler(GameEventType e)
    {
        handlers.Remove(e);
    }

    public void ClearAllHandler()
    {
        handlers.Clear();
    }

    public void SendEvent(GameEventType e, params System.Object[] args)
    {
        if (handlers.TryGetValue(e, out GameEventHandler handler) && handler != null)
            handler(e, args);
    }
}
