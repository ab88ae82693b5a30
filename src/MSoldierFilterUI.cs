using UnityEngine;

/// <summary>
/// The soldier filter, shown over the soldier list: Filter0 shows all the soldiers, Filter1-5 those of one
/// element (green, fire, water, dark, light); CloseBtn leaves the filter as it is.
/// </summary>
public class MSoldierFilterUI : MBaseUI
{
	// Filter buttons: all, then the elements 1-5.
	private const int cFilterNum = 6;

	public void Init()
	{
		for (int i = 0; i < cFilterNum; i++)
			SetBtn("Filter" + i, "FilterEvent").gameObject.AddComponent<MItem>().mIdx = i;
		SetBtn("CloseBtn", "UnShow");
	}

	private void FilterEvent(GameObject iObj)
	{
		TSoldierListManager.Self.mUI.SetFilter(iObj.GetComponent<MItem>().mIdx);
		UnShow();
	}

	public void Free()
	{
		Destroy(gameObject);
	}
}
