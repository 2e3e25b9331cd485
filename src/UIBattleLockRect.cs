/*
 * Draws a lock-on frame around a target tank. SetTarget sets or clears the target, and LateUpdate
 * then calls Caculate each frame. Every 0.1 seconds Caculate projects four box corners to UI space
 * to get a target size and bottom edge, and each frame it eases the sprite's size and y toward
 * them. Passing now as true snaps to the targets at once.
 */
using UnityEngine;

public class UIBattleLockRect : MonoBehaviour
{

    public static UIBattleLockRect instance;
    protected UISprite sprite;
    protected TankBase target;
    void OnDestroy()
    {
        instance = null;
    }
	void Awake () 
    {
        instance = this;
        sprite = GetComponent<UISprite>();
        sprite.alpha = 0;
        gameObject.SetActive(false);
	}

    /// <summary>
    /// time is the moment after which the projection may run again. targetW, targetH and targetY
    /// hold its results, and currentY is the eased y.
    /// </summary>
    float time;
    float targetW;
    float targetH;
    float targetY;
    float currentY;

    public void SetTarget(TankBase tb, Color c)
    {
        if (!gameObject.activeSelf)
        {
            gameObject.SetActive(true);
        }

        SetTarget(tb);
        SetColor(c);
    }

	public void SetTarget(TankBase tb)
    {
        // A null tb clears the target and hides the sprite. target is then null too, so the block
        // below is skipped.
        if (tb == null)
        {
            target = null;
            sprite.alpha = 0;
        }

        // Only a new target resets alpha and snaps the frame through Caculate(true); passing the
        // same tank again does nothing.
        if (tb != target)
        {
            sprite.alpha = 1;
            target = tb;

            if (!gameObject.activeSelf)
            {
                gameObject.SetActive(true);
            }

            Caculate(true);
        }
    }

    void LateUpdate()
    {
        // Nothing is recalculated while there is no target.
        if (target == null)
            return;
        Caculate();
    }

    void Caculate(bool now = false)
    {
        //Caculate
        
        TankBase tb = target;
        float length = target.tankLength;
        float height = target.tankHeight;
        float width = target.tankWidth;
        Vector3 pos = tb.transform.position;
        
        // The projection reruns once 0.1 seconds have passed since the last run, or right away
        // when now is set.
        if ((Time.time - time > 0) || now)
        {
            time = Time.time + 0.1f;
            // The signs of the tank's forward in camera space pick one of four quadrants. If x or
            // z is exactly zero, quad stays 0 and all four corners stay at the origin.
            Vector3 direction = Camera.main.transform.InverseTransformDirection(tb.transform.forward);
            int quad = 0;
            if (direction.x < 0 && direction.z > 0)
                quad = 1;
            if (direction.x > 0 && direction.z > 0)
                quad = 2;
            if (direction.x < 0 && direction.z < 0)
                quad = 3;
            if (direction.x > 0 && direction.z < 0)
                quad = 4;
            Vector3 upleft = Vector3.zero;
            Vector3 upright = Vector3.zero;
            Vector3 downleft = Vector3.zero;
            Vector3 downright = Vector3.zero;
            Vector3 forward = tb.transform.forward;
            Vector3 up = tb.transform.up;
            Vector3 right = tb.transform.right;
            // Each case takes a top and a bottom point at one end and side of the tank, and a top
            // and a bottom point at the opposite end and side. The pairs therefore span the box
            // diagonally as seen from the camera.
            switch (quad)
            {
                case 1:
                    upleft = pos + up * height + forward * length * 0.5f - right * width * 0.5f;
                    upright = pos + forward * length * 0.5f - right * width * 0.5f;
                    downleft = pos + up * height - forward * length * 0.5f + right * width * 0.5f;
                    downright = pos - forward * length * 0.5f + right * width * 0.5f;
                    break;
                case 2:
                    upleft = pos + up * height - forward * length * 0.5f - right * width * 0.5f;
                    upright =  pos - forward * length * 0.5f - right * width * 0.5f;
                    downleft = pos + up * height + forward * length * 0.5f + right * width * 0.5f;
                    downright = pos + forward * length * 0.5f + right * width * 0.5f;
                    break;
                case 3:
                    upleft = pos + up * height + forward * length * 0.5f + right * width * 0.5f;
                    upright = pos + forward * length * 0.5f + right * width * 0.5f;
                    downleft = pos + up * height - forward * length * 0.5f - right * width * 0.5f;
                    downright = pos - forward * length * 0.5f - right * width * 0.5f;
                    break;
                case 4:
                    downleft = pos + up * height - forward * length * 0.5f + right * width * 0.5f;
                    downright = pos - forward * length * 0.5f + right * width * 0.5f;
                    upleft = pos + up * height + forward * length * 0.5f - right * width * 0.5f;
                    upright = pos + forward * length * 0.5f - right * width * 0.5f;
                    break;
            }
            Vector3 uppos = Common.TransformWorldToUIPos(upleft, Vector3.zero);
            Vector3 upright_pos = Common.TransformWorldToUIPos(upright, Vector3.zero);
            Vector3 downleft_pos = Common.TransformWorldToUIPos(downleft, Vector3.zero);
            Vector3 downright_pos = Common.TransformWorldToUIPos(downright, Vector3.zero);
            // Width and height are the larger spans of the two diagonals, upleft to downright and
            // upright to downleft.
            float dw = Mathf.Max(Mathf.Abs(uppos.x - downright_pos.x), Mathf.Abs(upright_pos.x - downleft_pos.x));
            float dh = Mathf.Max(Mathf.Abs(uppos.y - downright_pos.y), Mathf.Abs(upright_pos.y - downleft_pos.y));

            
            // targetY is the lower of the two bottom points, upright and downright.
            if(downright_pos.y < upright_pos.y)
            {
                targetY = downright_pos.y;
            }
            else
            {
                targetY = upright_pos.y;
            }

            
            // Spans are scaled by 540 and given a minimum of 48 by 32. For example, 0.2 gives 108,
            // while 0.05 gives 27 and is raised to 48.
            int w = (int)Mathf.Max((int)(dw * 540), 48);
            int h = (int)Mathf.Max((int)(dh * 540), 32);
            targetW = w;
            targetH = h; 
        }

        //Operate
        int width2 = 0;
        int height2 = 0;
        // Without now, each frame covers deltaTime times 20 of the gap. At 0.02 seconds that is
        // 0.4, so a width of 100 heading to 200 becomes 140.
        if (now)
        {
            width2 = (int)targetW;
            height2 = (int)targetH;
        }
        else
        {
            float width3 = sprite.localSize.x;
            width2 = (int)Mathf.Lerp(width3, targetW, Time.deltaTime * 20);
            float height3 = sprite.localSize.y;
            height2 = (int)Mathf.Lerp(height3, targetH, Time.deltaTime * 20);
        }
        sprite.SetDimensions(width2, height2);

        // x follows the tank's projected position, while y follows the eased bottom edge.
        Vector3 tPos = Common.TransformWorldToUIPos(pos, Vector3.zero);
        if (now)
        {
            currentY = targetY;
        }
        else
        {
            currentY = Mathf.Lerp(currentY, targetY, Time.deltaTime * 20);
        }
        tPos.y = currentY;
        transform.position = tPos;
    }

    public void SetColor(Color c)
    {
        sprite.color = c;
    }
}
