// Stand-in for NGUI's EventDelegate: a callback kept in a widget's event list (onClick, onChange, onSubmit, onFinished ...).
using System.Collections.Generic;

public class EventDelegate
{
    public delegate void Callback();

    // Removed from its list after it has run once.
    public bool oneShot;
    Callback mCallback;

    public EventDelegate() { }
    public EventDelegate(Callback call) { mCallback = call; }

    public bool Execute()
    {
        if (mCallback == null) return false;
        mCallback();
        return true;
    }

    // Two entries are equal when they call the same method on the same object.
    public override bool Equals(object obj)
    {
        if (obj is Callback call) return mCallback != null && mCallback.Equals(call);
        if (obj is EventDelegate del) return ReferenceEquals(this, del) || (mCallback != null && mCallback.Equals(del.mCallback));
        return false;
    }

    public override int GetHashCode() { return mCallback != null ? mCallback.GetHashCode() : 0; }

    // Runs every entry in order; an entry that a callback removes or adds is taken into account, one-shot entries leave the list.
    public static void Execute(List<EventDelegate> list)
    {
        if (list == null) return;
        for (int i = 0; i < list.Count; )
        {
            EventDelegate del = list[i];
            if (del != null)
            {
                del.Execute();
                if (i >= list.Count) break;
                if (list[i] != del) continue;
                if (del.oneShot)
                {
                    list.RemoveAt(i);
                    continue;
                }
            }
            ++i;
        }
    }

    // Set: the list holds this callback alone.
    public static EventDelegate Set(List<EventDelegate> list, Callback callback)
    {
        if (list == null) return null;
        var del = new EventDelegate(callback);
        list.Clear();
        list.Add(del);
        return del;
    }

    public static void Set(List<EventDelegate> list, EventDelegate del)
    {
        if (list == null) return;
        list.Clear();
        list.Add(del);
    }

    // Add: appended unless the list already calls it.
    public static EventDelegate Add(List<EventDelegate> list, Callback callback) { return Add(list, callback, false); }

    public static EventDelegate Add(List<EventDelegate> list, Callback callback, bool oneShot)
    {
        if (list == null) return null;
        foreach (EventDelegate d in list)
            if (d != null && d.Equals(callback)) return d;
        var del = new EventDelegate(callback) { oneShot = oneShot };
        list.Add(del);
        return del;
    }

    public static void Add(List<EventDelegate> list, EventDelegate ev) { if (ev != null) Add(list, ev, ev.oneShot); }

    public static void Add(List<EventDelegate> list, EventDelegate ev, bool oneShot)
    {
        if (list == null || ev == null) return;
        foreach (EventDelegate d in list)
            if (d != null && d.Equals(ev)) return;
        list.Add(new EventDelegate(ev.mCallback) { oneShot = oneShot });
    }

    public static bool Remove(List<EventDelegate> list, Callback callback) { return RemoveWhere(list, callback); }
    public static bool Remove(List<EventDelegate> list, EventDelegate ev) { return RemoveWhere(list, ev); }

    static bool RemoveWhere(List<EventDelegate> list, object match)
    {
        if (list == null || match == null) return false;
        for (int i = 0; i < list.Count; ++i)
            if (list[i] != null && list[i].Equals(match))
            {
                list.RemoveAt(i);
                return true;
            }
        return false;
    }
}
