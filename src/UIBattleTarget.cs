/// <summary>
/// The battle HUD controls a player may move in the custom layout screen. The numeric value is the
/// control's index in the saved "battleUIPos" list, so the seven values stay 0..6 in this order.
/// </summary>
public enum UIBattleTarget
{
    moveJoystick = 0,
    fireJoystick = 1,
    snipeButton = 2,
    bulletButton = 3,
    item1 = 4,
    item2 = 5,
    item3 = 6,
}
