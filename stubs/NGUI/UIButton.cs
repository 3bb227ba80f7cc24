// Stand-in for NGUI's UIButtonColor, UIButton and EventDelegate: a button runs its onClick delegates on OnClick while enabled.
using System.Collections.Generic;
using UnityEngine;

public class UIButtonColor : MonoBehaviour
{
    public virtual bool isEnabled { get { return enabled; } set { enabled = value; } }
}

public class UIButton : UIButtonColor
{
    public List<EventDelegate> onClick = new List<EventDelegate>();

    protected virtual void OnClick()
    {
        if (isEnabled) EventDelegate.Execute(onClick);
    }
}

public class EventDelegate
{
    public delegate void Callback();
    readonly Callback mCallback;

    public EventDelegate(Callback callback) { mCallback = callback; }

    public void Execute() { if (mCallback != null) mCallback(); }

    public static EventDelegate Add(List<EventDelegate> list, Callback callback)
    {
        foreach (EventDelegate d in list) if (d.mCallback == callback) return d;
        EventDelegate ed = new EventDelegate(callback);
        list.Add(ed);
        return ed;
    }

    public static void Execute(List<EventDelegate> list)
    {
        if (list == null) return;
        foreach (EventDelegate d in list.ToArray()) if (d != null) d.Execute();
    }
}
