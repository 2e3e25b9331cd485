/*
 * Inspector references to the icon, frame, sign and count widgets of one result item.
 */
using UnityEngine;

public class UIBattleResultItem : MonoBehaviour
{
    public UITexture m_icon;
    public UISprite m_spriteQulityFrame;
    public UISprite m_spriteSign;
    public UILabel m_labelCount;
}
