/// <summary>
/// Resource folder of a bundle: the device layout's own folder, or the folder common to all layouts.
/// </summary>
public enum ERsrcTypeFolder : uint
{
	Layout,
	Common,
}
