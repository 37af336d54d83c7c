// Small working replacement for the NGUI 2.x widgets the scripts use (no drawing): each keeps its
// state, and the controls send their functionName to their eventReceiver when their value changes.
// Own code written from the scripts' calls; not NGUI's source.
using System.Collections.Generic;
using UnityEngine;

public class UIWidget : MonoBehaviour
{
    public Color color = Color.white;
    public int depth;
    public float alpha { get { return color.a; } set { color.a = value; } }
}

public class UILabel : UIWidget
{
    [SerializeField] string mText = "";
    /// <summary>The text as set, NGUI colour codes such as [FF0000] included.</summary>
    public string text { get { return mText; } set { mText = value ?? ""; } }
}

public class UISprite : UIWidget
{
    public string spriteName = "";
}

public class UISlicedSprite : UISprite { }

public class UIFilledSprite : UISprite
{
    public float fillAmount = 1f;
}

public class UIPanel : MonoBehaviour
{
    public Transform cachedTransform { get { return transform; } }
}

/// <summary>A button whose isEnabled turns its collider, and so its clicks, on and off.</summary>
public class UIButton : MonoBehaviour
{
    public bool isEnabled
    {
        get { Collider c = collider; return c == null || c.enabled; }
        set { Collider c = collider; if (c != null) c.enabled = value; }
    }
}

public class UIImageButton : MonoBehaviour { }

/// <summary>Sends functionName to target (itself when unset) when its trigger happens.</summary>
public class UIButtonMessage : MonoBehaviour
{
    public enum Trigger { OnClick }

    public GameObject target;
    public string functionName;
    public Trigger trigger = Trigger.OnClick;

    void OnClick() { if (trigger == Trigger.OnClick) Send(); }

    void Send()
    {
        if (!enabled || string.IsNullOrEmpty(functionName)) return;
        (target != null ? target : gameObject).SendMessage(functionName, gameObject, SendMessageOptions.DontRequireReceiver);
    }
}

/// <summary>A 0..1 value; a change is sent as functionName(value) to eventReceiver.</summary>
public class UISlider : MonoBehaviour
{
    public GameObject eventReceiver;
    public string functionName = "OnSliderChange";
    [SerializeField] float rawValue = 1f;

    public float sliderValue
    {
        get { return rawValue; }
        set
        {
            float v = Mathf.Clamp01(value);
            if (v == rawValue) return;
            rawValue = v;
            if (eventReceiver != null && !string.IsNullOrEmpty(functionName))
                eventReceiver.SendMessage(functionName, v, SendMessageOptions.DontRequireReceiver);
        }
    }
}

/// <summary>Before it starts, setting isChecked only sets the starting state; after, a change is
/// sent as functionName(state) to eventReceiver.</summary>
public class UICheckbox : MonoBehaviour
{
    public bool startsChecked = true;
    public GameObject eventReceiver;
    public string functionName = "OnActivate";
    [SerializeField] bool mChecked = true;
    bool started;

    void Start()
    {
        started = true;
        mChecked = startsChecked;
    }

    public bool isChecked
    {
        get { return started ? mChecked : startsChecked; }
        set
        {
            if (!started) { startsChecked = value; return; }
            if (mChecked == value) return;
            mChecked = value;
            if (eventReceiver != null && !string.IsNullOrEmpty(functionName))
                eventReceiver.SendMessage(functionName, value, SendMessageOptions.DontRequireReceiver);
        }
    }
}

/// <summary>A list of items; setting a new selection sends functionName(selection) to eventReceiver.</summary>
public class UIPopupList : MonoBehaviour
{
    public List<string> items = new List<string>();
    public GameObject eventReceiver;
    public string functionName = "OnSelectionChange";
    [SerializeField] string mSelectedItem;

    public string selection
    {
        get { return mSelectedItem; }
        set
        {
            if (mSelectedItem == value) return;
            mSelectedItem = value;
            if (eventReceiver != null && !string.IsNullOrEmpty(functionName))
                eventReceiver.SendMessage(functionName, value, SendMessageOptions.DontRequireReceiver);
        }
    }
}

/// <summary>A text field; Submit sends functionName(text) to eventReceiver.</summary>
public class UIInput : MonoBehaviour
{
    public GameObject eventReceiver;
    public string functionName = "OnSubmit";
    [SerializeField] string mText = "";

    public string text { get { return mText; } set { mText = value ?? ""; } }

    /// <summary>The player pressed Enter in the field.</summary>
    public void Submit()
    {
        if (eventReceiver != null && !string.IsNullOrEmpty(functionName))
            eventReceiver.SendMessage(functionName, mText, SendMessageOptions.DontRequireReceiver);
    }
}

/// <summary>Keeps the tooltip text shown; ShowText(null) hides it.</summary>
public class UITooltip : MonoBehaviour
{
    public static string text { get; private set; }
    public static void ShowText(string tooltipText) { text = string.IsNullOrEmpty(tooltipText) ? null : tooltipText; }
}

public static class NGUITools
{
    public static bool GetActive(GameObject go) { return go && go.active; }
}

/// <summary>Scales its object to the target over the duration.</summary>
public class TweenScale : MonoBehaviour
{
    public Vector3 from, to;
    public float duration = 1f;
    float startTime;

    public static TweenScale Begin(GameObject go, float duration, Vector3 scale)
    {
        TweenScale tween = go.GetComponent<TweenScale>() ?? go.AddComponent<TweenScale>();
        tween.from = go.transform.localScale;
        tween.to = scale;
        tween.duration = duration;
        tween.startTime = Time.time;
        tween.enabled = true;
        if (duration <= 0f) { go.transform.localScale = scale; tween.enabled = false; }
        return tween;
    }

    void Update()
    {
        float t = duration <= 0f ? 1f : Mathf.Clamp01((Time.time - startTime) / duration);
        transform.localScale = Vector3.Lerp(from, to, t);
        if (t >= 1f) enabled = false;
    }
}
