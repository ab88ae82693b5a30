/// <summary>
/// The looks of the login map (CSystem.cLoginMapType); each has its own lords and cut-scenes.
/// </summary>
public enum TLoginMapType
{
	SANGO_LU1 = 0,
	SANGO_LU2 = 1,
	TABLE_BOARD = 3,
}
