/*
 * Passes game events from the scripts that raise them to the scripts that listen. Each event type
 * (a UnityEvent subclass from CustomEvents.cs) keeps its own listeners, so a trigger reaches only
 * the listeners of its own type.
 */
using System;
using System.Collections.Generic;
using UnityEngine.Events;

public static class EventManager
{
    private static Dictionary<Type, UnityEventBase> eventDictionary = new Dictionary<Type, UnityEventBase>();

    public static void StartListening<TEvent, T>(UnityAction<T> listener) where TEvent : UnityEvent<T>, new()
    {
        UnityEventBase thisEvent;
        if (!eventDictionary.TryGetValue(typeof(TEvent), out thisEvent))
        {
            thisEvent = new TEvent();
            eventDictionary.Add(typeof(TEvent), thisEvent);
        }
        ((TEvent)thisEvent).AddListener(listener);
    }

    /// <summary>
    /// Removes the very delegate that was added; a new delegate of the same method would not match.
    /// </summary>
    public static void StopListening<TEvent, T>(UnityAction<T> listener) where TEvent : UnityEvent<T>, new()
    {
        UnityEventBase thisEvent;
        if (eventDictionary.TryGetValue(typeof(TEvent), out thisEvent))
        {
            ((TEvent)thisEvent).RemoveListener(listener);
        }
    }

    public static void TriggerEvent<TEvent, T>(T value) where TEvent : UnityEvent<T>, new()
    {
        UnityEventBase thisEvent;
        if (eventDictionary.TryGetValue(typeof(TEvent), out thisEvent))
        {
            ((TEvent)thisEvent).Invoke(value);
        }
    }
}
