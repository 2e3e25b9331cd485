using UnityEngine;

/// <summary>
/// One equipment entry of the equipment screen, the twin of TankCoatingItemView: as a left slot it
/// shows what is fitted in slot leftIndex, as a catalogue entry on the right it shows an equipment
/// and its price, with leftIndex naming the slot it is fitted in (-1 for none).
/// </summary>
public class TankEquipSettingsItemView : MonoBehaviour
{
    /// <summary>
    /// The equipment's icon; its sprite is named after the equipment id.
    /// </summary>
    public UISprite icon;
    /// <summary>
    /// The equipment's price; left slots have none.
    /// </summary>
    public UILabel money;
    /// <summary>
    /// Selection marker; the screen switches it.
    /// </summary>
    public UISprite select;
    /// <summary>
    /// The equipment shown, null for an empty slot.
    /// </summary>
    public Table.TankEquip data;
    public int leftIndex = -1;

    /// <summary>
    /// Shows slot index with equipment id fitted in it; id 0, or an id the table lacks, is an empty
    /// slot.
    /// </summary>
    public void RefreshLeft(uint id, int index)
    {
        leftIndex = index;
        data = id != 0 && Table.TankEquip.Contains(id) ? Table.TankEquip.Get(id) : null;
        Show();
        if (money)
        {
            money.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Shows a catalogue entry with its price; leftIndex is the slot it is fitted in, -1 if none.
    /// </summary>
    public void RefreshRight(Table.TankEquip data, int leftIndex)
    {
        this.leftIndex = leftIndex;
        this.data = data;
        Show();
        if (money)
        {
            money.gameObject.SetActive(true);
            money.text = CaculateMoney(data).ToString();
        }
    }

    /// <summary>
    /// The icon is shown only with equipment; the selection marker is cleared, as the screen sets
    /// it again after a refresh.
    /// </summary>
    void Show()
    {
        if (data != null)
        {
            icon.spriteName = data.ID.ToString();
        }
        icon.gameObject.SetActive(data != null);
        select.gameObject.SetActive(false);
    }

    /// <summary>
    /// Base price plus a per-level charge for the selected tank, as for paints: Price 100,
    /// LevelPrice 20 and tank level 3 give 100 + 3 × 20 = 160.
    /// </summary>
    public static uint CaculateMoney(Table.TankEquip data)
    {
        return data.Price + (uint)DataWrapper.Player.instance.currentSelectedTank.level * data.LevelPrice;
    }
}
