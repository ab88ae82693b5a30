/// <summary>
/// Pairs a requirement Kind byte with an int Value; TFileOrgStoreData keeps an array of these in
/// NeedAy.
/// </summary>
public struct TFileOrgNeed
{
    public byte Kind;
    public int Value;
}
