/*
 * The callback form EventManager.Reg accepts, wrapped in a DefaultHandle and found again by
 * equality on UnReg.
 */
namespace DortaLix
{
    public delegate void EventHandleDelegate(GameEventType type, object[] args);
}
