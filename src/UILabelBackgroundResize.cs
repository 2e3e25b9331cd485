/*
 * Keeps the sprite on the label's first child sized to the label times xScale and yScale. It
 * resizes once in Awake and again whenever the label reports a change.
 */
using UnityEngine;

public class UILabelBackgroundResize : MonoBehaviour
{
    UILabel label;
    public float xScale = 1.1f;
    public float yScale = 1.1f;


    void Awake()
    {
        label = GetComponent<UILabel>();
        Resize();
        // Assigning onChange replaces any handler already set on the label.
        label.onChange = () =>
        {
            Resize();
        };
    }
    private void Resize()
    {
        if (label != null)
        {
            UISprite backgroundDown = label.transform
                .GetChild(0).GetComponent<UISprite>();
            Vector3 pos = backgroundDown.transform.localPosition;
            // For bottom pivots the sprite's y is set to half the label height; other pivots keep
            // its current position.
            if (label.pivot == UIWidget.Pivot.Bottom | label.pivot == UIWidget.Pivot.BottomLeft | label.pivot == UIWidget.Pivot.BottomRight)
            {
                Vector2 localSize = label.localSize;
                pos.y = localSize.y * 0.5f;
            }
            backgroundDown.transform.localPosition = pos;

            if (backgroundDown != null)
            {
                // Sizes are truncated to int: a 200 by 40 label with 1.1 scales gives 220 by 44.
                backgroundDown.SetDimensions(
				    (int)(label.localSize.x * xScale),
				    (int)(label.localSize.y * yScale));
            }
        }
    }
}
