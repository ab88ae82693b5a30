using System;
using System.Collections.Generic;

/// <summary>
/// The device's local notifications. There is no device here: each scheduled notification is recorded with
/// the time it is due, and one that is due is gone, as the device drops it once shown.
/// </summary>
public static class GPutTalk
{
	/// <summary>
	/// A scheduled notification: when it is due, its text and its button's caption.
	/// </summary>
	public struct TPutTalk
	{
		public DateTime Time;
		public string Text;
		public string Button;
	}

	private static List<TPutTalk> sList = new List<TPutTalk>();

	/// <summary>
	/// Schedules a notification iSeconds from now.
	/// </summary>
	public static void Add(int iSeconds, string iText, string iButton)
	{
		TPutTalk aTalk;
		aTalk.Time = DateTime.Now.AddSeconds(iSeconds);
		aTalk.Text = iText;
		aTalk.Button = iButton;
		sList.Add(aTalk);
	}

	/// <summary>
	/// The notifications still waiting, soonest first.
	/// </summary>
	public static List<TPutTalk> Queued()
	{
		DateTime aNow = DateTime.Now;
		sList.RemoveAll(x => x.Time <= aNow);
		sList.Sort((a, b) => a.Time.CompareTo(b.Time));
		return new List<TPutTalk>(sList);
	}
}
