using System.Collections;

// TEMPORARY, delete when the other parts of issue 9 land: compile-only stand-ins for the screens the friend
// help returns to or goes on to, which other helpers bring in at the same time (the first commit's
// TWarConfirmManager/MWarConfirmUI and TCityManager/MCityUI, still on the csproj's Compile Remove list, and
// the missing TLubuWarManager/MLubuWarUI). Only the members MFriendHelpUI and TFriendHelpManager name; the war
// confirm is never loaded here (Self stays null), so the friend help stops at its door.

/// <summary>Stand-in for the first commit's TWarConfirmManager (TWarConfirmManager.cs).</summary>
public class TWarConfirmManager
{
	public static TWarConfirmManager Self;
	public MWarConfirmUI mUI;

	public static IEnumerator Init() { yield break; }
}

/// <summary>Stand-in for the first commit's MWarConfirmUI (MWarConfirmUI.cs).</summary>
public class MWarConfirmUI : MBaseUI
{
	public IEnumerator SetFriendSoldier(TFMonsterInfoData iData)
	{
		GManData.mHelpFriendSoldier = iData;
		yield break;
	}
}

/// <summary>Stand-in for the first commit's TCityManager (TCityManager.cs).</summary>
public class TCityManager
{
	public static TCityManager Self;
	public MCityUI mUI;
}

/// <summary>Stand-in for the first commit's MCityUI (MCityUI.cs).</summary>
public class MCityUI : MBaseUI
{
}

/// <summary>Stand-in for the Lubu war screen's manager.</summary>
public class TLubuWarManager
{
	public static TLubuWarManager Self;
	public MLubuWarUI mUI;
}

/// <summary>Stand-in for the Lubu war screen.</summary>
public class MLubuWarUI : MBaseUI
{
	public int StageIndex;
}
