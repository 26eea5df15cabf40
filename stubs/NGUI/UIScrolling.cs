// Replacement for NGUI (Tasharen Entertainment): UIScrollView, SpringPanel, UICenterOnChild, UIGrid, UIWrapContent. A scroll view scrolls by moving its own transform and holds a SpringPanel, still until its target is set.
using UnityEngine;

public class UIScrollView : MonoBehaviour
{
    Vector3 mStartPosition;

    void Awake()
    {
        mStartPosition = transform.localPosition;
        gameObject.AddComponent<SpringPanel>().enabled = false;
    }

    // Where the view sits when scrolled to its start.
    internal Vector3 startPosition
    {
        get { return mStartPosition; }
    }

    // Stops any spring and scrolls back to the start.
    public void ResetPosition()
    {
        Press(true);
        transform.localPosition = mStartPosition;
    }

    // A press stops the spring that is moving the view.
    public void Press(bool pressed)
    {
        SpringPanel sp = GetComponent<SpringPanel>();
        if (pressed && sp != null)
        {
            sp.enabled = false;
        }
    }
}

public class SpringPanel : MonoBehaviour
{
    public Vector3 target;
    public float strength = 10f;

    // Each frame closes part of the gap to target (more with a higher strength) and stops there.
    void Update()
    {
        Vector3 pos = transform.localPosition;
        float step = 1f - Mathf.Exp(-strength * Mathf.Min(Time.deltaTime, 1f));
        pos = Vector3.Lerp(pos, target, step);
        if ((target - pos).sqrMagnitude < 0.01f)
        {
            pos = target;
            enabled = false;
        }
        transform.localPosition = pos;
    }

    // Springs the object's local position to pos.
    public static SpringPanel Begin(GameObject go, Vector3 pos, float strength)
    {
        SpringPanel sp = go.GetComponent<SpringPanel>();
        if (sp == null)
        {
            sp = go.AddComponent<SpringPanel>();
        }
        sp.target = pos;
        sp.strength = strength;
        sp.enabled = true;
        return sp;
    }
}

public class UICenterOnChild : MonoBehaviour
{
    const float SpringStrength = 8f;

    // Springs the scroll view above this object so that target comes to where the view's origin
    // was at its start.
    public void CenterOn(Transform target)
    {
        UIScrollView sv = GetComponentInParent<UIScrollView>();
        Vector3 offset = Vector3.Scale(sv.transform.InverseTransformPoint(target.position), sv.transform.localScale);
        SpringPanel.Begin(sv.gameObject, sv.startPosition - offset, SpringStrength);
    }
}

public class UIGrid : MonoBehaviour
{
    public enum Arrangement
    {
        Horizontal,
        Vertical,
    }

    public Arrangement arrangement = Arrangement.Horizontal;
    public int maxPerLine;
    public float cellWidth = 200f;
    public float cellHeight = 200f;
    // Set to lay the children out again on the next frame.
    public bool repositionNow;

    void Start()
    {
        Reposition();
    }

    void Update()
    {
        if (repositionNow)
        {
            repositionNow = false;
            Reposition();
        }
    }

    // Places the active children in order, cellWidth apart to the right and cellHeight apart
    // downward, starting a new line after maxPerLine (0 = one line).
    public void Reposition()
    {
        int x = 0;
        int y = 0;
        for (int i = 0; i < transform.childCount; i++)
        {
            Transform t = transform.GetChild(i);
            if (!t.gameObject.activeSelf)
            {
                continue;
            }
            float z = t.localPosition.z;
            t.localPosition = arrangement == Arrangement.Horizontal
                ? new Vector3(cellWidth * x, -cellHeight * y, z)
                : new Vector3(cellWidth * y, -cellHeight * x, z);
            if (++x >= maxPerLine && maxPerLine > 0)
            {
                x = 0;
                ++y;
            }
        }
    }
}

// Base for lists that reuse their rows while scrolling.
public class UIWrapContent : MonoBehaviour
{
}
