/// <summary>
/// A boxed uint carried wherever an IData is expected.
/// </summary>
public class UInteger : IData
{ 
    public UInteger(uint value)
    {
        this.value = value;
    }
    
    public uint value;
}
