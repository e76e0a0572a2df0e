// The NGUI stand-in's own entry points, not NGUI's: what the host (the example, the tests) calls for a
// player's tap and typing, which NGUI gets from the touch screen through its UICamera.
// Click: a tap on the object sends OnClick to its components, as NGUI does: UIEventListener's onClick,
// an enabled UIButton's onClick delegates and any OnClick method of its scripts. Nothing happens for an
// object that is not active in the hierarchy or one whose UIButton is disabled.
// Type: the text typed into the object's UIInput (or the first active one below it), then submitted:
// onChange runs if the value changed, then onSubmit.
// Both return whether the tap or the typing reached the object.
using System;
using UnityEngine;

public static class NGUITap
{
    public static bool Click(GameObject go)
    {
        if (go == null || !go.activeInHierarchy)
        {
            return false;
        }
        foreach (UIButton button in go.GetComponents<UIButton>())
        {
            if (!button.enabled)
            {
                return false;
            }
        }
        go.SendMessage("OnClick");
        return true;
    }

    public static bool Type(GameObject go, string text)
    {
        if (go == null || !go.activeInHierarchy)
        {
            return false;
        }
        UIInput input = FindInput(go.transform);
        if (input == null)
        {
            return false;
        }
        Run(() => input.value = text);
        Run(() => input.Submit());
        return true;
    }

    private static UIInput FindInput(Transform t)
    {
        if (!t.gameObject.activeSelf)
        {
            return null;
        }
        foreach (UIInput input in t.GetComponents<UIInput>())
        {
            if (input.enabled) return input;
        }
        foreach (Transform child in t)
        {
            UIInput found = FindInput(child);
            if (found != null) return found;
        }
        return null;
    }

    // A script's error in a handler is reported as the engine reports errors in scripts, and the game goes on.
    private static void Run(Action action)
    {
        try
        {
            action();
        }
        catch (Exception e)
        {
            Engine.Errors.Add(e);
            Debug.LogException(e);
        }
    }
}
