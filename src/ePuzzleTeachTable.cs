/// <summary>
/// The tutorial battle the coming battle is (MMapChanSys.mTeachTable): None, or the first (stage 9001) or second
/// (9002) tutorial battle.
/// </summary>
public enum ePuzzleTeachTable
{
	None,
	One,
	Two,
}
