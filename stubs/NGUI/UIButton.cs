// Stand-in for NGUI's UIButton and EventDelegate: a button runs its onClick delegates on OnClick while enabled.
using System.Collections.Generic;
using UnityEngine;

public class UIButton : MonoBehaviour
{
    public List<EventDelegate> onClick = new List<EventDelegate>();

    void OnClick()
    {
        if (enabled) EventDelegate.Execute(onClick);
    }
}

public class EventDelegate
{
    public delegate void Callback();
    readonly Callback mCallback;

    EventDelegate(Callback callback) { mCallback = callback; }

    public static EventDelegate Add(List<EventDelegate> list, Callback callback)
    {
        foreach (EventDelegate d in list) if (d.mCallback == callback) return d;
        EventDelegate ed = new EventDelegate(callback);
        list.Add(ed);
        return ed;
    }

    public static void Execute(List<EventDelegate> list)
    {
        foreach (EventDelegate d in list.ToArray()) d.mCallback();
    }
}
