// Stands in for NGUI's controls and layout components (UIWidgetContainer, UIGrid, UITable,
// UIToggle, UIProgressBar, UISlider, UIButtonColor, UIButton, UIButtonMessage, UIInput,
// UIScrollView, UIDragScrollView, UICenterOnChild, UIDragObject, UISpriteAnimation).
// They keep their state; layout and scrolling are not computed, as nothing is drawn.
using System;
using System.Collections.Generic;
using UnityEngine;

public abstract class UIWidgetContainer : MonoBehaviour
{
}

public class UIGrid : UIWidgetContainer
{
    public float cellWidth = 200f;
    public bool repositionNow;

    // The children of this transform, in order.
    public List<Transform> GetChildList()
    {
        List<Transform> list = new List<Transform>();
        for (int i = 0; i < transform.childCount; i++)
        {
            list.Add(transform.GetChild(i));
        }
        return list;
    }

    public void AddChild(Transform trans)
    {
        trans.parent = transform;
        Reposition();
    }

    public void Reposition()
    {
        repositionNow = false;
    }
}

public class UITable : UIWidgetContainer
{
    public int columns;
    public bool repositionNow;

    public List<Transform> GetChildList()
    {
        List<Transform> list = new List<Transform>();
        for (int i = 0; i < transform.childCount; i++)
        {
            list.Add(transform.GetChild(i));
        }
        return list;
    }

    public void Reposition()
    {
        repositionNow = false;
    }
}

public class UIToggle : UIWidgetContainer
{
    bool mValue;

    public bool value
    {
        get { return mValue; }
        set { Set(value); }
    }

    public void Set(bool state)
    {
        Set(state, true);
    }

    // No change listeners are wired in the stand-in, so notify changes nothing.
    public void Set(bool state, bool notify)
    {
        mValue = state;
    }
}

public class UIProgressBar : UIWidgetContainer
{
    float mValue = 1f;

    public float value
    {
        get { return mValue; }
        set { mValue = Mathf.Clamp01(value); }
    }
}

public class UISlider : UIProgressBar
{
}

public class UIButtonColor : UIWidgetContainer
{
}

public class UIButton : UIButtonColor
{
    string mNormalSprite;

    public bool isEnabled = true;

    // The sprite shown in the normal state; the button's own sprite shows it at once.
    public string normalSprite
    {
        get { return mNormalSprite; }
        set
        {
            mNormalSprite = value;
            GetComponent<UISprite>().spriteName = value;
        }
    }
}

// Sends functionName to target when the button is clicked.
public class UIButtonMessage : MonoBehaviour
{
    public GameObject target;
    public string functionName;
}

public class UIInput : MonoBehaviour
{
    string mValue = "";

    public string value
    {
        get { return mValue; }
        set { mValue = value ?? ""; }
    }
}

public class UIScrollView : MonoBehaviour
{
    // Nothing scrolls here, so it is never being dragged.
    public bool isDragging
    {
        get { return false; }
    }

    public void ResetPosition()
    {
    }
}

public class UIDragScrollView : MonoBehaviour
{
    public UIScrollView scrollView;
}

public class UICenterOnChild : MonoBehaviour
{
    public delegate void OnCenterCallback(GameObject centeredObject);

    public OnCenterCallback onCenter;
}

// The project's NGUI raises onDragEvent while the object is dragged.
public class UIDragObject : MonoBehaviour
{
    public event Action<Vector3> onDragEvent;

    void OnDrag(Vector2 delta)
    {
        if (onDragEvent != null)
        {
            onDragEvent(transform.position);
        }
    }
}

public class UISpriteAnimation : MonoBehaviour
{
    public List<string> mSpriteNames = new List<string>();

    // Jumps to the end: the sprite shows the last frame.
    public void Play()
    {
        if (mSpriteNames.Count > 0)
        {
            GetComponent<UISprite>().spriteName = mSpriteNames[mSpriteNames.Count - 1];
        }
    }
}
