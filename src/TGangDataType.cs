using System;

/// <summary>
/// Guild data. The apply arrays run in parallel: one index must refer to the same applicant in
/// every one of them.
/// </summary>
public struct TGangDataType
{
    //公會ID
    public ushort ID;
    //公會等級
    public byte LV;
    // 公會名稱
    public WideChar16 Name; // [WideStringLen(15)]
    // 公會宣言
    public WideChar100 Manifesto; // [WideStringLen(99)]
    // 公會佈告欄
    public WideChar200 Billboard; // [WideStringLen(199)]
    //公會腐敗天數
    public byte LowMemDay;
    //解散天數
    public byte DismissDay;
    //成員類型
    public TMemberType[] Member;
    //申請玩家ID
    public int[] ApplyManID;
    //申請玩家名稱
    public String[] ApplyName;
    //申請玩家等級
    public ushort[] ApplyLevel;
    //申請玩家身上目前使用的怪物
    public TFMonsterData[] ApplyMData;
    //申請時間
    public TDateTime[] ApplyDateTime;
    //公會倉庫糧食
    public int Granary;
    //公會貢獻度
    public int Contribution;
    //會長ID
    public int ChairManID;
}
