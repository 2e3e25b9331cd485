/// <summary>
/// A message handler kept in Dispatcher.const_handles: OnRegister subscribes its Proto delegates,
/// OnUnRegister takes them off again.
/// </summary>
public interface NetInterface
{
    void OnRegister();
    void OnUnRegister();
}
