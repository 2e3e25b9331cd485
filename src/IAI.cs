/// <summary>
/// Contract for AI units that switch behavior by receiving a new IAIState.
/// </summary>
public interface IAI : IObject,
                                        IStateObject,
                                        IDestroyableObject,
                                        IMoveObject
{
    void ChangeState(IAIState state);
}
