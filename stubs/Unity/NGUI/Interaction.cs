// Stand-in for NGUI 2.x (Tasharen): the controls that react to NGUI's touch messages (OnClick,
// OnPress(bool)), which the host delivers with GameObject.SendMessage as NGUI's UICamera does, and
// that keep their values (checkbox, slider, scroll bar, input, popup list) and notify as NGUI does.
using System.Collections.Generic;
using UnityEngine;

/// <summary>NGUI's camera: here it only holds the touch state the game reads; the host delivers the touches.</summary>
[RequireComponent(typeof(Camera))]
public class UICamera : MonoBehaviour
{
    /// <summary>A touch (or the mouse): the stand-in has one, the host's.</summary>
    public class MouseOrTouch
    {
        public delegate void PressChangeObjectDelegate(GameObject go);

        /// <summary>This game's NGUI addition: called with the newly pressed object when a press moves to another object.</summary>
        public PressChangeObjectDelegate PressChangeObjectEvent;
    }

    static readonly List<UICamera> cameras = new List<UICamera>();
    static readonly MouseOrTouch touch = new MouseOrTouch();

    /// <summary>Whether a press stays with the object it started on while the touch moves.</summary>
    public bool stickyPress = true;

    /// <summary>The UI camera that handles the events: the first enabled one in the scene.</summary>
    public static UICamera current
    {
        get
        {
            cameras.RemoveAll(c => c == null);
            return cameras.Count > 0 ? cameras[0] : null;
        }
    }

    public static Camera currentCamera
    {
        get
        {
            UICamera c = current;
            return c != null ? c.camera : null;
        }
    }

    public static MouseOrTouch currentTouch
    {
        get { return touch; }
    }

    void OnEnable()
    {
        if (!cameras.Contains(this))
        {
            cameras.Add(this);
        }
    }

    void OnDisable()
    {
        cameras.Remove(this);
    }
}

/// <summary>Forwards the touch messages that reach its object to delegates.</summary>
public class UIEventListener : MonoBehaviour
{
    public delegate void VoidDelegate(GameObject go);
    public delegate void BoolDelegate(GameObject go, bool state);
    public delegate void VectorDelegate(GameObject go, Vector2 delta);

    public VoidDelegate onClick;
    public BoolDelegate onPress;
    public VectorDelegate onDrag;

    void OnClick()
    {
        if (onClick != null)
        {
            onClick(gameObject);
        }
    }

    void OnPress(bool isPressed)
    {
        if (onPress != null)
        {
            onPress(gameObject, isPressed);
        }
    }

    void OnDrag(Vector2 delta)
    {
        if (onDrag != null)
        {
            onDrag(gameObject, delta);
        }
    }

    public static UIEventListener Get(GameObject go)
    {
        UIEventListener listener = go.GetComponent<UIEventListener>();
        if (listener == null)
        {
            listener = go.AddComponent<UIEventListener>();
        }
        return listener;
    }
}

/// <summary>NGUI's button colours: the tween target turns to the pressed colour while pressed, back after.</summary>
public class UIButton : MonoBehaviour
{
    static readonly Color hoverColor = new Color(225f / 255f, 200f / 255f, 150f / 255f, 1f);
    static readonly Color pressedColor = new Color(183f / 255f, 163f / 255f, 123f / 255f, 1f);
    const float Duration = 0.2f;

    public GameObject tweenTarget;

    Color mColor = Color.white;
    bool mStarted;

    /// <summary>The colour of the target when the button is neither pressed nor hovered.</summary>
    public Color defaultColor
    {
        get
        {
            if (!mStarted)
            {
                Init();
            }
            return mColor;
        }
        set
        {
            mColor = value;
        }
    }

    void Start()
    {
        if (!mStarted)
        {
            Init();
        }
    }

    void Init()
    {
        mStarted = true;
        if (tweenTarget == null)
        {
            tweenTarget = gameObject;
        }
        UIWidget widget = tweenTarget.GetComponent<UIWidget>();
        if (widget != null)
        {
            mColor = widget.color;
        }
    }

    void OnDisable()
    {
        if (mStarted && tweenTarget != null)
        {
            TweenColor tc = tweenTarget.GetComponent<TweenColor>();
            if (tc != null)
            {
                tc.color = mColor;
                tc.enabled = false;
            }
        }
    }

    public virtual void OnPress(bool isPressed)
    {
        if (enabled)
        {
            if (!mStarted)
            {
                Init();
            }
            TweenColor.Begin(tweenTarget, Duration, isPressed ? pressedColor : mColor);
        }
    }

    public virtual void OnHover(bool isOver)
    {
        if (enabled)
        {
            if (!mStarted)
            {
                Init();
            }
            TweenColor.Begin(tweenTarget, Duration, isOver ? hoverColor : mColor);
        }
    }
}

/// <summary>A checkbox: a click toggles it (within a radio group, a click only checks it); a change notifies.</summary>
public class UICheckbox : MonoBehaviour
{
    public delegate void OnStateChange(bool state);

    public bool startsChecked = true;
    public Transform radioButtonRoot;
    public GameObject eventReceiver;
    public string functionName = "OnActivate";
    public OnStateChange onStateChange;

    bool mChecked = true;
    bool mStarted;

    public bool isChecked
    {
        get { return mChecked; }
        set
        {
            if (radioButtonRoot == null || value || !mStarted)
            {
                Set(value);
            }
        }
    }

    void Awake()
    {
        // NGUI leaves this true until Start; here the state reads as the serialized one from the start.
        mChecked = startsChecked;
    }

    void Start()
    {
        if (eventReceiver == null)
        {
            eventReceiver = gameObject;
        }
        mChecked = !startsChecked;
        mStarted = true;
        Set(startsChecked);
    }

    void OnClick()
    {
        if (enabled)
        {
            isChecked = !isChecked;
        }
    }

    void Set(bool state)
    {
        if (!mStarted)
        {
            mChecked = state;
            startsChecked = state;
            return;
        }
        if (mChecked == state)
        {
            return;
        }
        if (radioButtonRoot != null && state)
        {
            foreach (UICheckbox cb in radioButtonRoot.GetComponentsInChildren<UICheckbox>(true))
            {
                if (cb != this && cb.radioButtonRoot == radioButtonRoot)
                {
                    cb.Set(false);
                }
            }
        }
        mChecked = state;
        if (onStateChange != null)
        {
            onStateChange(mChecked);
        }
        if (eventReceiver != null && !string.IsNullOrEmpty(functionName))
        {
            eventReceiver.SendMessage(functionName, mChecked, SendMessageOptions.DontRequireReceiver);
        }
    }
}

/// <summary>A slider: a value from 0 to 1; a change notifies the delegate and the event receiver.</summary>
public class UISlider : MonoBehaviour
{
    public delegate void OnValueChange(float val);

    public Transform thumb;
    public GameObject eventReceiver;
    public string functionName = "OnSliderChange";
    public OnValueChange onValueChange;

    [SerializeField] float rawValue = 1f;

    public float sliderValue
    {
        get { return rawValue; }
        set { Set(value, false); }
    }

    void Start()
    {
        Set(rawValue, true);
    }

    void Set(float input, bool force)
    {
        float val = Mathf.Clamp01(input);
        if (val < 0.001f)
        {
            val = 0f;
        }
        float previous = rawValue;
        rawValue = val;
        if (force || previous != val)
        {
            if (eventReceiver != null && !string.IsNullOrEmpty(functionName))
            {
                eventReceiver.SendMessage(functionName, val, SendMessageOptions.DontRequireReceiver);
            }
            if (onValueChange != null)
            {
                onValueChange(val);
            }
        }
    }
}

/// <summary>A scroll bar: a value from 0 to 1 that notifies on change; letting go of it ends a drag.</summary>
public class UIScrollBar : MonoBehaviour
{
    public delegate void OnScrollBarChange(UIScrollBar sb);
    public delegate void OnDragFinished();

    [SerializeField] float mScroll = 0f;

    public OnScrollBarChange onChange;
    public OnDragFinished onDragFinished;

    public float scrollValue
    {
        get { return mScroll; }
        set
        {
            float val = Mathf.Clamp01(value);
            if (mScroll != val)
            {
                mScroll = val;
                if (onChange != null)
                {
                    onChange(this);
                }
            }
        }
    }

    void OnPress(bool isPressed)
    {
        if (enabled && !isPressed && onDragFinished != null)
        {
            onDragFinished();
        }
    }
}

/// <summary>A text input: holds the typed text and shows it on its label (or the label's own text while empty).</summary>
public class UIInput : MonoBehaviour
{
    public UILabel label;
    public Color activeColor = Color.white;

    [SerializeField] string mText = string.Empty;
    string mDefaultText = string.Empty;
    Color mDefaultColor = Color.white;
    bool mDoInit = true;

    public string text
    {
        get
        {
            if (mDoInit)
            {
                Init();
            }
            return mText;
        }
        set
        {
            if (mDoInit)
            {
                Init();
            }
            mText = value ?? string.Empty;
            if (label != null)
            {
                string shown = string.IsNullOrEmpty(mText) ? mDefaultText : mText;
                label.text = shown;
                label.color = shown != mDefaultText ? activeColor : mDefaultColor;
            }
        }
    }

    void Init()
    {
        mDoInit = false;
        if (label == null)
        {
            label = GetComponentInChildren<UILabel>();
        }
        if (label != null)
        {
            mDefaultText = label.text;
            mDefaultColor = label.color;
        }
    }

    void Start()
    {
        if (mDoInit)
        {
            Init();
        }
    }
}

/// <summary>A popup list: setting the selection notifies the delegate and the event receiver, as choosing an item does.</summary>
public class UIPopupList : MonoBehaviour
{
    public delegate void OnSelectionChange(string item);

    public GameObject eventReceiver;
    public string functionName = "OnSelectionChange";
    public OnSelectionChange onSelectionChange;

    [SerializeField] string mSelectedItem;

    public string selection
    {
        get { return mSelectedItem; }
        set
        {
            if (mSelectedItem != value)
            {
                mSelectedItem = value;
                if (mSelectedItem != null)
                {
                    if (onSelectionChange != null)
                    {
                        onSelectionChange(mSelectedItem);
                    }
                    if (eventReceiver != null && !string.IsNullOrEmpty(functionName))
                    {
                        eventReceiver.SendMessage(functionName, mSelectedItem, SendMessageOptions.DontRequireReceiver);
                    }
                }
            }
        }
    }

    void Start()
    {
        // As NGUI: the selection that the list starts with is announced once.
        if (!string.IsNullOrEmpty(mSelectedItem))
        {
            string s = mSelectedItem;
            mSelectedItem = null;
            selection = s;
        }
    }
}

/// <summary>A panel whose contents are dragged; letting go keeps the contents inside the clipped area and ends the drag.</summary>
[RequireComponent(typeof(UIPanel))]
public class UIDraggablePanel : MonoBehaviour
{
    public delegate void OnDragFinished();

    /// <summary>How a drag moves the contents along each axis (0 locks an axis).</summary>
    public Vector3 scale = Vector3.one;
    public OnDragFinished onDragFinished;

    /// <summary>Whether the contents are taller than the clipped area.</summary>
    public bool shouldMoveVertically
    {
        get
        {
            UIPanel panel = GetComponent<UIPanel>();
            Vector2 min;
            Vector2 max;
            if (panel == null || !NGUIMath.CalculateRelativeWidgetBounds(transform, transform, out min, out max))
            {
                return false;
            }
            return max.y - min.y > panel.clipRange.w;
        }
    }

    /// <summary>NGUI updates the linked scroll bars here; this game links none to its panels, so there is nothing to update.</summary>
    public void UpdateScrollbars(bool recalculateBounds)
    {
    }

    /// <summary>Moves the contents back inside the clipped area (at once: there is no spring). True if it moved.</summary>
    public bool RestrictWithinBounds(bool instant)
    {
        UIPanel panel = GetComponent<UIPanel>();
        Vector2 min;
        Vector2 max;
        if (panel == null || !panel.IsClipping || !NGUIMath.CalculateRelativeWidgetBounds(transform, transform, out min, out max))
        {
            return false;
        }
        Vector4 cr = panel.clipRange;
        Vector2 minArea = new Vector2(cr.x - cr.z * 0.5f, cr.y - cr.w * 0.5f);
        Vector2 maxArea = new Vector2(cr.x + cr.z * 0.5f, cr.y + cr.w * 0.5f);
        Vector2 offset = ConstrainRect(min, max, minArea, maxArea);
        if (Mathf.Abs(offset.x) + Mathf.Abs(offset.y) <= 0.001f)
        {
            return false;
        }
        transform.localPosition = transform.localPosition + new Vector3(offset.x, offset.y, 0f);
        cr.x -= offset.x;
        cr.y -= offset.y;
        panel.clipRange = cr;
        return true;
    }

    /// <summary>NGUIMath.ConstrainRect: the offset that brings the content rectangle inside the area.</summary>
    static Vector2 ConstrainRect(Vector2 minRect, Vector2 maxRect, Vector2 minArea, Vector2 maxArea)
    {
        Vector2 offset = Vector2.zero;
        float contentX = maxRect.x - minRect.x;
        float contentY = maxRect.y - minRect.y;
        float areaX = maxArea.x - minArea.x;
        float areaY = maxArea.y - minArea.y;
        if (contentX > areaX)
        {
            float diff = contentX - areaX;
            minArea.x -= diff;
            maxArea.x += diff;
        }
        if (contentY > areaY)
        {
            float diff = contentY - areaY;
            minArea.y -= diff;
            maxArea.y += diff;
        }
        if (minRect.x < minArea.x)
        {
            offset.x += minArea.x - minRect.x;
        }
        if (maxRect.x > maxArea.x)
        {
            offset.x -= maxRect.x - maxArea.x;
        }
        if (minRect.y < minArea.y)
        {
            offset.y += minArea.y - minRect.y;
        }
        if (maxRect.y > maxArea.y)
        {
            offset.y -= maxRect.y - maxArea.y;
        }
        return offset;
    }

    /// <summary>A press on the contents (through UIDragPanelContents); letting go ends the drag.</summary>
    internal void Press(bool pressed)
    {
        if (!enabled || !gameObject.activeInHierarchy || pressed)
        {
            return;
        }
        RestrictWithinBounds(false);
        if (onDragFinished != null)
        {
            onDragFinished();
        }
    }
}

/// <summary>Passes the presses on an item of a draggable panel's contents to the panel.</summary>
public class UIDragPanelContents : MonoBehaviour
{
    public UIDraggablePanel draggablePanel;

    void Start()
    {
        if (draggablePanel == null)
        {
            draggablePanel = NGUITools.FindInParents<UIDraggablePanel>(gameObject);
        }
    }

    void OnPress(bool pressed)
    {
        if (enabled && gameObject.activeInHierarchy && draggablePanel != null)
        {
            draggablePanel.Press(pressed);
        }
    }
}
