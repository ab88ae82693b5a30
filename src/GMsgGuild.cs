using UnityEngine;

/// <summary>
/// Guild messages, group cMsgNo (7).
/// (7,1) GuildBuild. Request: byte op (1 contribute to a building, 2 upgrade it; only the chairman), byte building
///   (eBuildingKind). Reply: byte op, byte building, byte result (1 done, 0 refused), int money, dword diamonds
///   (the player's, after the cost), JSON TGangDataType (the guild after it); when done, op 1: byte the player's
///   contribution count (OrgBCount), int the building's progress; op 2: byte the building's new level.
/// (7,2) GuildData. Request: nothing. Reply: JSON TGangDataType, then the buildings' progress, int each:
///   weapon, pharmacy, military, wine.
/// </summary>
public static class GMsgGuild
{
	public const byte cMsgNo = 7;
	public const byte cGuildBuild = 1;
	public const byte cGuildData = 2;

	// A guild data request waits for its reply (the building menu opens after it).
	public static bool sWaitGuildData;

	public static void Send_GuildBuild_Msg(byte iOp, byte iBuilding)
	{
		TConnectManager.Self.Open();
		GSocket.Clear();
		TPacket.PushByte(iOp);
		TPacket.PushByte(iBuilding);
		GSocket.SendMsg(cMsgNo, cGuildBuild);
	}

	public static void Send_GuildData_Msg()
	{
		sWaitGuildData = true;
		TConnectManager.Self.Open();
		GSocket.Clear();
		GSocket.SendMsg(cMsgNo, cGuildData);
	}

	/// <summary>
	/// The player's money and diamonds and the guild are taken first, so the building screen refreshes from them.
	/// </summary>
	public static void Rec_GuildBuild_Msg(ref TNetMsg iMsg)
	{
		TConnectManager.Self.Open(false);
		byte aOp = iMsg.GetMsgToByte();
		eBuildingKind aKind = (eBuildingKind)iMsg.GetMsgToByte();
		byte aResult = iMsg.GetMsgToByte();
		GManData.mPlayer.Money = iMsg.GetMsgToInt();
		GManData.mPlayer.KeepData.Diamond = iMsg.GetMsgToDWord();
		GManData.GuildData = iMsg.GetMsgToJsonType<TGangDataType>(true);
		if (aResult != 1)
		{
			Debug.Log("Rec_GuildBuild_Msg refused: op " + aOp + " building " + aKind);
			return;
		}
		MGuildBuildDevelopUI aUI = TGuildBuildDevelopManager.Self.mUI;
		if (aOp == 1)
		{
			byte aCount = iMsg.GetMsgToByte();
			aUI.BuildSeccess(aKind, aCount, iMsg.GetMsgToInt());
		}
		else
			aUI.DevelopSeccess(aKind, iMsg.GetMsgToByte());
	}

	public static void Rec_GuildData_Msg(ref TNetMsg iMsg)
	{
		TConnectManager.Self.Open(false);
		GManData.GuildData = iMsg.GetMsgToJsonType<TGangDataType>(true);
		MGuildBuildDevelopUI.mWeaponExp = iMsg.GetMsgToInt();
		MGuildBuildDevelopUI.mPharmacyExp = iMsg.GetMsgToInt();
		MGuildBuildDevelopUI.mMilitaryExp = iMsg.GetMsgToInt();
		MGuildBuildDevelopUI.mWineExp = iMsg.GetMsgToInt();
		sWaitGuildData = false;
	}
}
