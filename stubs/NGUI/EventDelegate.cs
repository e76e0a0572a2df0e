// Stand-in for NGUI's EventDelegate: a callback kept in a list (UIButton.onClick, UIInput.onSubmit and
// onChange, a tween's onFinished). The scripts make one from a method with new EventDelegate(callback)
// and add it to a list with list.Add or EventDelegate.Add (once per callback; one-shot ones are
// dropped after they run); the stand-in runs a list with Execute.
using System.Collections.Generic;

public class EventDelegate
{
    public delegate void Callback();

    private readonly Callback mCallback;

    // Run once, then taken out of the list it was in.
    public bool oneShot;

    public EventDelegate(Callback call)
    {
        mCallback = call;
    }

    // Adds the callback unless the list already holds it; returns the list's delegate for it.
    public static EventDelegate Add(List<EventDelegate> list, Callback callback)
    {
        return Add(list, callback, false);
    }

    public static EventDelegate Add(List<EventDelegate> list, Callback callback, bool oneShot)
    {
        if (list == null || callback == null)
        {
            return null;
        }
        foreach (EventDelegate existing in list)
        {
            if (existing != null && Equals(existing.mCallback, callback))
            {
                return existing;
            }
        }
        var del = new EventDelegate(callback);
        del.oneShot = oneShot;
        list.Add(del);
        return del;
    }

    public bool Execute()
    {
        if (mCallback == null)
        {
            return false;
        }
        mCallback();
        return true;
    }

    // Runs what the list holds when called: a callback may clear or refill the list (a tween's
    // onFinished restarting the tween) without the new ones running now. One-shot delegates leave the
    // list before they run.
    public static void Execute(List<EventDelegate> list)
    {
        if (list == null)
        {
            return;
        }
        foreach (EventDelegate del in list.ToArray())
        {
            if (del == null)
            {
                continue;
            }
            if (del.oneShot)
            {
                list.Remove(del);
            }
            del.Execute();
        }
    }
}
