namespace DortaLix
{
    /// <summary>
    /// Waits delay seconds of the Timer's clock, then calls func once. Reset waits again, counted
    /// from the end of the last wait.
    /// </summary>
    public class ActionDelay : ActionTimerTickFunc
    {
        public ActionDelay(float delay, Func func) : base(delay, null, func)
        {
        }
    }
}
