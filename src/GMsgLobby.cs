using UnityEngine;

/// <summary>
/// Who is in the lobby with the player, group 15. EnterMap (15, 1): the client tells the map it shows (byte,
/// eMap); the reply carries the players on that map, the client's own too (JSON TPlayerData[]).
/// The server's pushes about the others on the client's map: PlayerIn (15, 2) one came (JSON TPlayerData);
/// PlayerOut (15, 3) one left (DWord id); PlayerMove (15, 4) one walks (DWord id, JSON float[3] position,
/// byte floor); StatusIcon (15, 5) one's status light (DWord id, byte status, 0 none); ChangeSoldier (15, 6)
/// one shows another leader (JSON TPlayerData); Weather (15, 7) the system's weather (byte, eWeatherParticle, 0
/// none), sent before the EnterMap reply.
/// </summary>
public static class GMsgLobby
{
	public const byte cMsgNo = 15;
	public const byte cEnterMap = 1;
	public const byte cPlayerIn = 2;
	public const byte cPlayerOut = 3;
	public const byte cPlayerMove = 4;
	public const byte cStatusIcon = 5;
	public const byte cChangeSoldier = 6;
	public const byte cWeather = 7;

	// An enter-map request waits for its player list (MLobbyMap.ChangeMap builds the NPCs after it).
	public static bool sWaitPlayers;

	public static void Send_EnterMap_Msg(eMap iMap)
	{
		sWaitPlayers = true;
		TConnectManager.Self.Open();
		GSocket.Clear();
		TPacket.PushByte((byte)iMap);
		GSocket.SendMsg(cMsgNo, cEnterMap);
	}

	public static void Rec_EnterMap_Msg(ref TNetMsg iMsg)
	{
		TConnectManager.Self.Open(false);
		GPlayersData.mPlayerAy.Clear();
		GPlayersData.mPlayerAy.AddRange(iMsg.GetMsgToJsonType<TPlayerData[]>(true));
		sWaitPlayers = false;
	}

	public static void Rec_PlayerIn_Msg(ref TNetMsg iMsg)
	{
		TPlayerData aPlayer = iMsg.GetMsgToJsonType<TPlayerData>(true);
		Forget(aPlayer.MainID);
		GPlayersData.mPlayerAy.Add(aPlayer);
		if (MNpcManager.Self != null)
			MNpcManager.Self.CreatPlayer(aPlayer.MainID, aPlayer.Name, aPlayer.SoldierID, aPlayer.WeaponID, aPlayer.FCard);
	}

	/// <summary>
	/// The player is taken off the list first, so that RemovePlayer, which brings in one listed player
	/// without a role, does not bring him back.
	/// </summary>
	public static void Rec_PlayerOut_Msg(ref TNetMsg iMsg)
	{
		uint aID = iMsg.GetMsgToDWord();
		Forget(aID);
		if (MNpcManager.Self != null)
			MNpcManager.Self.RemovePlayer(aID);
	}

	public static void Rec_PlayerMove_Msg(ref TNetMsg iMsg)
	{
		uint aID = iMsg.GetMsgToDWord();
		float[] aPos = iMsg.GetMsgToJsonType<float[]>(true);
		byte aFloor = iMsg.GetMsgToByte();
		if (MNpcManager.Self != null)
			MNpcManager.Self.PlayerMove(aID, new Vector3(aPos[0], aPos[1], aPos[2]), aFloor);
	}

	public static void Rec_StatusIcon_Msg(ref TNetMsg iMsg)
	{
		uint aID = iMsg.GetMsgToDWord();
		byte aStatus = iMsg.GetMsgToByte();
		if (MNpcManager.Self != null)
			MNpcManager.Self.SetStatusIcon(aID, aStatus);
	}

	/// <summary>
	/// The list keeps the new leader for roles built later; a role built or queued changes its model.
	/// </summary>
	public static void Rec_ChangeSoldier_Msg(ref TNetMsg iMsg)
	{
		TPlayerData aPlayer = iMsg.GetMsgToJsonType<TPlayerData>(true);
		for (int i = 0; i < GPlayersData.mPlayerAy.Count; i++)
		{
			if (GPlayersData.mPlayerAy[i].MainID == aPlayer.MainID)
			{
				aPlayer.Status = GPlayersData.mPlayerAy[i].Status;
				GPlayersData.mPlayerAy[i] = aPlayer;
			}
		}
		if (MNpcManager.Self != null)
			MNpcManager.Self.ChangeSoldierMode(aPlayer.MainID, aPlayer.SoldierID, aPlayer.WeaponID, aPlayer.FCard);
	}

	private static void Forget(uint iID)
	{
		GPlayersData.mPlayerAy.RemoveAll(x => x.MainID == iID);
	}

	/// <summary>
	/// At lobby entry the weather shows once its effects are loaded (MParticle.Finish); on a later map it
	/// changes at once.
	/// </summary>
	public static void Rec_Weather_Msg(ref TNetMsg iMsg)
	{
		MParticle.mWeather = iMsg.GetMsgToByte();
		if (TParticleMgr.Self != null)
			TParticleMgr.Self.mParticleUI.TextSetParticle((eWeatherParticle)MParticle.mWeather);
	}
}
