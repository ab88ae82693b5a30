using System.Collections;
using UnityEngine;

/// <summary>
/// The lobby's 3D map: which map is shown (sNowMapState) and its ground, built from the map's package
/// ("Map" + the map's name) on a map change (the guild's maps after the guild's data); then the server tells
/// who is on the map and the NPCs (MNpcManager) are rebuilt for it. When the lobby goes (TMainUIManger.Free), its
/// NPCs go with it.
/// </summary>
public class MLobbyMap : MonoBehaviour
{
	public static MLobbyMap Self;
	public static eMap sNowMapState = eMap.Normal;
	// The map shown before the last change (the PVP screen's way back leaves the castle map for it).
	public static eMap sLastMapState = eMap.Normal;

	public GameObject mMapObj;
	// The guild buildings' models on the guild map, by eBuildingKind.
	private GameObject[] mBuildingAy = new GameObject[5];

	void Awake()
	{
		Self = this;
	}

	void OnDestroy()
	{
		if (MNpcManager.Self != null)
			MGameSys.DoStartCoroutine(MNpcManager.Free());
	}

	/// <summary>
	/// Leaves the map shown and builds iMap's. At lobby entry the NPC manager does not exist yet:
	/// MNpcManager.Init builds the NPCs after this, from the players the server reported.
	/// </summary>
	public IEnumerator ChangeMap(eMap iMap)
	{
		if (mMapObj != null)
			Destroy(mMapObj);
		sLastMapState = sNowMapState;
		sNowMapState = iMap;
		BundleInfoType aBundle = new BundleInfoType("Map" + iMap);
		yield return MGameSys.Self.StartCoroutine(GAssetDLoad.LoadAsset(aBundle, FinishData));
		GAssetDLoad.FreeBundle(aBundle);
		// The guild's maps build its members (and the guild boss screen its chairman's button): the guild first.
		if (iMap == eMap.Guild || iMap == eMap.GuildBoss)
		{
			GMsgGuild.Send_GuildData_Msg();
			while (GMsgGuild.sWaitGuildData)
				yield return null;
		}
		if (iMap == eMap.Guild)
		{
			for (eBuildingKind aKind = eBuildingKind.Weapon; aKind <= eBuildingKind.Wine; aKind++)
				yield return StartCoroutine(BuildGuildBuildings(aKind));
		}

		GMsgLobby.Send_EnterMap_Msg(iMap);
		while (GMsgLobby.sWaitPlayers)
			yield return null;
		if (MNpcManager.Self != null)
			yield return MNpcManager.Self.StartCoroutine(MNpcManager.Self.ChangeNpc());
	}

	/// <summary>
	/// The guild map's model of a guild building at its level, in place of the one shown before: the model of the
	/// level's package (none at level 0) under the map's spot for it (Building/kind).
	/// </summary>
	public IEnumerator BuildGuildBuildings(eBuildingKind iKind)
	{
		if (sNowMapState != eMap.Guild || mMapObj == null)
			yield break;
		if (mBuildingAy[(int)iKind] != null)
			Destroy(mBuildingAy[(int)iKind]);
		mBuildingAy[(int)iKind] = null;
		string aName = GManData.GetGuildBuildingBundleName(iKind);
		if (aName == string.Empty)
			yield break;
		yield return StartCoroutine(PuzzleConst.LoadRoom(aName));
		if (PuzzleConst.mBundleRoom == null)
			yield break;
		mBuildingAy[(int)iKind] = GBuild.BuildGameObject(PuzzleConst.mBundleRoom);
		PuzzleConst.mBundleRoom = null;
		mMapObj.FindChild("Building/" + iKind).gameObject.AddChild(mBuildingAy[(int)iKind]);
	}

	private IEnumerator FinishData(Object[] iBundle)
	{
		yield return true;
		mMapObj = iBundle.Build("Map" + sNowMapState, "Map" + sNowMapState);
		gameObject.AddChild(mMapObj);
	}
}
