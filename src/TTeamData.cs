/*
 * Holds five soldier IDs and five child GameObjects named Soldier0 to Soldier4 under the given
 * parent. Each child is scaled to one, tagged with MItem index 0 to 4 and placed in one row at y
 * about 78.8.
 */
using UnityEngine;

public struct TTeamData
{
	public int[] IDAy;
	public GameObject[] SoldierAy;

	public TTeamData(GameObject aObj)
	{
		IDAy = new int[5];
		SoldierAy = new GameObject[5];
		for (int i = 0; i < SoldierAy.Length; ++i)
		{
			SoldierAy[i] = new GameObject("Soldier" + i);
			aObj.AddChild(SoldierAy[i]);
			SoldierAy[i].LocalScale(Vector3.one);
			SoldierAy[i].AddComponent<MItem>().mIdx = i;
		}
		SoldierAy[0].LocalPostion(new Vector3(-259.5309f, 78.80095f, 0));
		SoldierAy[1].LocalPostion(new Vector3(-126.6393f, 78.80095f, 0));
		SoldierAy[2].LocalPostion(new Vector3(-9.407356f, 78.80095f, 0));
		SoldierAy[3].LocalPostion(new Vector3(108.4f, 78.80095f, 0));
		SoldierAy[4].LocalPostion(new Vector3(225.4f, 78.80095f, 0));
	}
}
