/// <summary>
/// What a message box shows: its kind (which buttons), the button, title and content texts, the button
/// callbacks and the look switches (a box built without the last ones has the usual look: black frame behind,
/// content centred).
/// </summary>
public struct TInfoBoxData
{
	public eBoxType BoxType;
	public string OkText;
	public string CancelText;
	public string TitleText;
	public string ContentText;
	public TOnEvent OkEvent;
	public TOnEvent CancelEvent;
	public bool IsTitle;
	public bool IsBlack;
	public bool IsTextMiddle;
	public string MiddleText;
	public TOnEvent MiddleEvent;

	public TInfoBoxData(eBoxType iBoxType, string iOkText, string iCancelText, string iTitleText, string iContentText,
		TOnEvent iOkEvent, TOnEvent iCancelEvent, bool iIsTitle, bool iIsBlack = true, bool iIsTextMiddle = true,
		string iMiddleText = "", TOnEvent iMiddleEvent = null)
	{
		BoxType = iBoxType;
		OkText = iOkText;
		CancelText = iCancelText;
		TitleText = iTitleText;
		ContentText = iContentText;
		OkEvent = iOkEvent;
		CancelEvent = iCancelEvent;
		IsTitle = iIsTitle;
		IsBlack = iIsBlack;
		IsTextMiddle = iIsTextMiddle;
		MiddleText = iMiddleText;
		MiddleEvent = iMiddleEvent;
	}
}
