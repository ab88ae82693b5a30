/*
 * Builds a fixed registry of named BundleInfoType instances that the rest of the program reaches
 * through CBundle's static fields instead of writing the name strings inline. Every entry is
 * created once by the type's static initializer, in the order the fields appear, before any field
 * of the class is first read. Most entries pass only a name. A few also pass a
 * BundleInfoType.enumUseType value of Scene or Global, and the one-argument entries take whatever
 * the BundleInfoType constructor applies by default. Nothing here looks entries up or changes
 * them; callers share the same references.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// Declared static, so it has no instances and no instance members. Because every field is
/// readonly, a reference can't be swapped after initialization, though the BundleInfoType objects
/// themselves are as mutable as that type allows. If any constructor call below throws, the runtime
/// wraps it in TypeInitializationException, and every later access to CBundle fails the same way
/// for the life of the application domain.
/// </summary>
static class CBundle
{
    /// <summary>
    /// Callers compile against the field names, while the string is what reaches BundleInfoType.
    /// The two are independent: renaming a field never changes its string, and editing a string
    /// never breaks a caller at compile time.
    /// </summary>
    public static readonly BundleInfoType GameLoad = new BundleInfoType("GameLoad");
    public static readonly BundleInfoType InstallMode = new BundleInfoType("InstallMode");
    public static readonly BundleInfoType LoadInfo = new BundleInfoType("LoadInfo");

    /// <summary>
    /// Here the field name and the string differ by a suffix. Code writes CBundle.LoginMenu and
    /// gets the instance built from the suffixed string, so pointing the field at another suffix is
    /// a one-line change that callers don't see.
    /// </summary>
    public static readonly BundleInfoType LoginMenu = new BundleInfoType("LoginMenu_4");
    public static readonly BundleInfoType DownloadTip = new BundleInfoType("DownloadTip");
    public static readonly BundleInfoType IDInput = new BundleInfoType("IDInput");
    public static readonly BundleInfoType IDSelect = new BundleInfoType("IDSelect");
    /// <summary>
    /// This follows the LoginMenu pattern: the suffix lives only in the string, so callers stay on
    /// CBundle.IDBind whichever suffixed name is passed.
    /// </summary>
    public static readonly BundleInfoType IDBind = new BundleInfoType("IDBind_2");
    /// <summary>
    /// AgreePage maps to a longer string than its field name, so the string it holds can't be
    /// rebuilt from the field name.
    /// </summary>
    public static readonly BundleInfoType AgreePage = new BundleInfoType("AgreePageKR");
    public static readonly BundleInfoType IDSet = new BundleInfoType("IDSet");
    public static readonly BundleInfoType IndexServer = new BundleInfoType("IndexServer");
    public static readonly BundleInfoType ServerSelect = new BundleInfoType("ServerSelect");
    public static readonly BundleInfoType SortInfo = new BundleInfoType("SortInfo");
    public static readonly BundleInfoType SelectBtn = new BundleInfoType("SelectBtn");
    public static readonly BundleInfoType PlayerName = new BundleInfoType("PlayerName");
    public static readonly BundleInfoType Charactor = new BundleInfoType("Charactor");

    /// <summary>
    /// Unlike LoginMenu and IDBind, MainMenu_1 and PVPTeamBuild_2 keep the suffix in the field name
    /// too. Changing the suffix here means renaming the field and every caller along with it.
    /// </summary>
    public static readonly BundleInfoType MainMenu_1 = new BundleInfoType("MainMenu_1");
    public static readonly BundleInfoType Page1 = new BundleInfoType("Page1");
    public static readonly BundleInfoType MainWar = new BundleInfoType("MainWar");
    public static readonly BundleInfoType SecondWar = new BundleInfoType("SecondWar");
    public static readonly BundleInfoType SoldierHelp = new BundleInfoType("SoldierHelp");
    public static readonly BundleInfoType FriendSelect = new BundleInfoType("FriendSelect");
    public static readonly BundleInfoType WarConfirm = new BundleInfoType("WarConfirm");
    public static readonly BundleInfoType ClearReward = new BundleInfoType("ClearReward");
    public static readonly BundleInfoType Soldier = new BundleInfoType("Soldier");
    public static readonly BundleInfoType SoldierList = new BundleInfoType("SoldierList");
    public static readonly BundleInfoType TeamBuild = new BundleInfoType("TeamBuild");
    public static readonly BundleInfoType PVPTeamBuild_2 = new BundleInfoType("PVPTeamBuild_2");
    /// <summary>
    /// SoldierInfo hides its string's suffix behind a plain field name, as SoldierInfoList does
    /// further down.
    /// </summary>
    public static readonly BundleInfoType SoldierInfo = new BundleInfoType("SoldierInfo_2");
    public static readonly BundleInfoType SellSoldier = new BundleInfoType("SellSoldier");


    /// <summary>
    /// PowerMix is the first entry to pass an explicit use type. With Scene, it no longer takes the
    /// one-argument default that the entries above get.
    /// </summary>
    public static readonly BundleInfoType PowerMix = new BundleInfoType("PowerMix" , BundleInfoType.enumUseType.Scene);
    /// <summary>
    /// MixAnimation, MixAnimation_T and MixAnimation_F are three separate instances with three
    /// different settings: Global, the constructor default, and Scene. Changing the use type of one
    /// leaves the other two as they are.
    /// </summary>
    public static readonly BundleInfoType MixAnimation = new BundleInfoType("MixAnimation" , BundleInfoType.enumUseType.Global);
    public static readonly BundleInfoType MixAnimation_T = new BundleInfoType("MixAnimation_T");
    public static readonly BundleInfoType MixAnimation_F = new BundleInfoType("MixAnimation_F" , BundleInfoType.enumUseType.Scene);
    /// <summary>
    /// AddHelpFriend and FriendMail pass Global explicitly, as MixAnimation does. Together with
    /// Data further down, they are the four entries that choose Global.
    /// </summary>
    public static readonly BundleInfoType AddHelpFriend = new BundleInfoType("AddHelpFriend" , BundleInfoType.enumUseType.Global);
    /// <summary>
    /// FriendMenu is backed by a shorter string; the field name adds a word that the string lacks.
    /// </summary>
    public static readonly BundleInfoType FriendMenu = new BundleInfoType("Friend");
    public static readonly BundleInfoType ShowCode = new BundleInfoType("ShowCode");
    public static readonly BundleInfoType Reset = new BundleInfoType("Reset");
    public static readonly BundleInfoType FriendMail = new BundleInfoType("FriendMail" , BundleInfoType.enumUseType.Global);
    public static readonly BundleInfoType FriendSearch = new BundleInfoType("FriendSearch");
    public static readonly BundleInfoType FriendSearchEnd = new BundleInfoType("FriendSearchEnd");
    public static readonly BundleInfoType FriendList = new BundleInfoType("FriendList");
    public static readonly BundleInfoType MixEnd = new BundleInfoType("MixEnd");
	/// <summary>
	/// Kacha_4 carries its suffix in the field name, while KachaOpen below keeps a plain field over
	/// a suffixed string.
	/// </summary>
	public static readonly BundleInfoType Kacha_4 = new BundleInfoType("Kacha_4");
    public static readonly BundleInfoType Award = new BundleInfoType("Award");
    public static readonly BundleInfoType PowerMixPro = new BundleInfoType("PowerMixPro");
    public static readonly BundleInfoType SoldierToolInfo = new BundleInfoType("SoldierToolInfo");
    public static readonly BundleInfoType JewelStore = new BundleInfoType("JewelStore");
    public static readonly BundleInfoType Store = new BundleInfoType("Store");
    public static readonly BundleInfoType VipInfo = new BundleInfoType("VipInfo");
    public static readonly BundleInfoType ChatPage = new BundleInfoType("ChatPage");
    public static readonly BundleInfoType ChatUnlock = new BundleInfoType("ChatUnlock");
    public static readonly BundleInfoType SoldierInfoList = new BundleInfoType("SoldierInfoList_2");
    public static readonly BundleInfoType KachaLobby = new BundleInfoType("KachaLobby");
	public static readonly BundleInfoType KachaOpen = new BundleInfoType("KachaOpen_2");
    public static readonly BundleInfoType SoldierBook = new BundleInfoType("SoldierBook");
    public static readonly BundleInfoType TeachPage = new BundleInfoType("TeachPage");
    public static readonly BundleInfoType STAInfo = new BundleInfoType("STAInfo");
    public static readonly BundleInfoType WarPrize = new BundleInfoType("WarPrize");
    public static readonly BundleInfoType WarPrizeDetail = new BundleInfoType("WarPrizeDetail");
    public static readonly BundleInfoType WarPrizeEnd = new BundleInfoType("WarPrizeEnd");
    public static readonly BundleInfoType HowToPlay = new BundleInfoType("HowToPlay");
    public static readonly BundleInfoType BtnEffect = new BundleInfoType("BtnEffect");
    public static readonly BundleInfoType SellSoldierComfirm = new BundleInfoType("SellSoldierConfirm");
    public static readonly BundleInfoType MyCard = new BundleInfoType("MyCard");
    public static readonly BundleInfoType MyCardList = new BundleInfoType("MyCardList");
    public static readonly BundleInfoType Setting = new BundleInfoType("Setting");
    public static readonly BundleInfoType Dismantle = new BundleInfoType("Dismantle");
    /// <summary>
    /// PVP_5, CardPackage_2, BossAttack_2 and DSPVP_2 expose the suffix to callers, so any code
    /// that names them is tied to that exact string.
    /// </summary>
    public static readonly BundleInfoType PVP_5 = new BundleInfoType("PVP_5");
    public static readonly BundleInfoType CardPackage_2 = new BundleInfoType("CardPackage_2");
    public static readonly BundleInfoType PlayerIDInfo = new BundleInfoType("PlayerIDInfo");
    public static readonly BundleInfoType BossAttack_2 = new BundleInfoType("BossAttack_2");
    public static readonly BundleInfoType FindSource = new BundleInfoType("FindSource");
    /// <summary>
    /// Inside CBundle, the simple name ArrayList in an expression binds to this field before it
    /// reaches System.Collections.ArrayList. Code added to this class that needs the collection
    /// type's static members has to qualify it fully.
    /// </summary>
    public static readonly BundleInfoType ArrayList = new BundleInfoType("ArrayList");
    public static readonly BundleInfoType DayAward = new BundleInfoType("DayAward");
    public static readonly BundleInfoType DSPVP_2 = new BundleInfoType("DSPVP_2");
    //团体系统
    public static readonly BundleInfoType CreateGroup = new BundleInfoType("CreateGroup");
    /// <summary>
    /// The group entries from here through SoldierSort all use the one-argument form, so they share
    /// the constructor's default use type.
    /// </summary>
    public static readonly BundleInfoType Group = new BundleInfoType("Group");
    public static readonly BundleInfoType MainGroup = new BundleInfoType("MainGroup");
	public static readonly BundleInfoType MainGroup_1 = new BundleInfoType("MainGroup_1");
    public static readonly BundleInfoType GroupJoin = new BundleInfoType("GroupJoin");
    public static readonly BundleInfoType GroupInfo = new BundleInfoType("GroupInfo");
    public static readonly BundleInfoType SearchGroup = new BundleInfoType("SearchGroup");
    public static readonly BundleInfoType MyGroupInfo = new BundleInfoType("MyGroupInfo");
    public static readonly BundleInfoType DonationGroup = new BundleInfoType("DonationGroup");
    public static readonly BundleInfoType GroupPost = new BundleInfoType("GroupPost");
    public static readonly BundleInfoType DissolveGroup = new BundleInfoType("DissolveGroup");
    public static readonly BundleInfoType Member = new BundleInfoType("Member");
    public static readonly BundleInfoType GroupStore = new BundleInfoType("GroupStore");
    public static readonly BundleInfoType LuckyBagStore = new BundleInfoType("LuckyBagStore");
    public static readonly BundleInfoType GroupStoreTitle = new BundleInfoType("GroupStoreTitle");
    public static readonly BundleInfoType BuildingMain = new BundleInfoType("BuildingMain");
    public static readonly BundleInfoType BuildingCreate = new BundleInfoType("BuildingCreate");
    public static readonly BundleInfoType BuildingDetail = new BundleInfoType("BuildingDetail");
    public static readonly BundleInfoType SoldierFilter = new BundleInfoType("SoldierFilter");
    public static readonly BundleInfoType SoldierSort = new BundleInfoType("SoldierSort");

	public static readonly BundleInfoType GameClear = new BundleInfoType("GameClear");
	public static readonly BundleInfoType MapWarList = new BundleInfoType("MapWarList");
	public static readonly BundleInfoType MapWarSelect = new BundleInfoType("MapWarSelect");
	public static readonly BundleInfoType MapWarDetail = new BundleInfoType("MapWarDetail");
    public static readonly BundleInfoType BannerPage = new BundleInfoType("BannerPage");
    public static readonly BundleInfoType EventPage = new BundleInfoType("EventPage");
	/// <summary>
	/// Connect is built from a string that extends its field name. A text search for that string
	/// finds this line but not the code that uses CBundle.Connect.
	/// </summary>
	public static readonly BundleInfoType Connect = new BundleInfoType("Connecting");
	public static readonly BundleInfoType SystemFrame = new BundleInfoType("SystemFrame");
	public static readonly BundleInfoType SoldierFrame = new BundleInfoType("SoldierFrame");
    public static readonly BundleInfoType SoldierFrame_2 = new BundleInfoType("SoldierFrame_2");
    public static readonly BundleInfoType Welcome = new BundleInfoType("Welcome");
    public static readonly BundleInfoType Msihbd_SharingAllPic_32_7 = new BundleInfoType("Msjhbd_SharingAllPic_32_7");
    public static readonly BundleInfoType LVEvent = new BundleInfoType("LVEvent");

    /// <summary>
    /// Data passes Global and is built from a string unlike its field name, so callers write
    /// CBundle.Data while the instance carries the longer name.
    /// </summary>
    public static readonly BundleInfoType Data = new BundleInfoType("BundleData" , BundleInfoType.enumUseType.Global);
    public static readonly BundleInfoType WeapPos = new BundleInfoType("WeapPos");
    public static readonly BundleInfoType Plot = new BundleInfoType("Plot");

    /// <summary>
    /// Many strings from here on share a common prefix that field names such as War, Monster and
    /// Skill leave out; the field is the stable handle callers use.
    /// </summary>
    public static readonly BundleInfoType War = new BundleInfoType("SangoGemWarC");
    /// <summary>
    /// C# identifiers can't begin with a digit, so Bold24 and Bold32 put the number after the word,
    /// while their strings put it first.
    /// </summary>
    public static readonly BundleInfoType Bold24 = new BundleInfoType("24Bold");
    public static readonly BundleInfoType Bold32 = new BundleInfoType("32Bold");
    public static readonly BundleInfoType Msjhbd_32_5 = new BundleInfoType("Msjhbd_32_5");
    public static readonly BundleInfoType Monster = new BundleInfoType("SangoGemMonsterC");
    public static readonly BundleInfoType Skill = new BundleInfoType("SangoGemSkillC");
    public static readonly BundleInfoType Formation = new BundleInfoType("SangoGemFormationC");
    public static readonly BundleInfoType MMos = new BundleInfoType("SangoGemMMosC");
    public static readonly BundleInfoType NormalWar = new BundleInfoType("SangoGemNormalWarC");
    public static readonly BundleInfoType DMMon = new BundleInfoType("SangoGemDMMonsterC");
    public static readonly BundleInfoType PlotTalk = new BundleInfoType("SangoGemPlotTalk");
    /// <summary>
    /// Text and UIText are distinct instances built from distinct strings. Picking the wrong one
    /// still compiles, since both are BundleInfoType.
    /// </summary>
    public static readonly BundleInfoType Text = new BundleInfoType("SangoGemSText");
    public static readonly BundleInfoType FaceEmotionStr = new BundleInfoType("SangoGemFaceEmotionStr");
    public static readonly BundleInfoType FaceTime = new BundleInfoType("SangoGemFaceTime");
    public static readonly BundleInfoType ActFace = new BundleInfoType("SangoGemActFace");
    public static readonly BundleInfoType History = new BundleInfoType("SangoGemMonsterHistory");
    /// <summary>
    /// Some entries, such as SangoGemPStatusAddC and SangoGemBonusPrizeC, use the full string as
    /// the field name, so field and string match exactly.
    /// </summary>
    public static readonly BundleInfoType SangoGemPStatusAddC = new BundleInfoType("SangoGemPStatusAddC");
    public static readonly BundleInfoType ArtMonsterPic = new BundleInfoType("SangoGemArtMonsterPic");
    public static readonly BundleInfoType RandomName = new BundleInfoType("SangoGemRandomName");
    public static readonly BundleInfoType Movie = new BundleInfoType("SangoGemMovie");
    public static readonly BundleInfoType SangoGemBonusPrizeC = new BundleInfoType("SangoGemBonusPrizeC");
    public static readonly BundleInfoType Equip = new BundleInfoType("SangoGemEquipItemC");
    public static readonly BundleInfoType SangoGemMBonusTimeC = new BundleInfoType("SangoGemMBonusTimeC");
	public static readonly BundleInfoType SangoGemAnimEvent = new BundleInfoType("SangoGemAnimEvent");

	// PointActManager
	public static readonly BundleInfoType SangoGemPushMapWarC = new BundleInfoType("SangoGemPushMapWarC");
	public static readonly BundleInfoType SangoGemDPushMapMonsterC = new BundleInfoType("SangoGemDPushMapMonsterC");
    public static readonly BundleInfoType UIText = new BundleInfoType("SangoGemUIText");
    
	// 武器強化 2012/10/01
	public static readonly BundleInfoType WeaponRefineData = new BundleInfoType("SangoGemWeaponRefineStatusAddC");
    /// <summary>
    /// WeaponRefineData and WeaponRefineData2 are separate instances; the second differs from the
    /// first only by a trailing digit, in both field and string.
    /// </summary>
    public static readonly BundleInfoType WeaponRefineData2 = new BundleInfoType("SangoGemWeaponRefineStatusAddC2");
	public static readonly BundleInfoType SangoGemYYWarC = new BundleInfoType("SangoGemYYWarC");
	//2012/12/07 サーバー情報追加
	public static readonly BundleInfoType SangoGemSever = new BundleInfoType("SangoGemSever");
	public static readonly BundleInfoType SangoGemWeb = new BundleInfoType("SangoGemWeb");

    // 随机种子表
    public static readonly BundleInfoType RandSeedC = new BundleInfoType("RandSeedC");
	// dragon 卡片
	public static readonly BundleInfoType SangoGemDragonCard = new BundleInfoType("SangoGemDragonCard");
	// 九頭竜卡訊息
	public static readonly BundleInfoType SangoGemNineEightXCard = new BundleInfoType("SangoGemNineEightXCard");
	// 卡訊息
	public static readonly BundleInfoType SangoGemMyCard = new BundleInfoType("SangoGemMyCard");
	
    // PVP積分獎勵
    public static readonly BundleInfoType SangoGemPVPRankAward = new BundleInfoType("SangoGemPVPRankAward");

    public static readonly BundleInfoType SangoGemDefineParm = new BundleInfoType("SangoGemDefineParm");
    public static readonly BundleInfoType SangoGemEnergyItem = new BundleInfoType("SangoGemEnergyItem");
    // Mapping
    public static readonly BundleInfoType SangoGemCardPackage = new BundleInfoType("SangoGemCardPackage");
    public static readonly BundleInfoType SangoGemMaterialSource = new BundleInfoType("SangoGemMaterialSource");
	// 仲間
	public static readonly BundleInfoType SangoGemGuild = new BundleInfoType("SangoGemGuild");

    /// <summary>
    /// SangoGemKachaContent and its three suffixed variants below are four independent instances.
    /// Nothing in this class chooses among them, so whatever code picks a variant must name that
    /// field directly.
    /// </summary>
    public static readonly BundleInfoType SangoGemKachaContent = new BundleInfoType("SangoGemKachaContent");

    public static readonly BundleInfoType SangoGemRoomFogInfo = new BundleInfoType("SangoGemRoomFogInfo");
    public static readonly BundleInfoType SangoGemKachaContent_EN = new BundleInfoType("SangoGemKachaContent_EN");
    public static readonly BundleInfoType SangoGemKachaContent_TAI = new BundleInfoType("SangoGemKachaContent_TAI");
    public static readonly BundleInfoType SangoGemKachaContent_KR = new BundleInfoType("SangoGemKachaContent_KR");

	public static readonly BundleInfoType SangoGemOrgStore = new BundleInfoType("SangoGemOrgStore");
	public static readonly BundleInfoType SangoGemGuildBuildTimes = new BundleInfoType("SangoGemGuildBuildTimes");

	// Add Source Option
	public static readonly BundleInfoType SangoGemAutoSPGift = new BundleInfoType("SangoGemAutoSPGift");
	public static readonly BundleInfoType SangoGemSupplementSP = new BundleInfoType("SangoGemSupplementSP");
	public static readonly BundleInfoType SangoGemSportPTBox = new BundleInfoType("SangoGemSportPTBox");
	public static readonly BundleInfoType SangoGemPointActDirectSend = new BundleInfoType("SangoGemPointActDirectSend");
    /// <summary>
    /// WParticle is a shortened form of the string it wraps, and that string has no common prefix.
    /// </summary>
    public static readonly BundleInfoType WParticle = new BundleInfoType("WeatherParticle");

    public static readonly BundleInfoType CameraColor = new BundleInfoType("CameraColor");

    public static readonly BundleInfoType MSJH = new BundleInfoType("MSJH");
	public static readonly BundleInfoType ModePic = new BundleInfoType("ModePic");
    public static readonly BundleInfoType FireWork = new BundleInfoType("FireWork");

    public static readonly BundleInfoType LargeSell = new BundleInfoType("LargeSell");

    /// <summary>
    /// AwakeSkill drops the prefix its string carries, while the neighbouring SoldierSoulMix,
    /// OpenSoldierSoul and BuffIcon use their strings unchanged as field names.
    /// </summary>
    public static readonly BundleInfoType AwakeSkill = new BundleInfoType("SangoGemAwakeSkill");
    public static readonly BundleInfoType SoldierSoulMix = new BundleInfoType("SoldierSoulMix");
    public static readonly BundleInfoType OpenSoldierSoul = new BundleInfoType("OpenSoldierSoul");
    public static readonly BundleInfoType BuffIcon = new BundleInfoType("BuffIcon");

	//团队战相关
	public static readonly BundleInfoType GroupSystemFrame = new BundleInfoType("GroupSystemFrame");
	public static readonly BundleInfoType KeyCheckFrame = new BundleInfoType("KeyCheckFrame");
    public static readonly BundleInfoType GroupWar_List = new BundleInfoType("GroupWar_List");
    public static readonly BundleInfoType GroupWar_Boss = new BundleInfoType("GroupWar_Boss");
	public static readonly BundleInfoType DonationGroup_Items = new BundleInfoType("DonationGroup_Items");
	public static readonly BundleInfoType DonationGroup_Foods = new BundleInfoType("DonationGroup_Foods");
	public static readonly BundleInfoType DonationGroup_List = new BundleInfoType("DonatuinGroup_List");
}
