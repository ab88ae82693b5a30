using System.Xml.Serialization;
using UnityEngine;
using ICSharpCode.SharpZipLib.Zip;

public struct TMarkDataType
{
	public byte[]	DataAy;

	public TMarkDataType( bool iCheck )
	{
		// Holds 125 bytes of flag storage; the parameter only exists so a struct constructor can
		// be declared.
		DataAy = new byte[ 125 ];
	}
}



public static class GGameMark
{
    private const string cSaveKey = "GameMark";   //++ 存讀時的KEY

	private static TMarkDataType    mData;     //++ 當前數據表

	//============================ 被動行為 ====================================
	static GGameMark(){
		mData = XmlSaveLoad<TMarkDataType>.LoadXmlFromPlayerPrefs ( cSaveKey );
		if ( mData.DataAy == null ){
            mData = new TMarkDataType ( true );
        }
    }

    public static void Save() {
		XmlSaveLoad<TMarkDataType>.SaveXMLToPlayerPrefs ( mData, cSaveKey );
	}


	//============================ 主動行為 ====================================
	/// <summary>
	/// 獲取某特定標記.
	/// </summary>
	/// <param name="iID">I.</param>
    public static bool Get( EGameMark iID ) {
        return GMark.Is ( mData.DataAy, (int)iID );
	}

	/// <summary>
	/// 設定某特定標記.
	/// </summary>
	/// <param name="iID">I.</param>
	/// <param name="iCheck">If set to <c>true</c> i check.</param>
	public static void Set( EGameMark iID, bool iCheck, bool iIsSave ){
        // Changes flags only in memory unless iIsSave is true, so callers setting several flags
        // can save once at the end.
        GMark.Is ( ref mData.DataAy, (int)iID, iCheck );

		if (iIsSave){
			Save ();
		}
	}
}

#region 【遊戲繫 I/O Data Set】
/// <summary>
/// 遊戲繫資料.
/// </summary>
public struct TGameSysDataType {
    public byte mQuality;             //-- 遊戲視覺品質-- 0:差, 1:中, 2:良, 3:優, 4:極, 255:
    public byte[] Att;                  //-- 特殊屬性陣列

    public TGameSysDataType( bool iCheck ){
        // 255 marks the quality as not yet chosen, outside the 0 to 4 range.
        mQuality = 255;             //-- 遊戲視覺品質-- 0:差, 1:中, 2:良, 3:優, 4:極, 255:
        Att = new byte[124];
    }
}

/// <summary>
/// 遊戲繫資料讀寫.
/// </summary>
public static class GGameSysData {
    private const string cSaveKey   = "GameSysData";   //++ 存讀時的KEY

	public static TGameSysDataType  mData;          //-- 當前資料

    static GGameSysData() {
        mData = XmlSaveLoad<TGameSysDataType>.LoadXmlFromPlayerPrefs( cSaveKey );

		// A null Att array means the loaded data is unusable, so defaults replace it.
		if ( mData.Att == null ){
            mData = new TGameSysDataType( true );
		}
	}
	
	public static void Save() 
	{
        XmlSaveLoad<TGameSysDataType>.SaveXMLToPlayerPrefs( mData, cSaveKey );
	}
}
#endregion
