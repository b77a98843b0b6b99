// Stand-in for the community CSharpMessenger: named events with 0 to 3 typed arguments.
// An Invoke reaches every listener of that name and type; with none it does nothing.
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Keeps one combined delegate per event name and callback type, so an Invoke reaches only the
/// listeners whose signature matches its own.
/// </summary>
public delegate void Callback();
public delegate void Callback<T>(T arg1);
public delegate void Callback<T, U>(T arg1, U arg2);
public delegate void Callback<T, U, V>(T arg1, U arg2, V arg3);

internal static class MessengerInternal
{
    private static readonly Dictionary<string, Delegate> eventTable = new Dictionary<string, Delegate>();

    static MessengerInternal()
    {
        Engine.Resetting += eventTable.Clear;
    }

    private static string Key(string eventType, Type callbackType)
    {
        // Putting the delegate type in the key lets one name hold listeners of different
        // signatures side by side, where CSharpMessenger throws on such a mismatch.
        return eventType + "|" + callbackType.FullName;
    }

    public static void Add(string eventType, Delegate handler)
    {
        string key = Key(eventType, handler.GetType());
        Delegate d;
        eventTable.TryGetValue(key, out d);
        eventTable[key] = Delegate.Combine(d, handler);
    }

    public static void Remove(string eventType, Delegate handler)
    {
        string key = Key(eventType, handler.GetType());
        Delegate d;
        if (!eventTable.TryGetValue(key, out d)) return;
        d = Delegate.Remove(d, handler);
        if (d == null) eventTable.Remove(key);
        else eventTable[key] = d;
    }

    public static T Get<T>(string eventType) where T : class
    {
        Delegate d;
        eventTable.TryGetValue(Key(eventType, typeof(T)), out d);
        return d as T;
    }
}

public static class Messenger
{
    public static void AddListener(string eventType, Callback handler) { MessengerInternal.Add(eventType, handler); }
    public static void RemoveListener(string eventType, Callback handler) { MessengerInternal.Remove(eventType, handler); }
    public static void Invoke(string eventType) { MessengerInternal.Get<Callback>(eventType)?.Invoke(); }
}

public static class Messenger<T>
{
    public static void AddListener(string eventType, Callback<T> handler) { MessengerInternal.Add(eventType, handler); }
    public static void RemoveListener(string eventType, Callback<T> handler) { MessengerInternal.Remove(eventType, handler); }
    public static void Invoke(string eventType, T arg1) { MessengerInternal.Get<Callback<T>>(eventType)?.Invoke(arg1); }
}

public static class Messenger<T, U>
{
    public static void AddListener(string eventType, Callback<T, U> handler) { MessengerInternal.Add(eventType, handler); }
    public static void RemoveListener(string eventType, Callback<T, U> handler) { MessengerInternal.Remove(eventType, handler); }
    public static void Invoke(string eventType, T arg1, U arg2) { MessengerInternal.Get<Callback<T, U>>(eventType)?.Invoke(arg1, arg2); }
}

public static class Messenger<T, U, V>
{
    public static void AddListener(string eventType, Callback<T, U, V> handler) { MessengerInternal.Add(eventType, handler); }
    public static void RemoveListener(string eventType, Callback<T, U, V> handler) { MessengerInternal.Remove(eventType, handler); }
    public static void Invoke(string eventType, T arg1, U arg2, V arg3) { MessengerInternal.Get<Callback<T, U, V>>(eventType)?.Invoke(arg1, arg2, arg3); }
}
