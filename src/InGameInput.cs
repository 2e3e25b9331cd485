using UnityEngine;

/// <summary>
/// Keyboard play on the battle camera. Closed until the battle starts (UIBattle opens it then);
/// while open and battling, fireKey works as the fire button (pressed and released with it) and
/// snipeKey as the sniper button.
/// </summary>
public class InGameInput : MonoBehaviour
{
    private static bool opened;

    public KeyCode fireKey = KeyCode.Space;
    public KeyCode snipeKey = KeyCode.Tab;

    public static void Open()
    {
        opened = true;
    }

    void Awake()
    {
        opened = false;
    }

    void OnDestroy()
    {
        opened = false;
    }

    void Update()
    {
        if (!opened || LevelManagerBase.GetState() != LevelManagerBase.BattleState.battling)
        {
            return;
        }
        if (UIJoyStick_Fire.instance != null)
        {
            GameObject fireButton = UIJoyStick_Fire.instance.joystick;
            if (Input.GetKeyDown(fireKey))
            {
                UICamera.Notify(fireButton, "OnPress", true);
            }
            if (Input.GetKeyUp(fireKey))
            {
                UICamera.Notify(fireButton, "OnPress", false);
            }
        }
        if (UIBattle.instance != null && Input.GetKeyDown(snipeKey))
        {
            UICamera.Notify(UIBattle.instance.Go_BtnSnipe, "OnClick", null);
        }
    }
}
