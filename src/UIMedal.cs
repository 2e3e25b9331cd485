using UnityEngine;

/// <summary>
/// One medal cell of the battle result: the honour's icon and name, and what this battle gave.
/// For a rank honour (Type 5) the value is the points it added ("+value", also kept as the row's
/// add for the detail pop-up); for any other medal it is how many times it was earned ("x2"), shown
/// when more than once. Clicking the cell opens the medal's detail.
/// </summary>
public class UIMedal : MonoBehaviour
{
    public UISprite medal;
    public UILabel label;
    public UILabel num;

    private Table.Honor honor;

    void Awake()
    {
        UIEventListener.Get(gameObject).onClick = OnClickMedal;
    }

    public void SetMedal(Struct.HonorInfo info)
    {
        honor = Table.Honor.Get(info.id);
        medal.spriteName = honor.Icon;
        label.text = honor.Name;
        if (honor.Type == 5)
        {
            honor.add = info.value;
            num.text = info.value > 0 ? "+" + info.value : string.Empty;
        }
        else
        {
            num.text = info.value > 1 ? "x" + info.value : string.Empty;
        }
    }

    private void OnClickMedal(GameObject go)
    {
        if (honor != null)
        {
            UIMedalDetail.Instance.Show(honor);
        }
    }
}
