using System;

/// <summary>
/// Stage id with nested monster type groups.
/// </summary>
public struct TMissonResultType
{
    public Int32 ID;    	//關卡編號
    public byte Bonus;  	//獲得數量有浮動
    public TMRMonsterType2[] DataAy;//Size = c_MaxMRMonsterK	//是需求裝備還是兵士
};
