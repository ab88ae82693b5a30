/// <summary>
/// A content package: its name, how long it stays loaded and which resource folder holds it.
/// </summary>
public class BundleInfoType
{
	/// <summary>
	/// Normal bundles are freed with the screen that loaded them; Scene ones with the scene; Global ones stay.
	/// </summary>
	public enum enumUseType
	{
		Normal,
		Scene,
		Global,
	}

	public string Name { get; private set; }
	public enumUseType UseType;
	public uint Folder;

	public BundleInfoType(string iName) : this(iName, enumUseType.Normal)
	{
	}

	public BundleInfoType(string iName, enumUseType iUseType)
	{
		Name = iName;
		UseType = iUseType;
	}

	public BundleInfoType(string iName, uint iFolder)
	{
		Name = iName;
		Folder = iFolder;
	}
}
