/*
 * Animates a progress bar at constant speed through a number of full wraps to a final value. Each
 * frame it reports overall progress and the bar value to onEndCallBack, and it sends a final (1,
 * endValue) when done.
 */
using UnityEngine;
using System.Collections;


/// <summary>
/// 辅助UIProgressBar的执行，协程来调度UIProgressBar.
/// </summary>
[RequireComponent(typeof(UIProgressBar))]
public class UIProgressBarHelper : MonoBehaviour {

    public delegate void OnEndCallBack(float process,float value);

    public OnEndCallBack onEndCallBack;
    public UIProgressBar bar;
    public float rate = 0.1f;

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}

   public void LerpProgressBar(float startValue, int cyclenum, float endValue)
    {
        bar = this.transform.GetComponent<UIProgressBar>();
        bar.value = startValue;
        StartCoroutine(IELerpProgressBar(startValue, cyclenum, endValue));
    }

    /// <summary>
    /// 协程来执行从起始值到终结值匀速目标.
    /// </summary>
    /// <param name="startValue"></param>
    /// <param name="cyclenum"></param>
    /// <param name="endValue"></param>
    /// <returns></returns>
    IEnumerator IELerpProgressBar(float startValue, int cyclenum, float endValue)
    {
        float lengthPro = 0;
        float process = 0;
        // The total distance is cyclenum full bars plus endValue - startValue. For example, start
        // 0.3, two wraps and end 0.5 give 1 + 1 + 0.2 = 2.2.
        for (int i = 0; i < cyclenum + 1; i++)
        {
            if (i == cyclenum)
            {
                lengthPro += endValue - startValue;
            }
            else
            {
                lengthPro += 1.0f;
            }
        }

        // Dividing by 3 makes the whole run last about three seconds whatever the distance; 2.2
        // gives a rate of about 0.73 per second.
        rate = lengthPro / 3;
        float value = startValue;
        for (int i = 0; i < cyclenum + 1; i++)
        {
            // Every wrap after the first restarts the bar from empty.
            if (i > 0)
            {
                value = 0.0f;
            }
            while (true)
            {
                value += Time.deltaTime * this.rate;
                bar.value = value;
                process += Time.deltaTime * this.rate;
                float currentPro = process / lengthPro;
                if (currentPro >= 1.0f)
                {
                    // Progress is held at 0.99 while animating, so only the final callback reports
                    // 1.
                    currentPro = 0.99f;
                }
                if(onEndCallBack != null)
                {
                    onEndCallBack(currentPro, value);
                }
                // A wrap ends when the bar fills; the last wrap ends once it reaches endValue.
                if (value >= 1.0f || (value >= endValue && i == cyclenum))
                {
                    break;
                }
                yield return null;
            }
        }
        if( onEndCallBack != null)
        {
            onEndCallBack(1.0f, endValue);
        }
    }
}
