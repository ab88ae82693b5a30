using System.Collections;
using UnityEngine;

/// <summary>
/// The lobby's 3D map: which map is shown (sNowMapState) and its ground, built from the map's package
/// ("Map" + the map's name) on a map change; then the server tells who is on the map and the NPCs
/// (MNpcManager) are rebuilt for it. When the lobby goes (TMainUIManger.Free), its NPCs go with it.
/// </summary>
public class MLobbyMap : MonoBehaviour
{
	public static MLobbyMap Self;
	public static eMap sNowMapState = eMap.Normal;

	public GameObject mMapObj;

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
		sNowMapState = iMap;
		BundleInfoType aBundle = new BundleInfoType("Map" + iMap);
		yield return MGameSys.Self.StartCoroutine(GAssetDLoad.LoadAsset(aBundle, FinishData));
		GAssetDLoad.FreeBundle(aBundle);

		GMsgLobby.Send_EnterMap_Msg(iMap);
		while (GMsgLobby.sWaitPlayers)
			yield return null;
		if (MNpcManager.Self != null)
			yield return MNpcManager.Self.StartCoroutine(MNpcManager.Self.ChangeNpc());
	}

	private IEnumerator FinishData(Object[] iBundle)
	{
		yield return true;
		mMapObj = iBundle.Build("Map" + sNowMapState, "Map" + sNowMapState);
		gameObject.AddChild(mMapObj);
	}
}
