/// <summary>
/// The guide overlay's state: whether it is shown over the screen.
/// </summary>
public class MNewbieTeachUI
{
	public bool mIsShow;

	/// <summary>
	/// Takes the overlay down without its closing animation.
	/// </summary>
	public void UnShowNoviceTeachWithoutAnim()
	{
		mIsShow = false;
	}
}
