using UnityEngine;

/// <summary>
/// Marks a tank object built by TankFactory.CreateTankObject (the model of a tank from the player's
/// warehouse, in the lobby or in battle). Nothing reads from it.
/// </summary>
public class WarehouseTank : MonoBehaviour
{
}
