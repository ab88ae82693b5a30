using UnityEngine;

/// <summary>
/// 怪物及裝備的能力值
/// </summary>
enum eEquipAttr
{
    /// <summary>
    /// Values start at 1; Length is 13, so an array sized by Length can be indexed by value with
    /// slot 0 unused.
    /// </summary>
    Atk = 1,    // 屬性為ATAK
    Hp = 2,     // 屬性為HP
    Heal = 3,   // 屬性為REBORN
    Def = 4,     // 屬性為DEF
    Miss = 5,        // 屬性為運氣.'亃'.
    Critical = 6,    // 屬性為重撃.'懟'.
    WoodDef = 7,     // 屬性為木の抵抗値
	FireDef = 8,     // 屬性為火の抵抗値
	WaterDef = 9,    // 屬性為水の抵抗値
	DarkDef = 10,    // 屬性為陰の抵抗値
	LightDef = 11,   // 屬性為陽の抵抗値
	Formation = 12,  // 屬性係人馬兵裝武將陣型
    /// <summary>
    /// Length must stay one more than the last attribute value.
    /// </summary>
    Length = 13,	// 屬性的數量
};
