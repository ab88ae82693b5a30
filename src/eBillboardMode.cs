/// <summary>
/// Guild board mode: view the billboard, edit it, or show the manifesto.
/// </summary>
public enum eBillboardMode
{
    Billboard,
    BillboardEdit,
    Manifesto
}
