/// <summary>
/// Parameter type of the TLoadOneAsset2 delegate, which nothing calls.
/// </summary>
public struct TLoadAssetType2
{
}
