/// <summary>
/// Build switches, read from Settings.xml.
/// </summary>
public static class DefineCenter
{
	/// <summary>
	/// A switch is true only for the exact, case-sensitive text "true"; any other text reads as
	/// false.
	/// </summary>
	public static bool sDebugMode = CSystem.Setting("DebugMode") == "true";
	public static bool sNODecompress = CSystem.Setting("NODecompress") == "true";
	public static bool sCloseFB = CSystem.Setting("CloseFB") == "true";
	/// <summary>
	/// Enum.Parse throws unless the setting names an eDefineKind member.
	/// </summary>
	public static eDefineKind sDefineKind = (eDefineKind)System.Enum.Parse(typeof(eDefineKind), CSystem.Setting("DefineKind"));
}
