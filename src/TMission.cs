/*
 * Serializable mission definition: id, title and outline text, kind, proper level, class, solve
 * limits, share, suggested time and a flag, followed by the step, prize and DelAy arrays.
 */
using System;
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential, Pack = 4), Serializable]
public struct TMission
{
    public ushort ID;
    public WideChar200 TitileTextID;        //任務抬頭文字編號    WideStringLen(TemplCMax200 - 1)
    public WideChar200 SchemeTextID;        //任務內文(大綱)文字編號    WideStringLen(TemplCMax200 - 1)    
    public byte Kind;                                   //任務種類
    public UInt16 ProperLevel;                      //適用等級    
    public byte MissionClass;                      //任務區別，像追查任務地一次，尋找失蹤人口
    public byte SolvableTimes;                      //可解題最大回數
    public UInt16 SolvableTimesID;                  //最大回數文字編號
    public int MissionShare;                            //任務配消佔比
    public int MissionSuggest;                          //任務建議時間
    public UInt16 Flag;

    /// <summary>
    /// These three arrays have no MarshalAs size, so their lengths come from wherever they are
    /// filled. DelAy uses the same TMissionPrize type as PrizeAy.
    /// </summary>
    public TMissionStep[] StepAy;   //Size = c_MaxMissionStep
    public TMissionPrize[] PrizeAy; //Size = c_MaxMissionPrize
    public TMissionPrize[] DelAy;   //Size = c_MaxMissionPrize
};
