// Stand-in for NGUI's UICamera (NGUI is not served here): the UI's event system.
//   UICamera.Notify(go, "OnClick" | "OnPress" | "OnDrag" | "OnDragStart" | "OnDragEnd" | "OnDragOver" | "OnSubmit"...,
//   arg) delivers one event as NGUI does: go.SendMessage(name, arg, DontRequireReceiver) to the scripts of an active
//   object, so UIEventListener, UIButton, UIToggle, UIInput, UIPlayTween, UIDragScrollView and the game's own handlers
//   react. Outside an input event it supplies a touch for the time of the call (currentTouch: pos = the object's
//   screen position, moved by delta for "OnDrag" with a Vector2; dragStarted/dragged for drags) and sets
//   currentCamera to the UI camera that sees the object. The host and the tests click with
//   UICamera.Notify(go, "OnClick", null), and press, drag and release with HostPress(go, true), HostDrag(delta) and
//   HostPress(null, false): one touch that stays held, and moves, between those calls (one of activeTouches; its
//   delta is the move of the last drag step until the frame after it).
// The first enabled UICamera also turns the engine's input (touches, else the left mouse button) into those events:
// a press on the top-most widget with an enabled collider (OnPress), drags past a threshold (OnDragStart, OnDrag,
// OnDragOver, OnDragEnd), and a click when released over the pressed object (OnClick). Raycast tests a screen point
// against those widgets (their real rectangles, clipped by their panels).
using System.Collections.Generic;
using UnityEngine;

[RequireComponent(typeof(Camera))]
public class UICamera : MonoBehaviour
{
    public enum ClickNotification
    {
        None,
        Always,
        BasedOnDelta,
    }

    // One touch (or the mouse) and what it does.
    public class MouseOrTouch
    {
        public Vector2 pos;
        public Vector2 delta;
        public GameObject dragged;
        public bool pressStarted;
        public bool dragStarted;
        public ClickNotification clickNotification = ClickNotification.Always;

        internal Vector2 lastPos;
        internal Vector2 totalDelta;
        internal GameObject pressed;
        internal GameObject current;
        internal bool isMouse;
    }

    const float MouseDragThreshold = 4f;
    const float TouchDragThreshold = 40f;
    const float MouseClickThreshold = 10f;
    const float TouchClickThreshold = 40f;

    static readonly List<UICamera> s_List = new List<UICamera>();
    static readonly Dictionary<int, MouseOrTouch> s_Touches = new Dictionary<int, MouseOrTouch>();
    static MouseOrTouch s_Mouse;
    static int s_Notifying;

    // The touch whose event is being delivered (null between events).
    public static MouseOrTouch currentTouch;

    // The camera of the UI that handled the last event or raycast.
    public static Camera currentCamera;

    // The touches that are down now (not the mouse).
    public static List<MouseOrTouch> activeTouches = new List<MouseOrTouch>();

    // What the last Raycast hit.
    internal static GameObject hoveredObject;

    // Layers whose objects get events from this camera.
    public LayerMask eventReceiverMask = -1;

    internal Camera cachedCamera { get { return NGUITools.Find<Camera>(gameObject); } }

    void Awake()
    {
        // A UI camera is orthographic with size 1 (UIRoot scales the UI to fit); a camera made for it gets that.
        Camera cam = cachedCamera;
        if (cam != null && !cam.orthographic)
        {
            cam.orthographic = true;
            cam.orthographicSize = 1f;
            cam.nearClipPlane = -10f;
            cam.farClipPlane = 10f;
        }
    }

    void OnEnable()
    {
        s_List.Remove(this);
        s_List.Add(this);
        // The deepest camera first, as NGUI orders them.
        s_List.Sort((a, b) => Depth(b).CompareTo(Depth(a)));
    }

    void OnDisable()
    {
        s_List.Remove(this);
        if (s_List.Count == 0)
        {
            s_Touches.Clear();
            activeTouches.Clear();
            s_Mouse = null;
            currentTouch = null;
            hoveredObject = null;
        }
    }

    static float Depth(UICamera c)
    {
        Camera cam = c.cachedCamera;
        return cam != null ? cam.depth : 0f;
    }

    // ---- Events ----

    public static void Notify(GameObject go, string funcName, object obj)
    {
        if (s_Notifying > 10) return;
        if (go == null || !go.activeInHierarchy) return;
        bool own = currentTouch == null;
        if (own) currentTouch = TouchFor(go, funcName, obj);
        s_Notifying++;
        try
        {
            go.SendMessage(funcName, obj, SendMessageOptions.DontRequireReceiver);
        }
        finally
        {
            s_Notifying--;
            if (own) currentTouch = null;
        }
    }

    // The touch an event from outside the input gets: where the object is on screen, seen by its UI camera.
    static MouseOrTouch TouchFor(GameObject go, string funcName, object obj)
    {
        MouseOrTouch t = new MouseOrTouch();
        t.pressed = go;
        t.current = go;
        UICamera ui = FindCameraForLayer(go.layer);
        Camera cam = ui != null ? ui.cachedCamera : null;
        if (cam != null)
        {
            currentCamera = cam;
            t.pos = cam.WorldToScreenPoint(go.transform.position);
        }
        else t.pos = new Vector2(Screen.width * 0.5f, Screen.height * 0.5f);
        t.lastPos = t.pos;
        if (funcName == "OnPress") t.pressStarted = obj is bool && (bool)obj;
        if (funcName == "OnDrag" || funcName == "OnDragStart" || funcName == "OnDragOver" || funcName == "OnDragEnd")
        {
            t.pressStarted = funcName != "OnDragEnd";
            t.dragStarted = funcName != "OnDragEnd";
            t.dragged = obj as GameObject ?? go;
            if (obj is Vector2)
            {
                // The finger has moved by delta from the object.
                t.delta = (Vector2)obj;
                t.totalDelta = t.delta;
                t.lastPos = t.pos;
                t.pos += t.delta;
            }
        }
        return t;
    }

    static UICamera FindCameraForLayer(int layer)
    {
        int bit = 1 << layer;
        foreach (UICamera c in s_List)
        {
            Camera cam = c.cachedCamera;
            if (cam != null && (cam.cullingMask & bit) != 0) return c;
        }
        return s_List.Count > 0 ? s_List[0] : null;
    }

    // ---- The host's press and drag (start/ and tests): one touch held on an object from press to release ----

    static MouseOrTouch s_Host;
    static int s_HostDragFrame;

    // The object that the host's touch holds (null when none).
    public static GameObject hostPressed { get { return s_Host != null ? s_Host.pressed : null; } }

    // Presses go (OnPress(true)) and holds it, or releases what is held (OnPress(false), then OnDragEnd after a drag).
    public static void HostPress(GameObject go, bool pressed)
    {
        if (pressed)
        {
            if (go == null || !go.activeInHierarchy) return;
            if (s_Host != null) HostPress(null, false);
            s_Host = TouchFor(go, "OnPress", true);
            activeTouches.Add(s_Host);
            Deliver(s_Host, go, "OnPress", true);
            return;
        }
        MouseOrTouch mt = s_Host;
        if (mt == null) return;
        s_Host = null;
        activeTouches.Remove(mt);
        mt.pressStarted = false;
        Deliver(mt, mt.pressed, "OnPress", false);
        if (mt.dragStarted) Deliver(mt, mt.dragged, "OnDragEnd", null);
    }

    // Moves the held touch by delta screen pixels (OnDragStart first, then OnDrag).
    public static void HostDrag(Vector2 delta)
    {
        MouseOrTouch mt = s_Host;
        if (mt == null) return;
        if (!mt.dragStarted)
        {
            mt.dragStarted = true;
            mt.dragged = mt.pressed;
            Deliver(mt, mt.dragged, "OnDragStart", null);
        }
        mt.delta = delta;
        s_HostDragFrame = Time.frameCount;
        mt.lastPos = mt.pos;
        mt.pos += delta;
        mt.totalDelta += delta;
        Deliver(mt, mt.dragged, "OnDrag", delta);
    }

    // ---- Raycast ----

    // Whether a screen point is over a widget that takes events (an active object with an enabled collider, on a
    // layer the camera sees and receives events for); the top-most one becomes hoveredObject.
    public static bool Raycast(Vector3 inPos)
    {
        hoveredObject = null;
        Collider[] colliders = null;
        foreach (UICamera ui in s_List)
        {
            if (!ui.isActiveAndEnabled) continue;
            Camera cam = ui.cachedCamera;
            if (cam == null) continue;
            Vector3 vp = cam.ScreenToViewportPoint(inPos);
            if (vp.x < 0f || vp.x > 1f || vp.y < 0f || vp.y > 1f) continue;
            Vector3 world = cam.ScreenToWorldPoint(new Vector3(inPos.x, inPos.y, 0f));
            int mask = cam.cullingMask & ui.eventReceiverMask.value;
            if (colliders == null) colliders = Object.FindObjectsOfType<Collider>();
            GameObject best = null;
            int bestDepth = int.MinValue;
            foreach (Collider col in colliders)
            {
                if (col == null || !col.enabled) continue;
                GameObject go = col.gameObject;
                if (!go.activeInHierarchy || (mask & (1 << go.layer)) == 0) continue;
                int depth;
                if (!HitTest(go, col, world, out depth)) continue;
                if (best == null || depth > bestDepth)
                {
                    best = go;
                    bestDepth = depth;
                }
            }
            if (best != null)
            {
                hoveredObject = best;
                currentCamera = cam;
                return true;
            }
        }
        return false;
    }

    static bool HitTest(GameObject go, Collider col, Vector3 world, out int depth)
    {
        depth = int.MinValue + 1;
        Vector3 local = go.transform.InverseTransformPoint(world);
        UIWidget w = NGUITools.Find<UIWidget>(go);
        if (w != null && w.enabled)
        {
            Vector3[] c = w.localCorners;
            if (local.x < c[0].x || local.x > c[2].x || local.y < c[0].y || local.y > c[2].y) return false;
            depth = w.raycastDepth;
        }
        else
        {
            BoxCollider box = col as BoxCollider;
            if (box == null) return false;
            Vector3 min = box.center - box.size * 0.5f;
            Vector3 max = box.center + box.size * 0.5f;
            if (local.x < min.x || local.x > max.x || local.y < min.y || local.y > max.y) return false;
            foreach (UIWidget child in go.GetComponentsInChildren<UIWidget>(false))
                if (child.raycastDepth > depth) depth = child.raycastDepth;
        }
        // Outside a clipping panel the widget cannot be touched.
        for (Transform t = go.transform; t != null; t = t.parent)
        {
            UIPanel p = NGUITools.Find<UIPanel>(t.gameObject);
            if (p != null && !p.IsVisible(world)) return false;
        }
        return true;
    }

    // Whether the mouse or a touch is on the UI now.
    public static bool isOverUI
    {
        get
        {
            if (s_Mouse != null && s_Mouse.pressed != null) return true;
            foreach (MouseOrTouch t in activeTouches)
                if (t.pressed != null) return true;
            return Raycast(Input.mousePosition);
        }
    }

    // ---- Input ----

    void Update()
    {
        if (s_List.Count == 0 || s_List[0] != this) return;
        ProcessTouches();
        if (Input.touchCount == 0) ProcessMouse();
        // The host's touch moved only in the frame after its drag step.
        if (s_Host != null && Time.frameCount > s_HostDragFrame + 1) s_Host.delta = Vector2.zero;
    }

    void ProcessTouches()
    {
        HashSet<int> seen = new HashSet<int>();
        Touch[] touches = Input.touches;
        foreach (Touch touch in touches)
        {
            seen.Add(touch.fingerId);
            MouseOrTouch mt;
            bool known = s_Touches.TryGetValue(touch.fingerId, out mt);
            if (!known)
            {
                if (touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled) continue;
                mt = new MouseOrTouch();
                s_Touches[touch.fingerId] = mt;
                activeTouches.Add(mt);
                Press(mt, touch.position);
                continue;
            }
            Move(mt, touch.position);
            if (touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled)
            {
                Release(mt);
                s_Touches.Remove(touch.fingerId);
                activeTouches.Remove(mt);
            }
        }
        foreach (int id in new List<int>(s_Touches.Keys))
        {
            if (seen.Contains(id)) continue;
            MouseOrTouch mt = s_Touches[id];
            Release(mt);
            s_Touches.Remove(id);
            activeTouches.Remove(mt);
        }
    }

    void ProcessMouse()
    {
        Vector2 pos = Input.mousePosition;
        if (Input.GetMouseButton(0))
        {
            if (s_Mouse == null)
            {
                s_Mouse = new MouseOrTouch();
                s_Mouse.isMouse = true;
                Press(s_Mouse, pos);
            }
            else Move(s_Mouse, pos);
        }
        else if (s_Mouse != null)
        {
            MouseOrTouch mt = s_Mouse;
            Move(mt, pos);
            s_Mouse = null;
            Release(mt);
        }
    }

    static void Deliver(MouseOrTouch mt, GameObject go, string funcName, object obj)
    {
        if (go == null) return;
        MouseOrTouch before = currentTouch;
        currentTouch = mt;
        try
        {
            Notify(go, funcName, obj);
        }
        finally
        {
            currentTouch = before;
        }
    }

    void Press(MouseOrTouch mt, Vector2 pos)
    {
        mt.pos = pos;
        mt.lastPos = pos;
        mt.delta = Vector2.zero;
        mt.totalDelta = Vector2.zero;
        mt.pressStarted = true;
        mt.dragStarted = false;
        mt.dragged = null;
        mt.clickNotification = ClickNotification.Always;
        Raycast(pos);
        mt.pressed = hoveredObject;
        mt.current = hoveredObject;
        Deliver(mt, mt.pressed, "OnPress", true);
    }

    void Move(MouseOrTouch mt, Vector2 pos)
    {
        mt.delta = pos - mt.lastPos;
        mt.lastPos = pos;
        mt.pos = pos;
        if (mt.delta == Vector2.zero) return;
        mt.totalDelta += mt.delta;
        if (!mt.dragStarted && mt.totalDelta.magnitude > (mt.isMouse ? MouseDragThreshold : TouchDragThreshold))
        {
            mt.dragStarted = true;
            mt.dragged = mt.pressed;
            // A drag is a click only while it stays short.
            if (mt.clickNotification == ClickNotification.Always) mt.clickNotification = ClickNotification.BasedOnDelta;
            Deliver(mt, mt.dragged, "OnDragStart", null);
        }
        if (!mt.dragStarted) return;
        Deliver(mt, mt.dragged, "OnDrag", mt.delta);
        Raycast(pos);
        if (hoveredObject != mt.current)
        {
            mt.current = hoveredObject;
            if (mt.current != null && mt.dragged != null) Deliver(mt, mt.current, "OnDragOver", mt.dragged);
        }
    }

    void Release(MouseOrTouch mt)
    {
        Raycast(mt.pos);
        GameObject over = hoveredObject;
        GameObject pressed = mt.pressed;
        bool dragged = mt.dragStarted;
        mt.pressStarted = false;
        Deliver(mt, pressed, "OnPress", false);
        if (dragged)
        {
            mt.dragStarted = false;
            Deliver(mt, mt.dragged, "OnDragEnd", null);
        }
        float threshold = mt.isMouse ? MouseClickThreshold : TouchClickThreshold;
        bool click = pressed != null && over == pressed && mt.clickNotification != ClickNotification.None
            && (mt.clickNotification == ClickNotification.Always || mt.totalDelta.magnitude < threshold);
        if (click) Deliver(mt, pressed, "OnClick", null);
        mt.dragStarted = false;
        mt.dragged = null;
        mt.pressed = null;
        mt.current = null;
    }
}
