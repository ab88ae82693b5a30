using System;

/// <summary>
/// 15青山 劇情專用
/// </summary>
[Serializable]
public struct TSpeak
{
    /// <summary>
    /// Speaker and Mode values follow the listed codes; Action ranges over the full byte.
    /// </summary>
    public byte Speaker;	//發話角色1:主腳色2:我方角色3:敵方角色(
    public byte Action;     //角色動作 0~255(依文件自訂)
    public byte Mode;		//文字TYPE0:正常1:表情
    public String Text;		//對話內容
}
