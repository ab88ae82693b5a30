/*
 * Plain data structs and two delegate types that have no behaviour of their own. Some structs hold
 * engine objects, and some nest each other, as TBaseType embeds TKeepData, TDSPVPType, TGangType
 * and arrays of other records. Being value types, a copy duplicates the scalar fields, but both
 * copies share each array or engine-object field as one reference. A default instance starts with
 * every array and string null and every number zero, so arrays must be allocated before use.
 */
using UnityEngine;

public struct AllFightSpeed
{
	public byte PvEFightSpeedIdx;
	public byte PvPFightSpeedIdx;
}

/// <summary>
/// Mixes scene references (the chat GameObject, its event listeners, text meshes and sprites) with
/// message data, so copying an entry leaves both copies pointing at the same scene objects.
/// </summary>
public struct ChatObjData
{
	public GameObject ChatObj;
	public UIEventListener PrivateChatEvent;
	public UIEventListener PrivateChatEventSys;
	public UIEventListener HandleFriendEvent;
	public TextMesh Speaker;
	public TextMesh ChatStr;
	public UISlicedSprite Background;
	public bool bNull;
	public uint ManID;
	public string PlayerName;
	public string Winner;
	public ushort ItemID;
	public eChatChannel Kind;
	public byte Mark;
	public int HeadPicID;
	public UISlicedSprite PlusIcon;
}

public struct DownloadSettingUI
{
	public bool NeedOpen;
}

public struct EReceipt
{
	public string txid;
	public string appid;
	public string signdata;
}

public struct PuzzlePetMoveData
{
	public byte mDest;
	public byte mSour;
}

public struct ScheduleNotification
{
	public int NotificationID;
	public bool FullEnergy;
}

public struct TArtMonsterPicData
{
	public string SoldierBody;
	public string SoldierPic;
}

public struct TAskFriendBaseData
{
	public int ManID;
	public WideChar16 Name;
	public ushort LV;
	public ushort MID;
	public byte MLV;
	public TDateTime LastT;
}

public struct TAudioDataType
{
	public string Name;
	public AudioClip Audio;
}

public struct TAwakeSkillData
{
	public int NpcID;
	public TOneAwakeSkill[] Skill;
	public byte[] Pic;
}

public struct TBaseFriendDataType
{
	public uint ManID;
	public TDateTime LastUT;
}

/// <summary>
/// Marked Serializable and full of arrays. Assigning one TBaseType to another shares every array,
/// so a write to ItemAy or FriendAy through one copy is seen through the other.
/// </summary>
[System.Serializable]
public struct TBaseType
{
	public TKeepData KeepData;
	public uint ManID;
	public WideChar16 Name;
	public byte[] GameMark;
	public ushort Energy;
	public byte MaxEnergy;
	public TDateTime CheckEnergyTime;
	public byte BEC;
	public ushort LeadPower;
	public ushort LV;
	public uint EXP;
	public uint FShip;
	public int Money;
	public int SMoney;
	public byte GBrand;
	public ushort Edicts;
	public uint Reputation;
	public byte[] UGEAy;
	public ushort MaxBoxNum;
	public TSaveItem[] ItemAy;
	public ushort MaxEBoxNum;
	public TSaveEItem[] EItemAy;
	public byte[] MtarialAy;
	public byte FightTeamIDX;
	public TTeamDataType2[] TeamDataAy;
	public ushort[] PvPTeam;
	public ushort[] PvPTeam2;
	public ushort[] PvPTeam3;
	public ushort[] DBattleTeam;
	public byte MaxFNum;
	public byte NowFNum;
	public TBaseFriendDataType[] FriendAy;
	public uint[] ASKFAy;
	public byte DFNum;
	public byte ByNUseNum;
	public byte ByFUseNum;
	public uint ByUseValue;
	public ushort NFID;
	public ushort NPID;
	public ushort NPID2;
	public byte NPNum;
	public ushort SPID;
	public ushort SPID2;
	public byte SPNum;
	public ushort HPID;
	public ushort HPID2;
	public byte HPNum;
	public TBonusPlaySaveData[] BPSAy;
	public byte[] BClearMK;
	public byte PvPCD;
	public byte RFCTN;
	public TDateTime BronTime;
	public ushort ADay;
	public byte CDay;
	public byte CDAy2;
	public byte MCDay;
	public byte[] BPMAy;
	public byte FGV;
	public byte[] FGMark;
	public byte[] PushMapTBoxMark;
	public byte YHSPNum;
	public byte[] DayMark;
	public int Diamond2;
	public TDateTime LoginGiftTime;
	public byte FCN;
	public int SportPT;
	public byte BPVPCHNum;
	public byte VipClearStageCD;
	public byte[] ClearStageAy;
	public byte WBCD;
	public byte[] GreetFlag;
	public ushort SFID;
	public byte[] RegardFlag;
	public byte GDNum2;
	public TDSPVPType DSPVP;
	public byte PvPTeamIDX;
	public uint ADay2;
	public byte GodCount;
	public TGangType Gang;
	public byte GBCHNum;
	public byte ATKLV;
	public byte RHPLV;
	public byte HPLV;
	public byte ENGLV;
	public byte OrgBCount;
	public ushort Badge;
	public ushort MKey;
	public ushort RubuMID;
}

/// <summary>
/// Serializable so it can be serialized as an element of TBaseType.BPSAy.
/// </summary>
[System.Serializable]
public struct TBonusPlaySaveData
{
	public int WID;
	public byte Count;
}

public struct TBossSkill
{
	public int ID;
	public int Chance;
}

public struct TBossSkillBlood
{
	public byte BloodChance;
}

public struct TBoxType
{
	public GameObject[] UIComAy;
	public Vector3[] PosAy;
	public Vector3 Scale;
}

/// <summary>
/// Twenty separate byte fields rather than an array, so there is no index to loop over; each slot
/// is read or written by its own name.
/// </summary>
public struct TCardPackageData
{
	public int DefineKind;
	public byte CardPackage_1;
	public byte CardPackage_2;
	public byte CardPackage_3;
	public byte CardPackage_4;
	public byte CardPackage_5;
	public byte CardPackage_6;
	public byte CardPackage_7;
	public byte CardPackage_8;
	public byte CardPackage_9;
	public byte CardPackage_10;
	public byte CardPackage_11;
	public byte CardPackage_12;
	public byte CardPackage_13;
	public byte CardPackage_14;
	public byte CardPackage_15;
	public byte CardPackage_16;
	public byte CardPackage_17;
	public byte CardPackage_18;
	public byte CardPackage_19;
	public byte CardPackage_20;
}

public struct TClearMLookData
{
	public TMissonTeamData[] TeamDataAy;
	public byte[] Tmp;
}

/// <summary>
/// Groups a two-dimensional table of TNetMessageProc, a byte buffer, and an array of TNetMsg with
/// two int positions, CmdHead and CmdTail.
/// </summary>
public struct TCommands
{
	/// <summary>
	/// A rectangular array: every first index has the same number of second-index slots.
	/// </summary>
	public TNetMessageProc[,] NetMsgProcs;
	public byte[] RecPacket;
	public TNetMsg[] Cmds;
	public int CmdHead;
	public int CmdTail;
	public int Who;
	public byte MsgNo;
	public byte SubNo;
}

/// <summary>
/// Generic two-argument predicate; what the bool means, such as equality or ordering, is left to
/// the method supplied.
/// </summary>
public delegate bool TCompareFunction<T>(T Item1, T Item2);

public struct TConsole
{
	public string mTime;
	public string Content;
}

public struct TCreateRole
{
	public string Name;
	public uint ManID;
	public byte Sex;
	public byte Feature;
	public byte PlayerKind;
}

/// <summary>
/// Embedded in TBaseType as DSPVP; its Combo array is shared between copies, like the arrays of its
/// owner.
/// </summary>
public struct TDSPVPType
{
	public uint PVPOrder;
	public byte CHN;
	public ushort BCHN;
	public ushort ComboDate;
	public ushort[] Combo;
}

/// <summary>
/// Both arguments are passed by ref, so a decoder can fill in the caller's TNetMsg and change or
/// replace the caller's ByteArray; the bool is its result.
/// </summary>
public delegate bool TDecodePacketProc(ref TNetMsg Cmd, ref ByteArray RecBuf);

public struct TDecomposeDataType
{
	public byte Num;
	public ushort[] IDXAy;
	public uint[] NoAy;
}

public struct TDecompressSet
{
	public bool IsDecompress;
	public bool IsFirstDownload;
	public int DecompressVer;
}

/// <summary>
/// Only strings and two byte fields; a default instance has every string null.
/// </summary>
public struct TDefineParamData
{
	public string TapjoyID;
	public string TapjoyKey;
	public string AcountSign;
	public string WebGift;
	public string SeverList;
	public string Money;
	public byte IsOpen;
	public string EvaluateID;
	public string SeverListV2;
	public string AcountSignIn;
	public string InstallWebPage;
	public byte IsPlayMoreOpen;
	public string PlayMoreUrl;
	public string AcountReset;
}

public struct TDragonCardData
{
	public int Index;
	public int Point;
	public int JewelCountTW;
	public int JewelCountHK;
	public int JewelCountCN;
}

public struct TEnergyItemData
{
	public string ItemName;
	public int Index;
	public int ReplyCount;
}

/// <summary>
/// Serializable together with TEventTouch, so an event and its TouchAy entries can be serialized as
/// one graph.
/// </summary>
[System.Serializable]
public struct TEvent
{
	public int ID;
	public bool IsClose;
	public byte Version;
	public int[] ValueAy;
	public TEventTouch[] TouchAy;
}

[System.Serializable]
public struct TEventTouch
{
	public byte TouchIndex;
	public byte TouchOrder;
	public byte TriggerType;
	public byte MissionDirective;
	/// <summary>
	/// Jagged arrays: each inner int array is allocated on its own, may differ in length and is
	/// null until set.
	/// </summary>
	public int[][] ConditionAy;
	public int[][] ResultAy;
	public int[][] AntiResultAy;
}

public struct TFaceTime
{
	public ushort ID;
	public ushort FaceID1;
	public float Time1;
	public ushort FaceID2;
	public float Time2;
}

public struct TFileAnimEvent
{
	public WideChar32 ID;
	public WideChar32 Sud;
}

public struct TFileAutoSportGiftC
{
	public int NeedPT;
	public int TextID;
	public byte Kind;
	public int[] ValueAy;
}

public struct TFileBaseGift
{
	public int SystemUIID;
	public int TextID;
	public byte Kind;
	public int[] ValueAy;
}

public struct TFileBonusData
{
	public int TitleID;
	public int ExplainID;
	public int RValue;
	public byte IKind;
	public byte SP;
	public byte SP2;
	public int IValue;
	public ushort MarkID;
}

public struct TFileBonusPrizeDataC
{
	public int ID;
	public byte RKind;
	public byte Num;
	public TFileBonusData[] ItemAy;
}

public struct TFileDMMonsterDataC
{
	public int ID;
	public TFileDMonsterDataC[] MDataAy;
}

public struct TFileDMPushMapMonsterC
{
	public int ID;
	public TFileDPushMapMonsterC[] MDataAy;
}

public struct TFileDMonsterDataC
{
	public ushort MID;
	public int ATK;
	public byte FAT;
	public byte ATR;
	public int HP;
	public int DEF;
	public int BMN;
	public ushort MN;
	public ushort EXP;
	public ushort IID;
	public byte ILV;
	public ushort WID;
	public TBossSkill[] BSK;
	public TBossSkillBlood[] BSKB;
}

public struct TFileDPushMapMonsterC
{
	public ushort MID;
	public int ATK;
	public ushort SKN;
	public byte SFR;
	public byte SRD;
	public ushort WSK;
	public byte WFR;
	public byte WSR;
	public int HP;
	public int REB;
	public int DEF;
	public ushort FMT;
	public byte FLV;
	public int BMN;
	public byte DAK;
	public ushort WID;
	public ushort DID;
}

public struct TFileEquipDataC
{
	public int ID;
	public int NameID;
	public byte StarLv;
	public byte Kind;
	public byte AKind;
	public byte Status;
	public byte ACSkill;
	public byte DKind;
	public byte IKind;
	public byte PKind;
	public ushort AValue;
	public WideChar32 MeshName;
	public WideChar32 LMeshName;
	public WideChar32 IconName;
	public byte AtkAnim;
	public int CID;
}
