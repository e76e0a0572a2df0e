// Stand-in for NGUI's UIInput: a text field whose value shows in its label. Changing the value runs
// onChange; submitting runs onSubmit. The host types with NGUITap.Type, which sets the value and submits.
using System.Collections.Generic;
using UnityEngine;

public class UIInput : MonoBehaviour
{
    // The label that shows what was typed (a prefab points it at the field's label).
    public UILabel label;

    public List<EventDelegate> onSubmit = new List<EventDelegate>();
    public List<EventDelegate> onChange = new List<EventDelegate>();

    [SerializeField]
    private string mValue = "";

    public string value
    {
        get { return mValue; }
        set
        {
            value = value ?? "";
            if (mValue == value)
            {
                return;
            }
            mValue = value;
            if (label != null)
            {
                label.text = value;
            }
            EventDelegate.Execute(onChange);
        }
    }

    internal void Submit()
    {
        EventDelegate.Execute(onSubmit);
    }
}
