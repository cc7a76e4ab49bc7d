/*
 * Routes parameterless and one-, two- and three-argument broadcasts through one delegate table
 * indexed by the Messages value. All four classes copy the same array reference from
 * MessengerInternal, so a listener added through any of them lands in the same slot. Adding and
 * removing first call MessengerInternal's hooks, then rewrite the slot with the combined or
 * reduced delegate. Broadcast reads the slot and invokes it only if it holds a delegate of the
 * matching signature.
 */
using System;
using System.Collections.Generic;

public static class Messenger
{
    /// <summary>
    /// Holds a reference to MessengerInternal's array, not a copy, so writes here are seen by every
    /// arity's class.
    /// </summary>
    private static Delegate[] eventTable = MessengerInternal._eventTable;

    public static void AddListener(Messages eventType, Callback handler)
    {
        MessengerInternal.OnListenerAdding(eventType, handler);
        // Delegate.Combine with an empty slot returns the handler itself. Adding the same handler
        // twice makes it run twice per broadcast, in the order added. The explicit cast throws if
        // the slot already holds a delegate of another signature.
        eventTable[(int) eventType] = (Callback) Delegate.Combine((Callback) eventTable[(int) eventType], handler);
    }

    public static void RemoveListener(Messages eventType, Callback handler)
    {
        MessengerInternal.OnListenerRemoving(eventType, handler);
        // Delegate.Remove returns null once the last handler is gone, which empties the slot;
        // removing a handler that was never added leaves the slot unchanged.
        eventTable[(int) eventType] = (Callback) Delegate.Remove((Callback) eventTable[(int) eventType], handler);
    }

    public static void Broadcast(Messages eventType)
    {
        // The as cast yields null for an empty slot or for one holding another signature, so such
        // a broadcast invokes nothing rather than throwing.
        Callback callback = eventTable[(int) eventType] as Callback;
        if (callback != null)
        {
            callback();
        }
    }
}

public static class Messenger<T>
{
    private static Delegate[] eventTable = MessengerInternal._eventTable;

    public static void AddListener(Messages eventType, Callback<T> handler)
    {
        MessengerInternal.OnListenerAdding(eventType, handler);
        eventTable[(int) eventType] = (Callback<T>) Delegate.Combine((Callback<T>) eventTable[(int) eventType], handler);
    }

    public static void RemoveListener(Messages eventType, Callback<T> handler)
    {
        MessengerInternal.OnListenerRemoving(eventType, handler);
        eventTable[(int) eventType] = (Callback<T>) Delegate.Remove((Callback<T>) eventTable[(int) eventType], handler);
    }

    public static void Broadcast(Messages eventType, T arg1)
    {
        Callback<T> callback = eventTable[(int) eventType] as Callback<T>;
        if (callback != null)
        {
            callback(arg1);
        }
    }
}

public static class Messenger<T, U>
{
    private static Delegate[] eventTable = MessengerInternal._eventTable;

    public static void AddListener(Messages eventType, Callback<T, U> handler)
    {
        MessengerInternal.OnListenerAdding(eventType, handler);
        eventTable[(int) eventType] = (Callback<T, U>) Delegate.Combine((Callback<T, U>) eventTable[(int) eventType], handler);
    }

    public static void RemoveListener(Messages eventType, Callback<T, U> handler)
    {
        MessengerInternal.OnListenerRemoving(eventType, handler);
        eventTable[(int) eventType] = (Callback<T, U>) Delegate.Remove((Callback<T, U>) eventTable[(int) eventType], handler);
    }

    public static void Broadcast(Messages eventType, T arg1, U arg2)
    {
        Callback<T, U> callback = eventTable[(int) eventType] as Callback<T, U>;
        if (callback != null)
        {
            callback(arg1, arg2);
        }
    }
}

public static class Messenger<T, U, V>
{
    private static Delegate[] eventTable = MessengerInternal._eventTable;

    public static void AddListener(Messages eventType, Callback<T, U, V> handler)
    {
        MessengerInternal.OnListenerAdding(eventType, handler);
        eventTable[(int) eventType] = (Callback<T, U, V>) Delegate.Combine((Callback<T, U, V>) eventTable[(int) eventType], handler);
    }

    public static void RemoveListener(Messages eventType, Callback<T, U, V> handler)
    {
        MessengerInternal.OnListenerRemoving(eventType, handler);
        eventTable[(int) eventType] = (Callback<T, U, V>) Delegate.Remove((Callback<T, U, V>) eventTable[(int) eventType], handler);
    }

    public static void Broadcast(Messages eventType, T arg1, U arg2, V arg3)
    {
        Callback<T, U, V> callback = eventTable[(int) eventType] as Callback<T, U, V>;
        if (callback != null)
        {
            callback(arg1, arg2, arg3);
        }
    }
}
