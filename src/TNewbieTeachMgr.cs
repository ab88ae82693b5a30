/// <summary>
/// The new player's guide overlay (the hand and words laid over a screen while the guide runs): screens left
/// during the guide take it down at once (mUI.UnShowNoviceTeachWithoutAnim).
/// </summary>
public class TNewbieTeachMgr
{
	public static TNewbieTeachMgr Self = new TNewbieTeachMgr();
	public MNewbieTeachUI mUI = new MNewbieTeachUI();
}
