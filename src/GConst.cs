/// <summary>
/// Holds no members; its parameterless constructor does nothing.
/// </summary>
public class GConst
{

    public GConst()
    {

    }
}
