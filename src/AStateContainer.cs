using System.Collections.Generic;

/// <summary>
/// The set of special states (invincible, silence, vertigo ...) an object is in. Each state is held
/// at most once: AddState is false when it was already there, RemoveState when it was not.
/// </summary>
public class AStateContainer : IStateContainer
{
    protected HashSet<EObjectState> states = new HashSet<EObjectState>();

    public bool AddState(EObjectState state)
    {
        return states.Add(state);
    }

    public bool RemoveState(EObjectState state)
    {
        return states.Remove(state);
    }

    public bool HasState(EObjectState state)
    {
        return states.Contains(state);
    }
}
