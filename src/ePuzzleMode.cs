/// <summary>
/// The kind of fight the lobby leads to (MMapChanSys.mMode): none (Normal), a stage (PvE), the world boss,
/// or the castle siege (SiegePvE).
/// </summary>
public enum ePuzzleMode
{
	Normal,
	PvE,
	Boss,
	SiegePvE,
}
