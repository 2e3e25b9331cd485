/*
 * Plays a fade-out, value swap and fade-in on a label, then removes itself. setValue records the
 * label and the number. Start adds two alpha tweens that run back to back. When the hide tween
 * ends it writes the formatted number. When the show tween ends it destroys that tween and this
 * component, so the next change attaches a fresh effect.
 */
using UnityEngine;

public class PlayerBasicEffect : MonoBehaviour
{
	private UILabel m_label;
	private uint m_value;
	private TweenAlpha hideAlpha;
	private TweenAlpha showAlpha;
	void Awake ()
	{
	}
	void Start ()
	{
	    hideAlpha = gameObject.AddComponent<TweenAlpha>();
        hideAlpha.duration = 0.15f;
        hideAlpha.from = 1;
        hideAlpha.to = 0;
        EventDelegate.Add(hideAlpha.onFinished, OnFinishedHide);

        showAlpha = gameObject.AddComponent<TweenAlpha>();
        showAlpha.from = 0;
        showAlpha.to = 1;
        showAlpha.duration = 0.1f;
        // The delay equals the hide duration, so the fade-in starts as the fade-out finishes,
        // about 0.25 s in total.
        showAlpha.delay = 0.15f;
        EventDelegate.Add(showAlpha.onFinished, OnFinishedShow);
	}

    public void OnFinishedHide()
    {
        if (m_label != null)
        {
            m_label.text = DataWrapper.Player.ValueFormat(m_value);
        }

        if(hideAlpha != null)
        {
            DestroyImmediate(hideAlpha);
        }
    }

    public void OnFinishedShow()
    {
        if(showAlpha != null)
        {
            DestroyImmediate(showAlpha);
        }
        Destroy(this);
    }

	/// <summary>
	/// This only stores the values; the label text changes when the hide tween finishes.
	/// </summary>
	public void setValue (UILabel label, uint value)
	{
		m_label = label;
		m_value = value;
	}
	void Update ()
	{
	}
    void OnDestroy()
    {

    }
}
