// Stand-in for the NotificationCenter script: a small working replacement.
using System;
using System.Collections.Generic;
using UnityEngine;

public class NotificationCenter
{
    public static readonly NotificationCenter DefaultCenter = new NotificationCenter();

    readonly Dictionary<string, Action<Component, object>> observers = new Dictionary<string, Action<Component, object>>();

    public void AddObserver(string name, Action<Component, object> observer) => observers[name] = observers.GetValueOrDefault(name) + observer;

    public void PostNotification(Component sender, string name, object data) => observers.GetValueOrDefault(name)?.Invoke(sender, data);
}
