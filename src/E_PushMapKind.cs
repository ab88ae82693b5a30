/// <summary>
/// Kind of a push-map row (TFilePushMapWarC.Kind).
/// </summary>
public enum E_PushMapKind
{
	Normal,
}
