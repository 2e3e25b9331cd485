namespace DortaLix
{
    /// <summary>
    /// Something that EventManager hands events to.
    /// </summary>
    public interface EventHandle
    {
        void HandleEvent(GameEventType type, object[] args);

        void OnEvent(Event e);
    }
}
