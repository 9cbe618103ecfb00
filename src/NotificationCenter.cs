using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Messages by name: a posted notification is sent to each observer of that name with
/// SendMessage, so the observer's method named like the notification runs, with the Notification
/// as its argument or with none.
/// </summary>
public class NotificationCenter
{
    static NotificationCenter defaultCenter;

    public static NotificationCenter DefaultCenter
    {
        get
        {
            if (defaultCenter == null)
            {
                defaultCenter = new NotificationCenter();
            }
            return defaultCenter;
        }
    }

    Dictionary<string, List<Component>> observers = new Dictionary<string, List<Component>>();

    /// <summary>
    /// An observer is added once per name.
    /// </summary>
    public void AddObserver(Component observer, string name)
    {
        if (string.IsNullOrEmpty(name))
        {
            Debug.Log("Null name specified for notification in AddObserver.");
            return;
        }
        List<Component> list;
        if (!observers.TryGetValue(name, out list))
        {
            list = new List<Component>();
            observers[name] = list;
        }
        if (!list.Contains(observer))
        {
            list.Add(observer);
        }
    }

    public void PostNotification(Component aSender, string aName)
    {
        PostNotification(aSender, aName, null);
    }

    /// <summary>
    /// Destroyed observers are dropped; inactive ones are skipped.
    /// </summary>
    public void PostNotification(Component aSender, string aName, object aData)
    {
        var aNotification = new Notification(aSender, aName, aData);
        if (string.IsNullOrEmpty(aNotification.name))
        {
            Debug.Log("Null name sent to PostNotification.");
            return;
        }
        List<Component> list;
        if (!observers.TryGetValue(aNotification.name, out list))
        {
            return;
        }
        list.RemoveAll(o => o == null);
        // A copy, so observers may add or remove observers while being called.
        foreach (var observer in list.ToArray())
        {
            if (observer != null && observer.gameObject.activeInHierarchy)
            {
                observer.SendMessage(aNotification.name, aNotification, SendMessageOptions.DontRequireReceiver);
            }
        }
    }

    public class Notification
    {
        public Component sender;
        public string name;
        public object data;

        public Notification(Component aSender, string aName, object aData = null)
        {
            sender = aSender;
            name = aName;
            data = aData;
        }
    }
}
