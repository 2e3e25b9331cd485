// Stand-in for NGUI's UIEventListener (NGUI is not served here): put on an object with Get(go), it turns the
// events UICamera.Notify sends to that object (OnClick, OnPress, OnDrag...) into calls of its delegates.
using UnityEngine;

public class UIEventListener : MonoBehaviour
{
    public delegate void VoidDelegate(GameObject go);
    public delegate void BoolDelegate(GameObject go, bool state);
    public delegate void VectorDelegate(GameObject go, Vector2 delta);

    // Delegates are not serialized, as in Unity: a copy of the object starts without them.
    [System.NonSerialized] public VoidDelegate onClick;
    [System.NonSerialized] public BoolDelegate onPress;
    [System.NonSerialized] public VectorDelegate onDrag;
    [System.NonSerialized] public VoidDelegate onDragStart;
    [System.NonSerialized] public VoidDelegate onDragEnd;
    [System.NonSerialized] public VoidDelegate onDragOver;

    void OnClick() { if (onClick != null) onClick(gameObject); }

    void OnPress(bool isPressed) { if (onPress != null) onPress(gameObject, isPressed); }

    void OnDrag(Vector2 delta) { if (onDrag != null) onDrag(gameObject, delta); }

    void OnDragStart() { if (onDragStart != null) onDragStart(gameObject); }

    void OnDragEnd() { if (onDragEnd != null) onDragEnd(gameObject); }

    // 'dragged' is the object being dragged over this one.
    void OnDragOver(GameObject dragged) { if (onDragOver != null) onDragOver(gameObject); }

    // The object's listener, added when it has none.
    public static UIEventListener Get(GameObject go)
    {
        return NGUITools.AddMissingComponent<UIEventListener>(go);
    }
}
