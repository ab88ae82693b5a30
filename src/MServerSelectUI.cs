using UnityEngine;

/// <summary>
/// The server list: a row for each server of the table (TFileSever) open in the client's language, named by
/// its text id. Tapping a row leaves any server connected, points the socket at that one and logs in (the login
/// goes out once connected).
/// </summary>
public class MServerSelectUI : MBaseUI
{
	// Title of the list.
	private const int cTitleTextID = 28;

	private TSeverData[] mSeverAy = new TSeverData[0];

	public void Init()
	{
		System.Collections.Generic.List<TSeverData> aList = new System.Collections.Generic.List<TSeverData>();
		foreach (TSeverData aData in TFileSever.Self.mDataAy)
			if (IsOpen(aData))
				aList.Add(aData);
		mSeverAy = aList.ToArray();
		for (int i = 0; i < mSeverAy.Length; i++)
		{
			GetComponent<TextMesh>("Sever" + i + "/Word").text = TUITextManager.Self.GetUIText(mSeverAy[i].NameID);
			SetBtn("Sever" + i, "SeverBtnEvent").AddComponent<MItem>().mIdx = i;
		}
	}

	private static bool IsOpen(TSeverData iData)
	{
		switch (CSystem.cLanguage)
		{
			case "HK": return iData.HK != 0;
			case "SC": return iData.SC != 0;
			case "EN": return iData.EN != 0;
			default: return iData.TW != 0;
		}
	}

	public void Free()
	{
		Destroy(gameObject);
	}

	/// <summary>
	/// Shows the list once the account is known (sent by name after the title bar is taken away).
	/// </summary>
	public void IDSetToSeverSelect()
	{
		Show();
		TLoginManager.Self.mUI.mNowUI = this;
		TLoginManager.Self.mUI.ShowTileNoBackBtn(TUITextManager.Self.GetUIText(cTitleTextID));
	}

	private void SeverBtnEvent(GameObject iBtn)
	{
		GSocket.Disconnect();
		GSocket.SetIPPort(mSeverAy[iBtn.GetComponent<MItem>().mIdx].IP, CSystem.sGamePort);
		GMsgLogin.Send_Login_Msg();
	}
}
