/*
 * Runs an on-screen joystick that turns a touch drag, or WASD keys in mouse mode, into an offset
 * of the foreground sprite, and each frame turns that offset into forward, rotate and reverse
 * commands on the player tank's motor. The foreground sprite's local position is the shared state:
 * the press and drag handlers and the keyboard branch of GetStickAxis write it, and NormalUpdate,
 * SimpleUpdate and LateUpdate read it back through GetStickAxis. Update picks the steering scheme
 * each frame from SystemLoader.Instance.standardRotate, which the mode button flips. Awake wires
 * the buttons and touch handlers, takes the stick radius from the SphereCollider, then calls Reset
 * to center everything.
 */
using System;
using UnityEngine;

public class UIJoystick : MonoBehaviour
{
    /// <summary>
    /// Static, so every joystick shares one value; Awake replaces it with the SphereCollider
    /// radius, and it caps how far the stick sprite may move from the center.
    /// </summary>
    public static float radius = 300;


    /// <summary>
    ///  对应脚本下 3个GameObject
    /// </summary>
    public GameObject m_spriteBG;
    public GameObject m_spriteFG;
    public GameObject joystick;


    /// <summary>
    /// ui 组件
    /// </summary>
    public UISprite emode;
    public UISprite zoom;


    /// <summary>
    /// 运行时 变量 临时变量
    /// </summary>
    public Vector3 anchorPosition;
    /// <summary>
    /// Drag offset divided by radius, so its length is at most 1; set back to zero on release.
    /// </summary>
    public Vector2 position;
    /// <summary>
    /// Only ever 1 or 1.5, so the exact comparison in the zoom handler is reliable.
    /// </summary>
    protected float zoomF = 1;
    public static UIJoystick instance;
    protected Vector3 lastStickPos;
    /// <summary>
    /// Reused buffer for the keyboard direction, so no new vector is built each frame.
    /// </summary>
    protected Vector3 v = Vector3.zero;
    UILabel zoomLabel;



    private void Awake()
    {
        instance = this;
        zoomLabel = zoom.GetComponentInChildren<UILabel>();
        zoomLabel.text = "zoom";


        // 转向模式 btn        SystemLoader.Instance.standardRotate == true 为一般模式  == false 为快速模式
        if (SystemLoader.Instance.standardRotate)
            emode.color = Color.grey;
        else
            emode.color = Color.green;
        // The color is set again after the flip, so the button matches the mode that Update reads
        // on the next frame.
        UIEventListener.Get(emode.gameObject).onClick = (GameObject go) =>
        {
            SystemLoader.Instance.standardRotate = !SystemLoader.Instance.standardRotate;

            if (SystemLoader.Instance.standardRotate)
                emode.color = Color.grey;
            else
                emode.color = Color.green;

        };


        // 视野模式 btn
        UIEventListener.Get(zoom.gameObject).onClick = (GameObject go) =>
        {
            // Each click alternates the factor, 1 to 1.5 and back to 1, and passes the new value
            // to the aiming view.
            if (zoomF == 1)
            {
                zoomF = 1.5f;
            }
            else
            {
                zoomF = 1f;
            }
            UIAiming.Instance().Zoom(zoomF);
        };



        UIEventListener.Get(joystick.gameObject).onPress = new UIEventListener.BoolDelegate(this.OnPressOne);
        UIEventListener.Get(joystick.gameObject).onDrag = new UIEventListener.VectorDelegate(this.OnDragOne);


        // Read after the listeners are registered and before Reset, so touch clamping and the key
        // offsets use the collider's size.
        radius = GetComponent<SphereCollider>().radius;
        Reset();
    }

    /// <summary>
    /// Centers both sprites, stops the motor's forward and rotate input and hides the reverse UI;
    /// Awake and OnDisable both call it.
    /// </summary>
    public void Reset()
    {
        m_spriteFG.transform.localPosition = Vector3.zero;
        m_spriteBG.transform.localPosition = Vector3.zero;

        if (TankPlayer.instance != null && TankPlayer.instance.motor != null)
        {
            TankPlayer.instance.motor.SetForward(0);
            TankPlayer.instance.motor.SetRotate(0);
        }

        if (UIBattle.instance)
            UIBattle.instance.ShowReverseUI(false);
    }

    void OnDestroy()
    {
        // Stores the current steering mode in the battle settings when the joystick goes away.
        BattleSettings.UpdateValue(BattleSettings.type.standardMove, SystemLoader.Instance.standardRotate, true);
        instance = null;
    }

    /// <summary>
    /// Static, shared by all instances; true while a key direction is driving the stick sprite.
    /// </summary>
    static bool m_flagwasd = false;
    public bool GetWASDActived()
    {
        return m_flagwasd;
    }

    /// <summary>
    /// 得到方向 Vector3v   Y  为前进后退    x 为左右    
    /// </summary>
    /// <returns></returns>
    public Vector3 GetStickAxis()
    {
        // Only in mouse mode do the keys drive the stick; otherwise the touch handlers set the
        // sprite and this method just reads it.
        if (SystemLoader.Instance.useMouse)
        {
            v.x = Input.GetAxis("Horizontal");
            v.y = Input.GetAxis("Vertical");
            v.z = 0;

            // Each axis is -1, 0 or 1, and opposite keys cancel out. With W and D held, v is
            // (1,1,0), which Normalize makes about (0.707,0.707), and a radius of 300 puts the
            // sprite at about (212,212).
            v.x = (Input.GetKey(KeyCode.A) ? -1 : 0) + (Input.GetKey(KeyCode.D) ? 1 : 0);
            v.y = (Input.GetKey(KeyCode.S) ? -1 : 0) + (Input.GetKey(KeyCode.W) ? 1 : 0);


            v.Normalize();
            if (v != Vector3.zero)
            {
                m_spriteFG.transform.localPosition = v * radius;
                m_flagwasd = true;
            }
            else if (m_flagwasd)
            {
                m_spriteFG.transform.localPosition = Vector3.zero;
                m_flagwasd = false;

                if (UIBattle.instance)
                    UIBattle.instance.ShowReverseUI(false);
            }
        }

        // The result is in the sprite's local units, with a length of up to radius; it is not
        // normalized.
        return m_spriteFG.transform.localPosition;
    }

    void OnPressOne(GameObject go, bool pressed)
    {
        if (enabled && gameObject.activeInHierarchy)
        {
            if (pressed)
            {
                // Converts the touch from screen to world through the UI camera, then into
                // joystick space. MoveTowards from the origin clamps the length to radius: with
                // radius 300, a touch at (400,0) gives (300,0).
                anchorPosition = this.transform.InverseTransformPoint(UICamera.currentCamera.ScreenToWorldPoint(UICamera.currentTouch.pos));
                anchorPosition = Vector3.MoveTowards(Vector3.zero, anchorPosition, radius);
                m_spriteFG.transform.localPosition = anchorPosition;
            }
            else
            {
                // Releasing the stick clears the anchor, both sprites and the normalized position.
                anchorPosition = Vector3.zero;
                m_spriteBG.transform.localPosition = Vector3.zero;
                m_spriteFG.transform.localPosition = Vector3.zero;
                position = Vector2.zero;

                if (UIBattle.instance)
                    UIBattle.instance.ShowReverseUI(false);
            }
        }
    }

    /// <summary>
    /// Divides the touch's distance from the background center by the local offset of this object's
    /// first grandchild; with no current touch it returns 0.
    /// </summary>
    public float GetTouchScale()
    {
        if (UICamera.currentTouch != null)
        {
            Vector3 vector = m_spriteBG.transform.InverseTransformPoint(UICamera.currentCamera.ScreenToWorldPoint(UICamera.currentTouch.pos));
            float scale = vector.magnitude / transform.GetChild(0).GetChild(0).transform.localPosition.magnitude;

            Util.Log(scale);

            return scale;
        }

        return 0;
    }

    /// <summary>
    /// Standard steering: forward is |y/x| clamped to 0..1 and rotation is x/y clamped to -1..1.
    /// For s=(150,300), forward is 1 and rotate is 0.5; for (300,150), forward is 0.5 and rotate is
    /// 1; for (300,0), forward is 0 and rotate is the sign of x; for (0,-300), reverse is on with
    /// forward 1.
    /// </summary>
    void NormalUpdate()
    {
        Vector3 s = GetStickAxis();
        if (TankPlayer.instance != null)
        {
            TankPart_Motor motor = TankPlayer.instance.motor;
			if(s.y == 0)
				motor.SetReverse(false);

            if (s.y < 0)
                motor.SetReverse(true);
            else
                motor.SetReverse(false);

            if (s.x != 0)
                motor.SetForward(Mathf.Clamp(Mathf.Abs(s.y / s.x), 0, 1));
            else
            {
                if (s.y != 0)
                    motor.SetForward(1);
                else
                    motor.SetForward(0);
            }


            // motor.reverse is read after the SetReverse calls above, and while it is set the
            // rotation sign is flipped.
            float col = 1;
            if (motor.reverse)
                col = -1;
            if (s.y != 0)
                motor.SetRotate(Mathf.Clamp(s.x / s.y, -1, 1) * col);
            else
                if (s.x != 0)
                    motor.SetRotate(s.x / Mathf.Abs(s.x) * col);
                else
                    motor.SetRotate(0);


            // The direction arrows are shown only outside sniper mode.
            if (Arrow.instance && !UIAiming.Instance().sniperMode)
            {
                Arrow.instance.ShowArrows(true);
                Arrow.instance.Show(s);
            }

            // Any stick movement reports a move event to the battle guide.
            if (s!= Vector3.zero)
                UIBattleGuideSimple.FireEvent(GameEventType.PlayerControl_Move);

        }
    }

    /// <summary>
    /// Fast steering: full forward whenever the stick is off center and no reverse. Rotation is x
    /// over radius, so with radius 300 a stick at x=150 gives 0.5. The arrows are hidden.
    /// </summary>
    void SimpleUpdate()
    {
        Vector3 s = GetStickAxis();

        if (s != Vector3.zero)
            UIBattleGuideSimple.FireEvent(GameEventType.PlayerControl_Move);

        if (TankPlayer.instance != null)
        {
            TankPart_Motor motor = TankPlayer.instance.motor;

            if (s.magnitude > 0)
                motor.SetForward(1);
            else
                motor.SetForward(0);


            motor.SetRotate(s.x / radius);

            if (Arrow.instance)
                Arrow.instance.ShowArrows(false);
        }
    }
    /// <summary>
    /// The mode is checked every frame, so flipping it with the button takes effect at once.
    /// </summary>
    void Update()
    {
        if (SystemLoader.Instance.standardRotate)
            NormalUpdate();
        else
            SimpleUpdate();
    }

    void OnDisable()
    {
        Reset();
    }

    void LateUpdate()
    {
        // Stores this frame's stick offset after the Update logic has run.
        lastStickPos = GetStickAxis();
    }

    private void OnDragOne(GameObject go, Vector2 delta)
    {
        if (enabled && gameObject.activeInHierarchy)
        {

            // Tells NGUI to decide on a click from how far the touch moved, so a drag that moves
            // far enough does not also count as a click.
            UICamera.currentTouch.clickNotification = UICamera.ClickNotification.BasedOnDelta;

            // Measured from the background sprite, and z is dropped so the clamp works only in the
            // sprite's plane.
            Vector3 vector = m_spriteBG.transform.InverseTransformPoint(UICamera.currentCamera.ScreenToWorldPoint(UICamera.currentTouch.pos));
            vector.z = 0f;
            vector = Vector3.MoveTowards(Vector3.zero, vector, radius);
            // With radius 300, a drag to (600,0) is clamped to (300,0), which gives a position of
            // (1,0).
            position = new Vector2(vector.x, vector.y) / radius;
            m_spriteFG.transform.localPosition = vector;
        }
    }

    /// <summary>
    /// When simulatorOperation is on, snaps the input to one of eight directions using its angle
    /// from up: 0–20° is up, 20–70° up-diagonal, 70–110° sideways and 110–160° down-diagonal, with
    /// the side taken from the sign of x, and 160–180° is down. Inputs shorter than 0.3·radius
    /// become zero; otherwise the direction is scaled to radius. With radius 300, (100,200) is
    /// about 26.6° from up and becomes about (212,212). When the setting is off, the input is
    /// returned unchanged.
    /// </summary>
    private Vector3 CalcuLocalPos(Vector3 _orgPos)
    {
        Vector3 _resultPos = _orgPos;
        if (Singleton<GameSetting>.Instance.datas.simulatorOperation)
        {
            float angle = Vector3.Angle(_orgPos, Vector3.up);
            if (angle <= 20f)
            {
                _resultPos = Vector3.up;
            }
            else if (angle <= 70f && angle > 20f)
            {
                if (_orgPos.x < 0)
                    _resultPos = Vector3.left + Vector3.up;
                else
                    _resultPos = Vector3.right + Vector3.up;
            }
            else if (angle > 70f && angle <= 110f)
            {
                if (_orgPos.x < 0f)
                    _resultPos = Vector3.left;
                else
                    _resultPos = Vector3.right;
            }
            else if (angle > 110f && angle <= 160f)
            {
                if (_orgPos.x < 0)
                    _resultPos = Vector3.left + Vector3.down;
                else
                    _resultPos = Vector3.right + Vector3.down;
            }
            else if (angle > 160f && angle <= 180f)
            {
                _resultPos = Vector3.down;
            }

            if (_orgPos.magnitude >= 0.3 * UIJoystick.radius)
            {
                _resultPos = _resultPos.normalized * UIJoystick.radius;
            }
            else
            {
                _resultPos = Vector3.zero;
            }
        }

        return _resultPos;
    }
    /// <summary>
    /// When simulatorOperation is on, sorts the input into blocks using a band of 0.3·radius (90
    /// when radius is 300). If |x| is within the band, the result is up or down; if |x| is outside
    /// it and |y| is also outside it, the result is the quadrant's diagonal; otherwise it is left
    /// or right. The results are unit or diagonal vectors and are not scaled by radius: (200,50)
    /// gives right.
    /// </summary>
    private Vector3 CalcuLocalPosByBlocks(Vector3 _orgPos)
    {
        Vector3 _resultPos = _orgPos;
        if (Singleton<GameSetting>.Instance.datas.simulatorOperation)
        {
            if (Mathf.Abs(_orgPos.x) <= 0.3 * UIJoystick.radius)
            {
                if (_orgPos.y >= 0)
                {
                    _resultPos = Vector3.up;
                }
                else
                {
                    _resultPos = Vector3.down;
                }
            }
            else if (Mathf.Abs(_orgPos.y) > 0.3 * UIJoystick.radius)
            {
                if (_orgPos.y >= 0 && _orgPos.x >= 0)
                {
                    _resultPos = Vector3.right + Vector3.up;
                }
                else if (_orgPos.y <= 0 && _orgPos.x <= 0)
                {
                    _resultPos = Vector3.left + Vector3.down;
                }
                else if (_orgPos.y >= 0 && _orgPos.x <= 0)
                {
                    _resultPos = Vector3.left + Vector3.up;
                }
                else if (_orgPos.y <= 0 && _orgPos.x >= 0)
                {
                    _resultPos = Vector3.right + Vector3.down;
                }
            }
            else
            {
                if (_orgPos.x >= 0)
                {
                    _resultPos = Vector3.right;
                }
                else
                {
                    _resultPos = Vector3.left;
                }
            }
        }

        return _resultPos;
    }
}
