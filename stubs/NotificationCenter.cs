// Stand-in for the NotificationCenter script: a small working replacement.
using System;
using System.Collections.Generic;
using UnityEngine;

public class NotificationCenter
{
    public static readonly NotificationCenter DefaultCenter = new NotificationCenter();

    readonly Dictionary<string, Action<Component, object>> observers = new Dictionary<string, Action<Component, object>>();

    public void AddObserver(string name, Action<Component, object> observer)
    {
        Action<Component, object> added;
        observers.TryGetValue(name, out added);
        observers[name] = added + observer;
    }

    public void PostNotification(Component sender, string name, object data)
    {
        Action<Component, object> added;
        if (observers.TryGetValue(name, out added))
            added(sender, data);
    }
}
