// Stand-in for NGUI's UIButtonColor (a button's state and its colors) and UIButton (its onClick
// delegates and the sprite it shows in each state). A tap (NGUITap.Click) runs onClick while the
// button component is enabled; a disabled one blocks the tap.
using System.Collections.Generic;
using UnityEngine;

public class UIButtonColor : MonoBehaviour
{
    public enum State
    {
        Normal,
        Hover,
        Pressed,
        Disabled,
    }

    public Color pressed = Color.gray;

    [SerializeField]
    private Color mDefaultColor = Color.white;

    protected State mState = State.Normal;

    public Color defaultColor
    {
        get { return mDefaultColor; }
        set { mDefaultColor = value; }
    }

    public virtual void SetState(State state, bool immediate)
    {
        mState = state;
    }
}

public class UIButton : UIButtonColor
{
    public List<EventDelegate> onClick = new List<EventDelegate>();

    public string pressedSprite;
    public string disabledSprite;

    [SerializeField]
    private string mNormalSprite;

    // The sprite shown in the normal state; set while normal, the object's sprite shows it now.
    public string normalSprite
    {
        get { return mNormalSprite; }
        set
        {
            mNormalSprite = value;
            if (mState == State.Normal)
            {
                ShowSprite(value);
            }
        }
    }

    public override void SetState(State state, bool immediate)
    {
        base.SetState(state, immediate);
        switch (state)
        {
            case State.Normal:
                ShowSprite(mNormalSprite);
                break;
            case State.Pressed:
                ShowSprite(pressedSprite);
                break;
            case State.Disabled:
                ShowSprite(disabledSprite);
                break;
        }
    }

    private void ShowSprite(string spriteName)
    {
        UISprite sprite = GetComponent<UISprite>();
        if (sprite != null && !string.IsNullOrEmpty(spriteName))
        {
            sprite.spriteName = spriteName;
        }
    }

    private void OnClick()
    {
        if (enabled)
        {
            EventDelegate.Execute(onClick);
        }
    }
}
