/*
 * Soldier book entry: table order, serial ids, a group from 0 to 7, a display path value, an alpha
 * from 0 to 1 and its icon.
 */
using System;
using UnityEngine;

public struct TSoldierBook
{
    public Int32 Number;     	//按照表格順序編號
    public Int32 ID;          	//對應流水編號
    public Int32 MCN;       	//對應到我的部隊的流水編號
    public Int32 Group;       	//種類 0~7
    public Int32 ShowPic;		//對應到可以andle的角色路來瀏覽路徑走
    public Single Alpha;      	//亮度調整 0~1
    public GameObject Icon;
}
