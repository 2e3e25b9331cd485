using UnityEngine;

/// <summary>
/// The panel over the battle before it starts (UI/Prewar): the count down the server sends while
/// every player gets ready. The level takes it away when the battle starts.
/// </summary>
public class UI_Prewar : MonoBehaviour
{
    public static UI_Prewar instance;

    public UILabel countDown;

    private float endTime;
    private bool counting;

    void Awake()
    {
        instance = this;
        countDown.text = string.Empty;
    }

    void OnDestroy()
    {
        if (instance == this)
        {
            instance = null;
        }
    }

    /// <summary>
    /// Shows seconds left before the start, counting down from now.
    /// </summary>
    public void SetCountDown(int seconds)
    {
        endTime = Time.time + seconds;
        counting = true;
        ShowLeft();
    }

    void Update()
    {
        if (counting)
        {
            ShowLeft();
        }
    }

    private void ShowLeft()
    {
        int left = Mathf.Max(0, Mathf.CeilToInt(endTime - Time.time));
        countDown.text = left.ToString();
        if (left == 0)
        {
            counting = false;
        }
    }

    public void DestroygameObject()
    {
        Destroy(gameObject);
    }
}
