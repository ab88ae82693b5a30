/*
 * Formation record read from data files: id, model, default tower, enhancement skill, two byte
 * stats and a TSubFormation array, laid out sequentially with 4-byte packing.
 */
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential, Pack=4)]
public struct TFileFormationDataC
{
    public ushort ID;                                  // 編號,對應人馬兵裝編號
    public byte GRP;                                  // 陣法模型
    public byte EME;                                  // 預設塔
    public ushort SKL;                                 // 陣法強化
    public byte ATC;                                 // 攻
    public byte HTC;                                   // 奶
    public TSubFormation[] SUB; // 特殊陣法
}
