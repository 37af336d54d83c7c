// Small working replacement for NGUI 2.x's event system (UICamera): it delivers the events a player's
// mouse makes on an object (OnHover, OnPress, OnClick, OnDrag, OnDrop, OnTooltip) and keeps lastHit,
// currentCamera and currentTouch for the scripts. The host tells it what the mouse does, object by
// object. Own code written from the scripts' calls; not NGUI's source.
using UnityEngine;

public class UICamera : MonoBehaviour
{
    public enum ClickNotification { Always, BasedOnDelta }

    public class MouseOrTouch
    {
        public Vector2 pos, delta, totalDelta;
        public GameObject current, pressed;
        public ClickNotification clickNotification = ClickNotification.Always;
    }

    public static RaycastHit lastHit;
    public static MouseOrTouch currentTouch;
    public static GameObject hoveredObject;

    /// <summary>The camera that sees the UI: the one carrying a UICamera, else the main camera.</summary>
    public static Camera currentCamera
    {
        get
        {
            foreach (Camera c in Camera.allCameras) if (c.GetComponent<UICamera>() != null) return c;
            return Camera.main;
        }
    }

    public static void Notify(GameObject go, string funcName, object obj)
    {
        if (go) go.SendMessage(funcName, obj, SendMessageOptions.DontRequireReceiver);
    }

    static void Over(GameObject go)
    {
        Vector3 p = go ? (go.collider != null ? go.collider.bounds.center : go.transform.position) : Vector3.zero;
        lastHit = new RaycastHit { collider = go ? go.collider : null, point = p };
        if (currentTouch == null) currentTouch = new MouseOrTouch();
        Vector2 screen = new Vector2(p.x, p.y);
        currentTouch.delta = screen - currentTouch.pos;
        currentTouch.totalDelta += currentTouch.delta;
        currentTouch.pos = screen;
        currentTouch.current = go;
        Input.mousePosition = new Vector3(p.x, p.y, 0f);
    }

    /// <summary>The mouse moves onto the object: OnHover(false)/OnTooltip(false) to the one it left,
    /// OnHover(true) and OnTooltip(true) to this one.</summary>
    public static void Hover(GameObject go)
    {
        if (hoveredObject != go)
        {
            Notify(hoveredObject, "OnTooltip", false);
            Notify(hoveredObject, "OnHover", false);
        }
        Over(go);
        hoveredObject = go;
        Notify(go, "OnHover", true);
        Notify(go, "OnTooltip", true);
    }

    /// <summary>The button goes down over the object: OnPress(true).</summary>
    public static void Press(GameObject go)
    {
        currentTouch = new MouseOrTouch();
        Over(go);
        currentTouch.delta = currentTouch.totalDelta = Vector2.zero;
        currentTouch.pressed = go;
        Notify(go, "OnPress", true);
    }

    /// <summary>The pressed mouse moves over the target: OnDrag(delta) to the pressed object.</summary>
    public static void DragTo(GameObject target)
    {
        if (currentTouch == null || currentTouch.pressed == null) return;
        Over(target);
        Notify(currentTouch.pressed, "OnDrag", currentTouch.delta);
    }

    /// <summary>The button comes up: OnPress(false) to the pressed object, then OnClick when it is
    /// still over it (and a drag did not cancel the click), else OnDrop(pressed) to what it is over.</summary>
    public static void Release()
    {
        if (currentTouch == null) return;
        GameObject pressed = currentTouch.pressed, over = currentTouch.current;
        Notify(pressed, "OnPress", false);
        bool moved = currentTouch.totalDelta.magnitude > 0.001f;
        bool click = currentTouch.clickNotification == ClickNotification.Always
            || (currentTouch.clickNotification == ClickNotification.BasedOnDelta && !moved);
        if (over == pressed) { if (click) Notify(pressed, "OnClick", null); }
        else if (over) Notify(over, "OnDrop", pressed);
        currentTouch.pressed = null;
    }
}
