/*
 * Loads the sort-and-filter list bundle once and builds its UI inside a new SortFilter holder
 * under the 2D anchor. Init waits a frame, creates the instance and starts the load. FinishData
 * builds the UI, which stays inactive. Free destroys the holder, releases the atlas and bundle,
 * and clears the instance.
 */
using System;
using System.Collections;
using UnityEngine;

public class TSoldierFilterManager
{
	public static TSoldierFilterManager Self;

	public MSoldierFilterUI mUI;

	public TSoldierFilterManager()
	{
		// The constructor assigns Self itself, so every new instance replaces the shared one.
		TSoldierFilterManager.Self = this;
	}

	public static IEnumerator Init()
	{
		yield return true;

		if (TSoldierFilterManager.Self != null)
		{
			yield break;
		}

		TSoldierFilterManager.Self = new TSoldierFilterManager();
		yield return MGameSys.Self.StartCoroutine(GAssetDLoad.LoadAsset(CBundle.ArrayList, TSoldierFilterManager.Self.FinishData));
	}

	public static IEnumerator Free()
	{
		if (TSoldierFilterManager.Self == null)
		{
			yield break;
		}

		yield return true;
		// The UI's parent is the SortFilter holder, so the holder is destroyed here. Unity defers
		// destruction to the end of the frame, so the calls below can still reach the UI.
		GameObject.Destroy(TSoldierFilterManager.Self.mUI.transform.parent.gameObject);
		TSoldierFilterManager.Self.mUI.RemoveParent();
		GAltasManger.FreeAltasBundle(TSoldierFilterManager.Self.mUI.gameObject);
		GAssetDLoad.FreeBundle(CBundle.ArrayList);

		TSoldierFilterManager.Self.mUI.Free();
		TSoldierFilterManager.Self = null;
	}

	private IEnumerator FinishData(UnityEngine.Object[] iBundle)
	{
		yield return true;
        GameObject aSortFilterObj = new GameObject("SortFilter");
        MGameSys.Self.Anchor2D.AddChild(aSortFilterObj);
        aSortFilterObj.LocalScale(Vector3.one);
        aSortFilterObj.LocalPostion(new Vector3(0, -50, -300));

        GameObject aObj = iBundle.Build("ArrayList", "ArrayList");
		this.mUI = aObj.AddComponent<MSoldierFilterUI>();
		this.mUI.transform.Translate(1000f, 0f, 0f);
		yield return MGameSys.Self.StartCoroutine(GAltasManger.PlugBackAlta(aObj));
		this.mUI.gameObject.SetActive(false);
		this.mUI.transform.Translate(-1000f, 0f, 0f);
        aSortFilterObj.AddChild(this.mUI.gameObject);
        this.mUI.LocalScale(Vector3.one);
		this.mUI.Init();
    }

}
