using UnityEngine;

/// <summary>
/// The local player's tank (one per battle, TankPlayer.instance). On activation it starts sending
/// its position to the battle server (SendPosSync) and testing what it sees of the enemies
/// (PlayerViewTester); its health is shown on the battle screen.
/// </summary>
public class TankPlayer : TankBase
{
    public static TankPlayer instance;

    void Awake()
    {
        instance = this;
        isPlayer = true;
    }

    public override void Activate()
    {
        base.Activate();
        if (GetComponent<SendPosSync>() == null)
        {
            gameObject.AddComponent<SendPosSync>();
        }
        if (GetComponent<PlayerViewTester>() == null)
        {
            gameObject.AddComponent<PlayerViewTester>();
        }
    }

    public override void UpdateBloodUI()
    {
        if (UIBattle.instance != null)
        {
            UIBattle.instance.SetHP(GetHealth(), currentHP, maxHP);
        }
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();
        if (instance == this)
        {
            instance = null;
        }
    }
}
