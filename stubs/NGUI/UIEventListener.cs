// Stand-in for NGUI's UIEventListener: the component that UIEventListener.Get(go) finds or adds on an
// object, whose onClick the scripts set (=, += and -=). A tap (NGUITap.Click) sends OnClick to the
// object's components, and this one passes it on to onClick with the object tapped.
using UnityEngine;

public class UIEventListener : MonoBehaviour
{
    public delegate void VoidDelegate(GameObject go);

    public VoidDelegate onClick;

    public static UIEventListener Get(GameObject go)
    {
        UIEventListener listener = go.GetComponent<UIEventListener>();
        if (listener == null)
        {
            listener = go.AddComponent<UIEventListener>();
        }
        return listener;
    }

    private void OnClick()
    {
        if (onClick != null)
        {
            onClick(gameObject);
        }
    }
}
