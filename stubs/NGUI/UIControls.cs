// Replacement for NGUI (Tasharen Entertainment): EventDelegate and the controls (UIProgressBar, UISlider, UIToggle, UIInput, UIButtonColor, UIButtonMessage, UIPlayTween).
using System.Collections.Generic;
using UnityEngine;

public class EventDelegate
{
    public delegate void Callback();

    Callback mCallback;

    public EventDelegate(Callback call)
    {
        mCallback = call;
    }

    public void Execute()
    {
        mCallback();
    }

    // Runs every delegate in the list; a callback may change the list while it runs.
    public static void Execute(List<EventDelegate> list)
    {
        foreach (EventDelegate del in list.ToArray())
        {
            del.Execute();
        }
    }
}

public class UIProgressBar : MonoBehaviour
{
    // The bar whose onChange is running.
    public static UIProgressBar current;

    public List<EventDelegate> onChange = new List<EventDelegate>();
    float mValue = 1f;

    public float value
    {
        get { return mValue; }
        set
        {
            float val = Mathf.Clamp01(value);
            if (mValue != val)
            {
                mValue = val;
                UIProgressBar before = current;
                current = this;
                EventDelegate.Execute(onChange);
                current = before;
            }
        }
    }
}

public class UISlider : UIProgressBar
{
}

public class UIToggle : MonoBehaviour
{
    // The toggle whose onChange is running.
    public static UIToggle current;

    public List<EventDelegate> onChange = new List<EventDelegate>();
    bool mValue;

    public bool value
    {
        get { return mValue; }
        set
        {
            if (mValue != value)
            {
                mValue = value;
                UIToggle before = current;
                current = this;
                EventDelegate.Execute(onChange);
                current = before;
            }
        }
    }
}

public class UIInput : MonoBehaviour
{
    public UILabel label;
    string mValue = "";

    // The typed text, shown on the label.
    public string value
    {
        get { return mValue; }
        set
        {
            mValue = value;
            if (label != null)
            {
                label.text = value;
            }
        }
    }
}

public class UIButtonColor : MonoBehaviour
{
    Color mDefaultColor = Color.white;

    // The colour of the button at rest; the widget on this object shows it at once.
    public Color defaultColor
    {
        get { return mDefaultColor; }
        set
        {
            mDefaultColor = value;
            UIWidget widget = GetComponent<UIWidget>();
            if (widget != null)
            {
                widget.color = value;
            }
        }
    }
}

public class UIButtonMessage : MonoBehaviour
{
    public GameObject target;
    public string functionName;

    // A click sends functionName, with this button's object, to the target (this object when none).
    void OnClick()
    {
        GameObject go = target != null ? target : gameObject;
        go.SendMessage(functionName, gameObject, SendMessageOptions.DontRequireReceiver);
    }
}

public class UIPlayTween : MonoBehaviour
{
    // Plays every tween on this object forward or in reverse.
    public void Play(bool forward)
    {
        foreach (UITweener tw in GetComponents<UITweener>())
        {
            tw.Play(forward);
        }
    }
}
