/// <summary>
/// Indexes of a formation's per-level values: defence and base bonuses by element and by kingdom.
/// </summary>
public enum eHand
{
	DefWod,
	DefFir,
	DefWtr,
	DefLgt,
	DefDrk,
	DefHet,
	DefRnd,
	DefSsHu,
	DefSsWei,
	DefSsWu,
	DefSsOther,
	BasWod,
	BasFir,
	BasWtr,
	BasLgt,
	BasDrk,
	BasHet,
	BasRnd,
	BasHu,
	BasWei,
	BasWu,
	BasOther,
}
