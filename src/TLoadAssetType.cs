/// <summary>
/// Parameter type of the TLoadOneAsset delegates, which nothing calls.
/// </summary>
public struct TLoadAssetType
{
}
