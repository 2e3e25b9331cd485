/// <summary>
/// Marks an object that carries other things (a tank carries its parts, weapons and bullets).
/// </summary>
public interface ICarrier
{
}
