using System;

/// <summary>
/// The event table every Messenger arity shares, one slot a Messages value. Each Messenger copies
/// the array reference once, so the array is never replaced.
/// </summary>
public static class MessengerInternal
{
    public static readonly Delegate[] _eventTable = new Delegate[Enum.GetValues(typeof(Messages)).Length];

    /// <summary>
    /// Called before a handler is added. It checks nothing: a handler of another signature makes
    /// Messenger's cast throw.
    /// </summary>
    public static void OnListenerAdding(Messages eventType, Delegate handler)
    {
    }

    /// <summary>
    /// Called before a handler is removed. It checks nothing: removing an absent handler leaves the
    /// slot as it is.
    /// </summary>
    public static void OnListenerRemoving(Messages eventType, Delegate handler)
    {
    }
}
