/*
 * Groups shared callback delegate types by their parameters: none, a Unity object, a GameObject, a
 * string, a bool, one or two generic values, or a params array.
 */
using UnityEngine;
using System;

public class VoidDelegate
{
    public delegate void WithVoid();
    public delegate void WithObj(UnityEngine.Object obj);
    public delegate void WithGo(GameObject go);
    public delegate void WithString(string str);
    public delegate void WithBool(bool value);
    public delegate void WithGeneric<T>(T value);
    public delegate void WithGeneric<T, K>(T t, K k);
    public delegate void WithParams(params object[] paramList);
}
