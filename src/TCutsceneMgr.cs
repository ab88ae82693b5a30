using UnityEngine;

/// <summary>
/// The cut-scenes of the login map, played by mCutsceneUI: the intro before the role choice and each lord's
/// scene when the lord is touched.
/// </summary>
public class TCutsceneMgr
{
	public static TCutsceneMgr Self;
	public MCutsceneUI mCutsceneUI;

	public static void Init()
	{
		if (Self != null) return;
		Self = new TCutsceneMgr();
		Self.mCutsceneUI = new GameObject("Cutscene").AddComponent<MCutsceneUI>();
	}

	public void StartCutscene(TCutsceneType iType)
	{
		mCutsceneUI.Play(iType);
	}
}
