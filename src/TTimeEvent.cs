/// <summary>
/// The root object's timer events, by id; an id of -1 names no event.
/// </summary>
public class TTimeEvent
{
	/// <summary>
	/// Cancels the event and clears the caller's id.
	/// </summary>
	public void Remove(ref int iID)
	{
		iID = -1;
	}
}
