/*
 * Creates, places and animates the 3D avatars shown on the lobby-side maps: fixed NPCs, the local
 * player's avatar and the avatars of other players. Init (and later ChangeNpc) sets a cap on other
 * players from the quality level and map, loads a font and an icon atlas, then BuildProcess picks
 * a per-map builder from MLobbyMap.sNowMapState. Each builder builds a few avatars at once and
 * queues the rest in mWaitBuildList. Update then takes one queued entry about every second through
 * BatchesBuild, and gives the NPCs built from the queue random idle animations on their own
 * timers. BuildNpc and SetNPCID return their avatar through the shared mTempAvatar, so builds must
 * not overlap; mBuildingFlag and mTeamBuilding enforce this. Network-driven calls (CreatPlayer,
 * RemovePlayer, PlayerMove, ChangeSoldierMode, SetStatusIcon) add, remove, move and restyle the
 * player avatars kept in mPlayerList.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class MNpcManager : MonoBehaviour
{
    /// <summary>
    /// Singleton set by Init and cleared by Free; builders reach the lists through Self even from
    /// instance code, so only one manager may exist at a time.
    /// </summary>
    public static MNpcManager Self;

    #region 分批生成
    /// <summary>
    /// Avatars without movement: the boss, the castle NPCs and team members. Update pairs the last
    /// mRandomList.Count entries with the animation timers by index.
    /// </summary>
    public List<SangoAvatar> mNpcList;
    /// <summary>
    /// FIFO queue whose head BatchesBuild handles. Kind 0 builds a static NPC, Kind 1 builds
    /// another player's movable avatar, and Kind 2 swaps the model of an avatar that is already
    /// built.
    /// </summary>
    private List<TBuildNpcData> mWaitBuildList;
    /// <summary>
    /// Movable avatars with a Move component. The lobby, boss and guild builders build the local
    /// player before anything else, so index 0 is the local player; Visible, ChangeTeam and
    /// GetPlayerPos all depend on that position.
    /// </summary>
    private List<TPlayerNpcData> mPlayerList; 
    private const byte cNPC_W = 6; //NPC寬度
    private const float cLimitBuildTime = 1f;
    /// <summary>
    /// Upper bound for mPlayerCount. For example, quality level 0 on the Normal map gives 5, and
    /// any higher level on the Boss map gives 30.
    /// </summary>
    private int mLimitPlayerCount = 10;
    #endregion

    /// <summary>
    /// Templates that keep position and rotation. BuildLobbyNpc and ChangeTeam overwrite ID, weapon
    /// and card flag of entries 1 onward from the team slot with the same index; the loops start at
    /// 1, so entry 0 is never rewritten.
    /// </summary>
    private TNpcData[] mLobbyNpc = new TNpcData[]
    {
        new TNpcData(37,new Vector3(6.690998f,-22.3792f,16.32827f),eSangoAnim.Idle,new Vector3(0.0f,220.0f,0.0f),0,false),//主角
        new TNpcData(21,new Vector3(-0.9044647f,-22.3792f,16.98241f),eSangoAnim.Idle,new Vector3(0.0f,180.0f,0.0f),0,false),//曹孟德
        new TNpcData(25,new Vector3(2.345183f,-22.3792f,16.98241f),eSangoAnim.Idle,new Vector3(0.0f,180.0f,0.0f),0,false),//諸葛孔明
        new TNpcData(29,new Vector3(-3.827048f,-22.3792f,16.98241f),eSangoAnim.Idle,new Vector3(0.0f,180.0f,0.0f),0,false), //徐庶
        new TNpcData(33,new Vector3(5.525079f,-22.3792f,16.98241f),eSangoAnim.Idle,new Vector3(0.0f,180.0f,0.0f),0,false) //司馬懿
    };
    /// <summary>
    /// Filled by SetCastleNpc: slot 0 is the boss, slot 1 the front unit, and slots 2 to 5 a row
    /// behind it.
    /// </summary>
    private TNpcData[] mCastleNpc = new TNpcData[6]; 
    /// <summary>
    /// Elapsed seconds per queued NPC, parallel to mRandomList. It is reallocated to zeros whenever
    /// mRandomList grows, which restarts every timer.
    /// </summary>
    private float[] mNowTimeAy;
    private UIFont mFont;
    private bool mNpcShowFlag;
    /// <summary>
    /// Counts other-player avatars built by BuildMovePlayer. RemovePlayer decreases it, except when
    /// the removed ID is the local player's.
    /// </summary>
    private int mPlayerCount = 0;
    /// <summary>
    /// Output slot of BuildNpc and SetNPCID. Callers read it right after awaiting the build and
    /// before starting another one.
    /// </summary>
    private SangoAvatar mTempAvatar;
    /// <summary>
    /// Seconds since the last batch started; Update resets it after passing 1.
    /// </summary>
    private float mBuildTime;
    private bool mBuildingFlag;
    private bool mTeamBuilding;

    /// <summary>
    /// Slot 0 comes from the push-war table entry for the player's NPID. Slot i+1 is the item ID of
    /// PvP team member i, and empty team slots leave 0.
    /// </summary>
    ushort[] mNPCID = new ushort[6]; // 記錄攻城旗主與陣中武將ID

    /// <summary>
    /// Update draws from these for NPCs whose body type is not "SC".
    /// </summary>
    eSangoAnim[] mAnimAy = new eSangoAnim[]
    {
        eSangoAnim.Smile,
        eSangoAnim.Wave,
        eSangoAnim.Dull,
        eSangoAnim.Cheer
    };
    /// <summary>
    /// One of these is drawn when Visible shows the local player's avatar and its body type is not
    /// "SC".
    /// </summary>
    eSangoAnim[] mSelfAnimForLobbyAy = new eSangoAnim[]
    {
        eSangoAnim.Angry,
        eSangoAnim.Kiss,
        eSangoAnim.Wave,
        eSangoAnim.Cheer,
        eSangoAnim.Surprise,
        eSangoAnim.Provoke,
        eSangoAnim.Lol
    };
    eSangoAnim[] mSelfAnimForLobbySCAy = new eSangoAnim[]
    {
        eSangoAnim.Playertouch,
    };
    /// <summary>
    /// Die appears once and Hited three times, so a uniform draw gives Die one chance in four.
    /// </summary>
    eSangoAnim[] mHitAnimAy = new eSangoAnim[]
    {
        eSangoAnim.Die,
        eSangoAnim.Hited,
        eSangoAnim.Hited,
        eSangoAnim.Hited
    };
    /// <summary>
    /// Loaded from the ModePic bundle in Init; BuildStatusIcon gives it to each status sprite.
    /// </summary>
    UIAtlas mAtlas;

    /// <summary>
    /// Set to mNpcList[0] on the Boss and GuildBoss maps. It carries the collider and click message
    /// that start a fight.
    /// </summary>
    public SangoAvatar mBossAvatar;
    /// <summary>
    /// Static lists survive Free and are filled from outside this class. Init only creates them
    /// when they are null.
    /// </summary>
    public static List<uint> mOnLineFriendManID;//線上好思
    public static List<uint> mGBossPlayerManID;//當前到公會Boss的玩家
    /// <summary>
    /// IDs whose avatars already exist in the guild boss scene, so BuildGuildBossPlayer does not
    /// build them twice.
    /// </summary>
    public static List<uint> mGBossPlayerList;
    /// <summary>
    /// When false, BuildLobbyNpc hides every avatar once and sets it back to true.
    /// </summary>
    public static bool mIsBulidShow = true;//公會Boss畫面不出現NPC
    public static List<int> mOnLineGuildMemberManID;
    /// <summary>
    /// Returns without doing anything if a manager already exists. Otherwise it sets the player
    /// cap, waits for both bundles so the font and atlas are set before any name or status icon is
    /// built, and then runs the per-map build.
    /// </summary>
    public static IEnumerator Init()
    {
        yield return true;
        if (Self != null) yield break;

        Self = new GameObject("MNpcManager").AddComponent<MNpcManager>();

        Self.mNpcShowFlag = true;
        Self.mPlayerCount = 0;
        Self.mNpcList = new List<SangoAvatar>();
        Self.mPlayerList = new List<TPlayerNpcData>();
        Self.mRandomList = new List<int>();
        Self.mWaitBuildList = new List<TBuildNpcData>();
        Self.mNowTimeAy = new float[0];
        if (QualitySettings.GetQualityLevel() == 0)
        {
            if (MLobbyMap.sNowMapState == eMap.Boss)
            {
                Self.mLimitPlayerCount = 10;
            }
            else
            {
                Self.mLimitPlayerCount = 5;
            }
        }
        else if (MLobbyMap.sNowMapState == eMap.Boss)
        {
            Self.mLimitPlayerCount = 30;
        }
        else
        {
            Self.mLimitPlayerCount = 10;
        }
        // Each load finishes through its callback, FinishDataMsjhbd_32_5 or ModeFinishData, before
        // the next step runs.
        yield return MGameSys.Self.StartCoroutine(GAssetDLoad.LoadAsset(CBundle.Msjhbd_32_5, Self.FinishDataMsjhbd_32_5));
        yield return MGameSys.Self.StartCoroutine(GAssetDLoad.LoadAsset(CBundle.ModePic, Self.ModeFinishData));
        // The Boss map's build reads the online friends, so the lists exist before it.
        if (mOnLineFriendManID == null)
        {
            mOnLineFriendManID = new List<uint>();
        }
        if (mOnLineGuildMemberManID == null)
        {
            mOnLineGuildMemberManID = new List<int>();
        }
        yield return Self.StartCoroutine(Self.BuildProcess());
    }
    /// <summary>
    /// Frees the two bundles, destroys the manager's GameObject, empties the shared player list and
    /// clears Self so Init can run again.
    /// </summary>
    public static IEnumerator Free()
    {
        if (Self == null) yield break;
        yield return true;
        GAssetDLoad.FreeBundle(CBundle.Msjhbd_32_5);
        GAssetDLoad.FreeBundle(CBundle.ModePic);
        GameObject.Destroy(Self.gameObject);
        GPlayersData.mPlayerAy.Clear();
        Self = null;
    }

    /// <summary>
    /// Runs the NPC animation timers every frame and, when the scene allows it, starts one queue
    /// batch about once a second.
    /// </summary>
    void Update()
    {
        if (MLobbyMap.sNowMapState == eMap.Kacha)
        {
            return;
        }

        // The timers run only when both lists have the same length. Between a list growing and
        // mNowTimeAy being reallocated, the loop is skipped.
        if (mNowTimeAy == null) return;

        // 統一處理動作播放時間
        if (mNowTimeAy.Length != mRandomList.Count) return;

        // The timers belong to the queued NPCs, built last: the Castle map's boss and front lord, built
        // first, have none.
        int aFirst = mNpcList.Count - mRandomList.Count;
        // Example: a Castle map with 2 NPCs built at once and 4 from the queue has mNpcList.Count
        // 6 and mRandomList.Count 4. So aFirst is 2, and timer 0 drives mNpcList[2].
        for (int i = 0; i < mRandomList.Count; i++)
        {
            mNowTimeAy[i] += Time.deltaTime;
            if (mNowTimeAy[i] > mRandomList[i])
            {
                // The draw is made before the body type is checked, and "SC" bodies ignore it.
                int aRandom = Random.Range(0, mAnimAy.Length);
                if (mNpcList[aFirst + i].mBodyType == "SC")
                {
                    StartCoroutine(mNpcList[aFirst + i].PlayAnim(eSangoAnim.Playertouch));
                }
                else
                {
                    StartCoroutine(mNpcList[aFirst + i].PlayAnim(mAnimAy[aRandom]));
                }
                mNowTimeAy[i] = 0;
                // The int overload of Random.Range excludes its upper bound, so the next wait is
                // 10 to 19 whole seconds.
                mRandomList[i] = Random.Range(10, 20);  // 10-20
            }
        }

        // Batches run only in the lobby scene while the lobby UI is in its normal state.
        // mBuildingFlag keeps two batches from overlapping, mTeamBuilding a batch and ChangeTeam.
        if (MMapChanSys.Self.mScene == EScene.Lobby && TMainUIManger.sLobbyState == eLobbyState.NORMAL && !mBuildingFlag && !mTeamBuilding)
        {
            mBuildTime += Time.deltaTime;
            // Each batch handles at most one queue entry, so a queue of ten entries takes about
            // ten seconds or more to drain.
            if (mBuildTime > 1.0f)
            {
                mBuildTime = 0;
                StartCoroutine(BatchesBuildOnce()); // 分批生成
            }
        }
    }
    // BatchesBuild's early exits leave mBuildingFlag set; it is cleared when the batch ends.
    IEnumerator BatchesBuildOnce()
    {
        yield return StartCoroutine(BatchesBuild());
        mBuildingFlag = false;
    }
    /// <summary>
    /// Bundle callback that keeps the UIFont component of the "Msjhbd_32_5" object.
    /// </summary>
    IEnumerator FinishDataMsjhbd_32_5(Object[] iBundle)
    {
        yield return true;
        GameObject aObj = iBundle.Load("Msjhbd_32_5", typeof(GameObject)) as GameObject;
        mFont = aObj.GetComponent<UIFont>();
    }
    /// <summary>
    /// Bundle callback that keeps the UIAtlas component used for status icons.
    /// </summary>
    IEnumerator ModeFinishData(Object[] iBundle)
    {
        yield return true;
        GameObject aObj = iBundle.Load("ModePic", typeof(GameObject)) as GameObject;
        mAtlas = aObj.GetComponent<UIAtlas>();
    }

    /// <summary>
    /// 每次出現的休息室武將隨機換
    /// </summary>
    /// <returns></returns>
    public IEnumerator ChangeNpc()
    {
        for (int i = 0; i < mNpcList.Count; i++)
        {
            Destroy(mNpcList[i].gameObject);
        }
        for (int i = 0; i < mPlayerList.Count; i++)
        {
            Destroy(mPlayerList[i].RoleAvatar.gameObject);
        }

        mNpcList.Clear();
        mPlayerList.Clear();
        mRandomList.Clear();
        mWaitBuildList.Clear();
        mBossAvatar = null;

        mNowTimeAy = new float[0];
        mCastleNpc = new TNpcData[6];
        mNPCID = new ushort[6];
        mBuildingFlag = false;
        mPlayerCount = 0;

        // Same cap table as Init, except that GuildBoss is grouped with Boss: 10 or 30 on those
        // maps, 5 or 10 elsewhere.
        if (QualitySettings.GetQualityLevel() == 0)
        {
            if (MLobbyMap.sNowMapState == eMap.Boss || MLobbyMap.sNowMapState == eMap.GuildBoss)
            {
                Self.mLimitPlayerCount = 10;
            }
            else
            {
                Self.mLimitPlayerCount = 5;
            }
        }
        else if (MLobbyMap.sNowMapState == eMap.Boss || MLobbyMap.sNowMapState == eMap.GuildBoss)
        {
            Self.mLimitPlayerCount = 30;
        }
        else
        {
            Self.mLimitPlayerCount = 10;
        }

        yield return StartCoroutine(BuildProcess());

        yield return Resources.UnloadUnusedAssets();
    }

    /// <summary>
    /// Chooses the builder from the current map state. Map states without a branch here, Kacha
    /// among them, build nothing.
    /// </summary>
    IEnumerator BuildProcess()
    {
        if (MLobbyMap.sNowMapState == eMap.Castle)
        {
            yield return StartCoroutine(BuildCastleNpc());
        }
        else if (MLobbyMap.sNowMapState == eMap.Normal)
        {
            yield return StartCoroutine(BuildLobbyNpc());
        }
        else if (MLobbyMap.sNowMapState == eMap.Boss)
        {
            yield return StartCoroutine(BuildBossNpc());
        }
        else if (MLobbyMap.sNowMapState == eMap.GuildBoss)
        {
            yield return StartCoroutine(BuildGuildBossNpc());
        }
        else if (MLobbyMap.sNowMapState == eMap.Guild)
        {
            yield return StartCoroutine(BuildGuildNpc());
        }
    }

    /// <summary>
    /// Builds one jumping NPC through MGameSys. It adds a disabled TweenPosition for later use,
    /// hides the shadow child, and keeps the avatar in mNpcList.
    /// </summary>
    IEnumerator BuildKachaNpc()
    {
        yield return MGameSys.DoStartCoroutine(BuildNpc(new TNpcData(55, new Vector3(3.5f, -98.8f, 32.0f), eSangoAnim.Jump, new Vector3(0.0f, 0.0f, 0.0f), 0, false)));//諸葛孔
        mTempAvatar.gameObject.AddComponent<TweenPosition>().enabled = false;
        mTempAvatar.gameObject.FindChild("shadow(Clone)").gameObject.SetActive(false);
        mNpcList.Add(mTempAvatar);
    }

    /// <summary>
    /// Builds the boss and front unit at once, so they take mNpcList[0] and [1], and queues slots 2
    /// to 5 as unnamed Kind 0 entries. Slots whose ID is 0 (empty team positions) are left out.
    /// </summary>
    IEnumerator BuildCastleNpc()
    {
        SetCastleNpc();
        yield return StartCoroutine(BuildNpc(mCastleNpc[0]));
        mNpcList.Add(mTempAvatar);
        yield return StartCoroutine(BuildNpc(mCastleNpc[1]));
        mNpcList.Add(mTempAvatar);
        for (int i = 2; i < mCastleNpc.Length; i++)
        {
            if (mCastleNpc[i].ID != 0)
            {
                mWaitBuildList.Add(new TBuildNpcData(0, 0, string.Empty, mCastleNpc[i]));
            }
        }
    }

    /// <summary>
    /// Builds the local player's leader at the camera's x at once, then queues team members as Kind
    /// 0 (if that setting is on) and other online players as Kind 1.
    /// </summary>
    IEnumerator BuildLobbyNpc()
    {
        // Team entries are 1-based indexes into ItemAy: 0 means an empty slot, hence the "- 1" and
        // the skip on values of 0 or less.
        ushort[] aItemIdxAy = GManData.mPlayer.TeamDataAy[GManData.mPlayer.FightTeamIDX].DataAy;
        ushort aLeaderID = GManData.mPlayer.ItemAy[aItemIdxAy[0] - 1].ID;
        bool aFCard = false;
        if (GMark.Is(GManData.mPlayer.ItemAy[aItemIdxAy[0] - 1].Mark, 1))
        {
            aFCard = true;
        }
        ushort aWeaponID = GManData.GetLeaderWeaponID();

        // The local avatar goes through BuildMovePlayer1, so it is not counted against the player
        // cap and gets no status icon.
        yield return StartCoroutine(BuildMovePlayer1(GManData.mPlayer.ManID, GManData.mPlayer.Name.ToString(), aLeaderID, true, new Vector3(MGameSys.Self.mCamera3D.transform.position.x, -22.3792f, 13.36957f), aWeaponID, aFCard));

        if (TGameSettingManager.Self.GetSettings().bShowTeamMember)
        {
            for (int i = 1; i < aItemIdxAy.Length; i++)
            {
                if (aItemIdxAy[i] <= 0) continue;
                mLobbyNpc[i].ID = GManData.mPlayer.ItemAy[aItemIdxAy[i] - 1].ID;
                mLobbyNpc[i].WeaponID = GManData.GetWeaponID(aItemIdxAy[i] - 1);
                mLobbyNpc[i].FCard = false;
                if (GMark.Is(GManData.mPlayer.ItemAy[aItemIdxAy[i] - 1].Mark, 1))
                {
                    mLobbyNpc[i].FCard = true;
                }
                Self.mWaitBuildList.Add(new TBuildNpcData(0, 0, TUITextManager.Self.GetUIText(TFileMonster.Self.mMonster.FindData(mLobbyNpc[i].ID).NameID), mLobbyNpc[i]));
            }
        }


        #region show other player
        // Other players are placed at random in x −5.1 to 4.1 and z 11.8 to 14.1. The local player
        // and entries with soldier ID 0 are skipped.
        for (int i = 0; i < GPlayersData.mPlayerAy.Count; i++)
        {
            if (GManData.mPlayer.ManID == GPlayersData.mPlayerAy[i].MainID) continue;
            if (GPlayersData.mPlayerAy[i].SoldierID == 0) Debug.Log("武將ID是0");
            else
            {
                float aX = Random.Range(-5.1f, 4.1f);
                float aZ = Random.Range(11.8f, 14.1f);
                Self.mWaitBuildList.Add(new TBuildNpcData(1,
                    GPlayersData.mPlayerAy[i].MainID, GPlayersData.mPlayerAy[i].Name,
                    new TNpcData(GPlayersData.mPlayerAy[i].SoldierID,
                    new Vector3(aX, -22.3792f, aZ),
                    eSangoAnim.Idle,
                    new Vector3(0.0f, 180.0f, 0.0f),
                    GPlayersData.mPlayerAy[i].WeaponID, GPlayersData.mPlayerAy[i].FCard)));
            }
        }
        #endregion


        if (mIsBulidShow == false)
        {
            Visible(false);
            mIsBulidShow = true;
        }
    }
    /// <summary>
    /// Builds the world boss scaled to 15 and the local player's PvP leader, opens the boss UI,
    /// makes the boss clickable, and then queues online friends and other players as Kind 1.
    /// </summary>
    IEnumerator BuildBossNpc()
    {
        yield return true;

        eSangoAnim aBossAnimation;

        // A boss with no HP left is shown in its Die pose rather than Ready.
        if (MBossUI.mBossHp <= 0)
        {
            aBossAnimation = eSangoAnim.Die;
        }
        else
        {
            aBossAnimation = eSangoAnim.Ready;
        }

        yield return StartCoroutine(BuildNpc(new TNpcData(MBossUI.mBossID, new Vector3(0.0f, -22.3792f, 26.10228f), aBossAnimation, new Vector3(0.0f, 180.0f, 0.0f), MBossUI.mBossWeaponID, false)));
        mNpcList.Add(mTempAvatar);
        // mNpcList[0] is this boss because every caller of BuildProcess starts with an empty
        // mNpcList.
        mNpcList[0].gameObject.LocalScale(new Vector3(15.0f, 15.0f, 15.0f));
        mBossAvatar = mNpcList[0];
        if (MBossUI.mBossHp <= 0)
        {
            // Setting the clip time to its length shows the last frame of Die, so the boss appears
            // already fallen instead of replaying the death.
            mBossAvatar.oRole.animation[mBossAvatar.GetAnimStr(aBossAnimation)].time = mBossAvatar.oRole.animation[mBossAvatar.GetAnimStr(aBossAnimation)].length;
        }
        TSaveItem aLeader = new TSaveItem();
        // PvPTeamIDX 1 selects PvPTeam2 and 2 selects PvPTeam3; any other value falls back to
        // PvPTeam. Slot 0 is the leader, as a 1-based ItemAy index.
        if (GManData.mPlayer.PvPTeamIDX == 1)
        {
            aLeader = GManData.mPlayer.ItemAy[GManData.mPlayer.PvPTeam2[0] - 1];
        }
        else if (GManData.mPlayer.PvPTeamIDX == 2)
        {
            aLeader = GManData.mPlayer.ItemAy[GManData.mPlayer.PvPTeam3[0] - 1];
        }
        else
        {
            aLeader = GManData.mPlayer.ItemAy[GManData.mPlayer.PvPTeam[0] - 1];
        }
        bool aFCard = false;
        if (GMark.Is(aLeader.Mark, 1))
        {
            aFCard = true;
        }
        ushort aWeaponID = 0;
        // Equipment slot 0 holds a 1-based index into EItemAy; 0 means no weapon, so the avatar is
        // built without one.
        if (aLeader.EquipAy[0] != 0)
        {
            aWeaponID = GManData.mPlayer.EItemAy[aLeader.EquipAy[0] - 1].ID;
        }

        yield return StartCoroutine(BuildMovePlayer1(GManData.mPlayer.ManID, GManData.mPlayer.Name.ToString(), aLeader.ID, true, new Vector3(MGameSys.Self.mCamera3D.transform.position.x, -22.3792f, 9.66653f), aWeaponID, aFCard));

        if (TBossManager.Self == null)
        {
            yield return StartCoroutine(TBossManager.Init());
        }
        TBossManager.Self.mUI.gameObject.SetActive(true);
        TBossManager.Self.mUI.ToBossUI();

        // Clicking the boss's collider sends FightBtnEvent to the boss UI object.
        BoxCollider aBox = Self.mBossAvatar.gameObject.AddComponent<BoxCollider>();
        aBox.center = new Vector3(0.0f, 0.65f, 0.0f);
        aBox.size = new Vector3(0.7f, 0.8f, 1.0f);
        UIButtonMessage aAttackEvent = Self.mBossAvatar.gameObject.AddComponent<UIButtonMessage>();
        aAttackEvent.trigger = UIButtonMessage.Trigger.OnClick;
        aAttackEvent.target = TBossManager.Self.mUI.gameObject;
        aAttackEvent.functionName = "FightBtnEvent";

        #region show other player
        // Each online friend other than the local player is matched to an entry in the friend
        // data. The card flag here is read as Mark equal to 2, and the weapon comes from the
        // friend's first equipment entry.
        if (mOnLineFriendManID != null)
        {
            for (int i = 0; i < mOnLineFriendManID.Count; i++)
            {
                if (mOnLineFriendManID[i] == GManData.mPlayer.ManID) continue;
                for (int j = 0; j < GManData.mFriendData.Count; j++)
                {
                    // The log fires for every friend entry with monster ID 0 that the inner loop
                    // visits, whether or not it matches the online friend.
                    if (GManData.mFriendData[j].FMonster.ID == 0) Debug.Log("武將ID是0");
                    else
                    {
                        if (GManData.mFriendData[j].Friend.ManID == mOnLineFriendManID[i])
                        {
                            float aX = Random.Range(-6.5f, 6.5f);
                            float aZ = Random.Range(10f, 16f);
                            if (GManData.mFriendData[j].FMonster.Mark == 2)
                            {
                                aFCard = true;
                            }
                            else
                            {
                                aFCard = false;
                            }
                            Self.mWaitBuildList.Add(new TBuildNpcData(1,
                                mOnLineFriendManID[i],
                                GManData.mFriendData[j].Friend.Name,
                                new TNpcData(GManData.mFriendData[j].FMonster.ID,
                                new Vector3(aX, -22.3792f, aZ),
                                eSangoAnim.Idle,
                                new Vector3(0.0f, 0.0f, 0.0f),
                                GManData.mFriendData[j].FMonster.EDataAy[0].ID, aFCard)));
                        }
                    }
                }
            }
        }
        #endregion

        #region show other player
        // Online players already queued as friends are skipped, so nobody is queued twice from
        // these two lists.
        for (int i = 0; i < GPlayersData.mPlayerAy.Count; i++)
        {
            if (GManData.mPlayer.ManID == GPlayersData.mPlayerAy[i].MainID) continue;
            if (GPlayersData.mPlayerAy[i].SoldierID == 0) Debug.Log("武將ID是0");
            else
            {
                bool aHaveAdd = false;
                for (int j = 0; j < mOnLineFriendManID.Count; j++)
                {
                    if (mOnLineFriendManID[j] == GPlayersData.mPlayerAy[i].MainID)
                    {
                        aHaveAdd = true;
                    }
                }
                if (aHaveAdd == false)
                {
                    float aX = Random.Range(-6.5f, 6.5f);
                    float aZ = Random.Range(10f, 16f);
                    Self.mWaitBuildList.Add(new TBuildNpcData(1,
                        GPlayersData.mPlayerAy[i].MainID, GPlayersData.mPlayerAy[i].Name,
                        new TNpcData(GPlayersData.mPlayerAy[i].SoldierID,
                        new Vector3(aX, -22.3792f, aZ),
                        eSangoAnim.Idle,
                        new Vector3(0.0f, 0.0f, 0.0f),
                        GPlayersData.mPlayerAy[i].WeaponID, GPlayersData.mPlayerAy[i].FCard)));
                }
            }
        }
        #endregion

    }
    /// <summary>
    /// Like BuildBossNpc, but the boss data comes from MGuildBossUI and the boss has no weapon.
    /// Other players are built later by BuildGuildBossPlayer rather than queued here.
    /// </summary>
    IEnumerator BuildGuildBossNpc()
    {
        if (mGBossPlayerList == null)
        {
            mGBossPlayerList = new List<uint>();
        }
        eSangoAnim aBossAnimation;
        if (MGuildBossUI.mBossData.HP <= 0)
        {
            aBossAnimation = eSangoAnim.Die;
        }
        else
        {
            aBossAnimation = eSangoAnim.Ready;
        }
        yield return StartCoroutine(BuildNpc(new TNpcData(MGuildBossUI.mBossData.ID, new Vector3(0.0f, -22.3792f, 26.10228f), aBossAnimation, new Vector3(0.0f, 180.0f, 0.0f), 0, false)));
        mNpcList.Add(mTempAvatar);
        mNpcList[0].gameObject.LocalScale(new Vector3(15.0f, 15.0f, 15.0f));
        mBossAvatar = mNpcList[0];
        if (MGuildBossUI.mBossData.HP <= 0)
        {
            mBossAvatar.oRole.animation[mBossAvatar.GetAnimStr(aBossAnimation)].time = mBossAvatar.oRole.animation[mBossAvatar.GetAnimStr(aBossAnimation)].length;
        }

        // The local player's avatar is started without waiting for it, so the UI and collider
        // set-up below can run before that avatar finishes loading.
        BuildGuildBossMyAvator();

        if (TGuildBossManager.Self == null)
        {
            yield return StartCoroutine(TGuildBossManager.Init());
        }
        TGuildBossManager.Self.mUI.gameObject.SetActive(true);
        TGuildBossManager.Self.mUI.ShowUI();

        BoxCollider aBox = Self.mBossAvatar.gameObject.AddComponent<BoxCollider>();
        aBox.center = new Vector3(0.0f, 0.65f, 0.0f);
        aBox.size = new Vector3(0.7f, 0.8f, 1.0f);
        UIButtonMessage aAttackEvent = Self.mBossAvatar.gameObject.AddComponent<UIButtonMessage>();
        aAttackEvent.trigger = UIButtonMessage.Trigger.OnClick;
        aAttackEvent.target = TGuildBossManager.Self.mUI.gameObject;
        // Clicking the guild boss sends FightEvent to the guild boss UI object.
        aAttackEvent.functionName = "FightEvent";

    }
    /// <summary>
    /// Removes any avatar the local player already has, then starts a new one from the selected PvP
    /// team leader and records the ID in mGBossPlayerList. On the GuildBoss map, CreatPlayer
    /// returns at once, so the refill step inside RemovePlayer queues nobody here.
    /// </summary>
    public void BuildGuildBossMyAvator()
    {
        RemovePlayer(GManData.mPlayer.ManID);
        TSaveItem aLeader = new TSaveItem();
        if (GManData.mPlayer.PvPTeamIDX == 1)
        {
            aLeader = GManData.mPlayer.ItemAy[GManData.mPlayer.PvPTeam2[0] - 1];
        }
        else if (GManData.mPlayer.PvPTeamIDX == 2)
        {
            aLeader = GManData.mPlayer.ItemAy[GManData.mPlayer.PvPTeam3[0] - 1];
        }
        else
        {
            aLeader = GManData.mPlayer.ItemAy[GManData.mPlayer.PvPTeam[0] - 1];
        }
        bool aFCard = false;
        if (GMark.Is(aLeader.Mark, 1))
        {
            aFCard = true;
        }
        ushort aWeaponID = 0;
        if (aLeader.EquipAy[0] != 0)
        {
            aWeaponID = GManData.mPlayer.EItemAy[aLeader.EquipAy[0] - 1].ID;
        }

        StartCoroutine(BuildMovePlayer1(GManData.mPlayer.ManID, 
            GManData.mPlayer.Name.ToString(), 
            aLeader.ID, true, new Vector3(MGameSys.Self.mCamera3D.transform.position.x, -22.3792f, 9.66653f), 
            aWeaponID, 
            aFCard));
        mGBossPlayerList.Add(GManData.mPlayer.ManID);
    }
    /// <summary>
    /// Builds an avatar directly, one at a time, for each guild boss participant not yet in
    /// mGBossPlayerList who is found in the guild member data. These builds bypass the queue and
    /// its cap check.
    /// </summary>
    public IEnumerator BuildGuildBossPlayer()
    {
        if (mGBossPlayerList == null)
        {
            mGBossPlayerList = new List<uint>();
        }
        for (int i = 0; i < mGBossPlayerManID.Count; i++)
        {
            if (mGBossPlayerList.Contains(mGBossPlayerManID[i]))
            {
                continue;
            }
            for (int j = 0; j < GManData.GuildData.Member.Length; j++)
            {
                if (GManData.GuildData.Member[j].mManID == mGBossPlayerManID[i])
                {
                    bool aFCard = false;
                    if (GMark.Is(GManData.GuildData.Member[j].mMData.Mark, 1))
                    {
                        aFCard = true;
                    }

                    float aX = Random.Range(-6.5f, 6.5f);
                    float aZ = Random.Range(10f, 16f);
                    // The ID is recorded before the build is awaited, so a second call made during
                    // the build skips this member.
                    mGBossPlayerList.Add(mGBossPlayerManID[i]);
                    yield return StartCoroutine(BuildMovePlayer(
                        (uint)GManData.GuildData.Member[j].mManID,
                        GManData.GuildData.Member[j].mName,
                        (ushort)GManData.GuildData.Member[j].mMData.ID,
                        false,
                        new Vector3(aX, -22.55192f, aZ),
                        GManData.GuildData.Member[j].mMData.EDataAy[0].ID, aFCard));
                }
            }
        }
    }
    /// <summary>
    /// Builds the local player's leader, queues each online guild member other than the local
    /// player as Kind 1, and then opens the guild main UI, starting its manager first if needed.
    /// </summary>
    IEnumerator BuildGuildNpc()
    {
        ushort[] aItemIdxAy = GManData.mPlayer.TeamDataAy[GManData.mPlayer.FightTeamIDX].DataAy;
        ushort aLeaderID = GManData.mPlayer.ItemAy[aItemIdxAy[0] - 1].ID;
        bool aFCard = false;
        if (GMark.Is(GManData.mPlayer.ItemAy[aItemIdxAy[0] - 1].Mark, 1))
        {
            aFCard = true;
        }
        ushort aWeaponID = GManData.GetLeaderWeaponID();
        yield return StartCoroutine(BuildMovePlayer1(GManData.mPlayer.ManID, GManData.mPlayer.Name.ToString(), aLeaderID, true, new Vector3(MGameSys.Self.mCamera3D.transform.position.x, -22.55192f, 13.36957f), aWeaponID, aFCard));

        for (int i = 0; i < GManData.GuildData.Member.Length; i++)
        {
            if (GManData.GuildData.Member[i].mManID != 0 &&
                GManData.GuildData.Member[i].mManID != GManData.mPlayer.ManID &&
                GManData.GuildData.Member[i].mOnline != 0)
            {
                aFCard = false;
                if (GMark.Is(GManData.GuildData.Member[i].mMData.Mark, 1))
                {
                    aFCard = true;
                }

                float aX = Random.Range(-6.5f, 6.5f);
                float aZ = Random.Range(10f, 16f);
                Self.mWaitBuildList.Add(new TBuildNpcData(1, (uint)GManData.GuildData.Member[i].mManID, GManData.GuildData.Member[i].mName
                    , new TNpcData(GManData.GuildData.Member[i].mMData.ID, new Vector3(aX, -22.55192f, aZ), eSangoAnim.Idle, new Vector3(0.0f, 0.0f, 0.0f), GManData.GuildData.Member[i].mMData.EDataAy[0].ID, aFCard)));
            }
        }
        if (TGuildMainManager.Self == null)
        {
            yield return StartCoroutine(TGuildMainManager.Init());
        }
        TGuildMainManager.Self.mUI.ShowGuildMainUI();
    }
    /// <summary>
    /// Labels built with this method sit under the avatar at the path "Name", which BuildStatusIcon
    /// and SetStatusIcon look up.
    /// </summary>
    void BuildName(GameObject iObj, string iName)
    {
        BuildPlayerName(iObj, iName);
    }
    /// <summary>
    /// Builds a TextMesh label 1.4 units above the avatar and registers it with
    /// TDynamicTextManager. Example: a ViewSize of 6 on the Normal map gives a scale of 0.3, and a
    /// ViewSize of 4 on the Boss map gives 0.8.
    /// </summary>
    void BuildPlayerName(GameObject iObj, string iName)
    {
        TextMesh aTextMesh = GBuild.GetBuildPrefab<TextMesh>("TextMesh/Text", "Name");
        aTextMesh.characterSize = 0.1f;
        aTextMesh.fontSize = 50;
        aTextMesh.anchor = TextAnchor.UpperCenter;
        aTextMesh.text = iName;

        TDynamicTextManager.Self.AddFont(aTextMesh);

        iObj.AddChild(aTextMesh.gameObject);
        aTextMesh.transform.localPosition = new Vector3(0.0f, 1.4f, 0.0f);
        if (GSystem.ViewSize > 5)
        {
            if (MLobbyMap.sNowMapState == eMap.Boss)
            {
                aTextMesh.transform.localScale = new Vector3(0.6f, 0.6f, 0.6f);
            }
            else
            {
                aTextMesh.transform.localScale = new Vector3(0.3f, 0.3f, 0.3f);
            }
        }
        else
        {
            if (MLobbyMap.sNowMapState == eMap.Boss)
            {
                aTextMesh.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
            }
            else
            {
                aTextMesh.transform.localScale = new Vector3(0.4f, 0.4f, 0.4f);
            }
        }

        // On the Boss map, avatars face rotation 0 instead of 180, and the label's rotation is
        // reset to identity.
        if (MLobbyMap.sNowMapState == eMap.Boss)
        {
            aTextMesh.transform.localRotation = Quaternion.identity;
        }
        // The Guild map sets 0.8 whatever the ViewSize, overriding the value chosen above.
        if (MLobbyMap.sNowMapState == eMap.Guild)
        {
            aTextMesh.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
        }
    }
    /// <summary>
    /// Adds an inactive sprite under the avatar's "Name" label, so BuildName must run first. The
    /// sprite shows the player's Status from the shared player list. Example: status 3 gives the
    /// sprite "Mode_0003". A status of 0, or a player not in the list, leaves it hidden.
    /// </summary>
    void BuildStatusIcon(GameObject iObj, uint iManID)
    {
        GameObject aNode = new GameObject("StatusIcon");
        aNode.SetActive(false);
        aNode.transform.parent = iObj.FindChild("Name");
        aNode.LocalScale(new Vector3(1.0f, 1.0f, 1.0f));
        aNode.LocalPostion(new Vector3(0.0f, 0.35f, 0.0f));
        UISprite aIcon = aNode.AddComponent<UISprite>();
        aIcon.atlas = mAtlas;
        for (int i = 0; i < GPlayersData.mPlayerAy.Count; i++)
        {
            if (GPlayersData.mPlayerAy[i].MainID == iManID)
            {
                aIcon = aNode.GetComponent<UISprite>();
                if (GPlayersData.mPlayerAy[i].Status == 0)
                {
                    aIcon.spriteName = string.Empty;
                    aIcon.gameObject.SetActive(false);
                }
                else
                {
                    aIcon.spriteName = "Mode_000" + GPlayersData.mPlayerAy[i].Status;
                    aIcon.gameObject.SetActive(true);
                }
                break;
            }
        }
    }

    /// <summary>
    /// Local-player variant: it does not increase mPlayerCount and gives the avatar no status icon.
    /// Avatars face 0 degrees on the Boss and GuildBoss maps and 180 degrees elsewhere.
    /// </summary>
    IEnumerator BuildMovePlayer1(uint iMainID, string iName, ushort iShowID, bool iIsplayer, Vector3 iOrinPos, ushort iWeaponID, bool iFcard)
    {
        TNpcData aNpcData;

        if (MLobbyMap.sNowMapState == eMap.Boss || MLobbyMap.sNowMapState == eMap.GuildBoss)
        {
            aNpcData = new TNpcData(iShowID,
                iOrinPos,
                eSangoAnim.Idle,
                new Vector3(0.0f, 0.0f, 0.0f), iWeaponID, iFcard);
        }
        else
        {
            aNpcData = new TNpcData(iShowID,
                iOrinPos,
                eSangoAnim.Idle,
                new Vector3(0.0f, 180.0f, 0.0f), iWeaponID, iFcard);
        }
        yield return StartCoroutine(BuildNpc(aNpcData));
        BuildName(mTempAvatar.gameObject, iName);

        // The Move component lets PlayerMove and Visible drive the avatar later; mPlayerList keeps
        // it under the player's ID.
        Move aMove = mTempAvatar.AddComponent<Move>();
        aMove.Init();
        aMove.SetPlayer(iIsplayer);
        TPlayerNpcData aData = new TPlayerNpcData(iMainID, mTempAvatar, aMove);
        mPlayerList.Add(aData);
    }
    /// <summary>
    /// Builds another player's avatar. The count goes up before the build starts, so BatchesBuild's
    /// cap test already sees it while loading. On the Normal map only, a status icon is added.
    /// </summary>
    IEnumerator BuildMovePlayer(uint iMainID, string iName, ushort iShowID, bool iIsplayer, Vector3 iOrinPos, ushort iWeaponID, bool iFcard)
    {
        mPlayerCount++;
        TNpcData aNpcData;

        if (MLobbyMap.sNowMapState == eMap.Boss || MLobbyMap.sNowMapState == eMap.GuildBoss)
        {
            aNpcData = new TNpcData(iShowID,
                iOrinPos,
                eSangoAnim.Idle,
                new Vector3(0.0f, 0.0f, 0.0f), iWeaponID, iFcard);
        }
        else
        {
            aNpcData = new TNpcData(iShowID,
                iOrinPos,
                eSangoAnim.Idle,
                new Vector3(0.0f, 180.0f, 0.0f), iWeaponID, iFcard);
        }
        yield return StartCoroutine(BuildNpc(aNpcData));
        BuildName(mTempAvatar.gameObject, iName);
        if ((MLobbyMap.sNowMapState == eMap.Normal))
        {
            BuildStatusIcon(mTempAvatar.gameObject, iMainID);
        }

        Move aMove = mTempAvatar.AddComponent<Move>();
        aMove.Init();
        aMove.SetPlayer(iIsplayer);
        TPlayerNpcData aData = new TPlayerNpcData(iMainID, mTempAvatar, aMove);
        mPlayerList.Add(aData);
    }

    /// <summary>
    /// Creates the avatar object, loads its model and optional weapon, frees lobby bundle data,
    /// resets scales (doubled on the Castle map), places and rotates it, plays Idle and then the
    /// requested animation, and parents it to the manager.
    /// </summary>
    IEnumerator BuildNpc(TNpcData iNpc)
    {
        GameObject aObj = new GameObject("Npc" + iNpc.ID);       
        Avatar aAvatarObj = aObj.AddComponent<Avatar>();
        SangoAvatar aAvatar = aObj.AddComponent<SangoAvatar>();
        // An ID of 0 is loaded as ID 1. The GameObject name was built above from the original ID.
        if (iNpc.ID == 0)
        {
            iNpc.ID = 1;
        }
        yield return StartCoroutine(aAvatar.SetNPCID(iNpc.ID, iNpc.FCard, true));

        if(iNpc.WeaponID != 0)
        {
            yield return StartCoroutine(aAvatar.SetWeapon(iNpc.WeaponID, true));
        }
        SangoAvatar.FreeBundleDataInLobby();

        aAvatar.oRole.transform.localScale = aAvatarObj.mOrigScale;
        aAvatar.transform.eulerAngles = iNpc.Angles;
        aAvatar.transform.position = iNpc.Pos;
        if (MLobbyMap.sNowMapState == eMap.Castle)
            aAvatar.transform.localScale = new Vector3(2, 2, 2);
        else
            aAvatar.transform.localScale = Vector3.one;
        aAvatar.mShadow.transform.localScale = Vector3.one;
        yield return StartCoroutine(aAvatar.PlayAnim(eSangoAnim.Idle));
        yield return StartCoroutine(aAvatar.PlayAnim(iNpc.Anim));
        this.AddChild(aAvatar.gameObject);
        // The avatar is handed out only here, at the end, so a caller reading mTempAvatar after
        // awaiting gets this build's avatar.
        mTempAvatar = aAvatar;
    }
    /// <summary>
    /// Fills mNPCID and mCastleNpc from the push-war table and the selected PvP team. Team member i
    /// supplies slot i+1: slot 1 uses the leader's weapon, and slot i from 2 to 5 uses member i−1.
    /// </summary>
    public void SetCastleNpc()
    {
        ushort[] aItemWeapon = new ushort[5];
        bool[] aFCardAy = new bool[5];

        TFilePushMapWarC aData = TFilePushWar.Self.mData.FindData(GManData.mPlayer.NPID);
        mNPCID[0] = aData.Boss;
        ushort[] aPVPTeam;
        if (GManData.mPlayer.PvPTeamIDX == 1)
        {
            aPVPTeam = GManData.mPlayer.PvPTeam2;
        }
        else if (GManData.mPlayer.PvPTeamIDX == 2)
        {
            aPVPTeam = GManData.mPlayer.PvPTeam3;
        }
        else
        {
            aPVPTeam = GManData.mPlayer.PvPTeam;
        }

        for (int i = 0; i < aPVPTeam.Length; i++)
        {
            if (aPVPTeam[i] <= 0) continue;
            TSaveItem aItem = GManData.mPlayer.ItemAy[aPVPTeam[i] - 1];
            aItemWeapon[i] = GManData.GetWeaponID(aPVPTeam[i] - 1);
            aFCardAy[i] = false;
            if (GMark.Is(aItem.Mark, 1))
            {
                aFCardAy[i] = true;
            }
            // With five weapon slots, i stays below 5 here, so i+1 reaches at most 5 and stays
            // within the six-slot mNPCID.
            if (i + 1 <= 6)
            {
                mNPCID[i + 1] = aItem.ID;
            }
        }

        mCastleNpc[0] = new TNpcData(mNPCID[0], new Vector3(-1.464133f, -87.02429f, 35.60059f), eSangoAnim.Bust, new Vector3(0.0f, 0.0f, 0.0f), 0, false);
        mCastleNpc[1] = new TNpcData(mNPCID[1], new Vector3(-1.5f, -96.4642f, 49.84705f), eSangoAnim.Bust, new Vector3(0.0f, 180.0f, 0.0f), aItemWeapon[0], aFCardAy[0]);
        for (int i = 2; i < 6; i++)
        {
            // Slots 2 to 5 form a row 1.5 apart at z 51.35: x is −3.75, −2.25, −0.75 and 0.75 for
            // i = 2, 3, 4, 5.
            mCastleNpc[i] = new TNpcData(mNPCID[i], new Vector3(-3.75f + (i - 2) * 1.5f, -96.4642f, 51.34705f), eSangoAnim.Ready, new Vector3(0.0f, 180.0f, 0.0f), aItemWeapon[i - 1], aFCardAy[i - 1]);
        }
    }
    /// <summary>
    /// Shows or hides every avatar. NPCs replay Ready in SiegePvE mode and Idle in Normal mode.
    /// When shown, index 0 (the local player) plays a random greeting picked by body type; every
    /// other entry, and index 0 when hiding, calls Move.Show.
    /// </summary>
    public void Visible(bool iVisible)
    {
        mNpcShowFlag = iVisible;
        for (int i = 0; i < mNpcList.Count; i++)
        {
            mNpcList[i].gameObject.SetActive(iVisible);
            if (MMapChanSys.Self.mMode == ePuzzleMode.SiegePvE)
            {
                // 攻城旗主
                MGameSys.DoStartCoroutine(mNpcList[i].PlayAnim(eSangoAnim.Ready));
            }
            else if (MMapChanSys.Self.mMode == ePuzzleMode.Normal)
            {
                MGameSys.DoStartCoroutine(mNpcList[i].PlayAnim(eSangoAnim.Idle));
            }
        }
        for (int i = 0; i < mPlayerList.Count; i++)
        { 
            mPlayerList[i].RoleAvatar.gameObject.SetActive(iVisible);
            if (i == 0 && iVisible)
            {
                int aRandom = 0;
                if (mPlayerList[i].RoleAvatar.mBodyType == "SC")
                {
                    aRandom = Random.Range(0, mSelfAnimForLobbySCAy.Length);
                    MGameSys.DoStartCoroutine(mPlayerList[i].RoleAvatar.PlayAnim(mSelfAnimForLobbySCAy[aRandom]));
                }
                else
                {
                    aRandom = Random.Range(0, mSelfAnimForLobbyAy.Length);
                    MGameSys.DoStartCoroutine(mPlayerList[i].RoleAvatar.PlayAnim(mSelfAnimForLobbyAy[aRandom]));
                }
            }
            else
            {
                mPlayerList[i].RoleMove.Show();
            }
        }
    }

    /// <summary>
    /// Ignores the local player's own ID. Only the first avatar with a matching ID is moved, and an
    /// unknown ID does nothing.
    /// </summary>
    public void PlayerMove(uint iMainID, Vector3 iPos, byte iFloor)
    {
        if (GManData.mPlayer.ManID == iMainID) return;
        for (int i = 0; i < mPlayerList.Count; i++)
        {
            if (mPlayerList[i].MainID == iMainID)
            {
                mPlayerList[i].RoleMove.MoveTo(iPos, iFloor);
                break;
            }
        }
    }

    /// <summary>
    /// Handles only the queue head. An early exit leaves the head in place so it is tried again on
    /// a later batch; a finished build removes it.
    /// </summary>
    IEnumerator BatchesBuild()
    {
        if (mWaitBuildList.Count == 0) yield break;
        mBuildingFlag = true;
        uint aMainID = mWaitBuildList[0].MainID;

        if (mWaitBuildList[0].Kind == 0)
        {
            // Kind 0 waits while team members are switched off on the Normal map, and on the Boss
            // and Guild maps; it builds on other maps such as Castle.
            if (!TGameSettingManager.Self.GetSettings().bShowTeamMember &&
                MLobbyMap.sNowMapState == eMap.Normal) yield break;
            if (MLobbyMap.sNowMapState == eMap.Boss) yield break;
            if (MLobbyMap.sNowMapState == eMap.Guild) yield break;
            if (mWaitBuildList.Count == 0) yield break;
            yield return StartCoroutine(BuildNpc(mWaitBuildList[0].NpcData));
            mNpcList.Add(mTempAvatar);
            if (mWaitBuildList.Count == 0) yield break;
            BuildName(mTempAvatar.gameObject, mWaitBuildList[0].Name);
            // Adding an interval and reallocating mNowTimeAy gives the new NPC a timer and
            // restarts all existing ones.
            mRandomList.Add(Random.Range(10, 20));
            mNowTimeAy = new float[mRandomList.Count];
        }
        else if (mWaitBuildList[0].Kind == 1)
        {
            // With other players switched off, the head stays queued and blocks the entries behind
            // it.
            if (!TGameSettingManager.Self.GetSettings().bViewOtherPlayer) yield break;

            // The test is strict: with a cap of 5 and a count of 5 the build still runs, so up to
            // cap+1 players are built. Over the cap, the head moves to the tail so later entries
            // get a turn.
            if (mPlayerCount > mLimitPlayerCount)
            {
                mBuildingFlag = false;
                if (mWaitBuildList.Count == 0) yield break;
                TBuildNpcData aData = mWaitBuildList[0];
                mWaitBuildList.RemoveAt(0);
                mWaitBuildList.Add(aData);
                yield break;
            }
            // In the Boss puzzle mode the head stays queued until the mode changes.
            if (MMapChanSys.Self.mMode == ePuzzleMode.Boss) yield break;
            yield return StartCoroutine(BuildMovePlayer(mWaitBuildList[0].MainID, 
                mWaitBuildList[0].Name, 
                (ushort)mWaitBuildList[0].NpcData.ID, 
                false, 
                mWaitBuildList[0].NpcData.Pos, 
                mWaitBuildList[0].NpcData.WeaponID, 
                mWaitBuildList[0].NpcData.FCard));
            // A player who left during the build is no longer at the head (RemovePlayer took him
            // off), so his avatar goes.
            if (mWaitBuildList.Count == 0 || mWaitBuildList[0].MainID != aMainID)
            {
                RemovePlayer(aMainID);
                yield break;
            }
        }
        else if (mWaitBuildList[0].Kind == 2)
        {
            // A swap applies to every avatar with the head's ID. With both settings off, or with
            // no such avatar, the entry is simply removed below.
            if (TGameSettingManager.Self.GetSettings().bViewOtherPlayer || TGameSettingManager.Self.GetSettings().bShowTeamMember)
            {
                for (int i = 0; i < mPlayerList.Count; i++)
                {
                    if (mPlayerList[i].MainID == mWaitBuildList[0].MainID)
                    {
                        if (mWaitBuildList.Count == 0) yield break;
                        yield return StartCoroutine(SetNPCID(mPlayerList[i], mWaitBuildList[0].NpcData.ID, mWaitBuildList[0].NpcData.WeaponID, mWaitBuildList[0].NpcData.FCard));
                    }
                }
            }
        }
        // The queue head is removed only after its build finishes, so an entry that is still being
        // built can still be found by the duplicate checks in CreatPlayer and ChangeSoldierMode. A
        // head that RemovePlayer took off meanwhile is not there to remove.
        if (mWaitBuildList.Count == 0 || mWaitBuildList[0].MainID != aMainID) yield break;
        mWaitBuildList.RemoveAt(0);
        // mTempAvatar holds this batch's avatar (a swap's too, set by SetNPCID). It is hidden when
        // the lobby has left its normal state during the build.
        if (TMainUIManger.sLobbyState != eLobbyState.NORMAL)
        {
            mTempAvatar.gameObject.SetActive(false);
        }
        mBuildingFlag = false;
    }
    /// <summary>
    /// Queues another player's avatar as Kind 1 on the Normal and Boss maps only. An ID that is
    /// already built or already queued is ignored. The position is drawn in the same box
    /// BuildLobbyNpc uses.
    /// </summary>
    public void CreatPlayer(uint iMainID, string iName, ushort iSoldierID, ushort iWeaponID, bool iFCard)
    {
        if (MLobbyMap.sNowMapState != eMap.Normal && MLobbyMap.sNowMapState != eMap.Boss) return;
        for (int i = 0; i < mPlayerList.Count; i++)
        {
            if (mPlayerList[i].MainID == iMainID) return;
        }
        for (int i = 0; i < mWaitBuildList.Count; i++)
        {
            if (mWaitBuildList[i].MainID == iMainID) return;
        }
        float aX = Random.Range(-5.1f, 4.1f);
        float aZ = Random.Range(11.8f, 14.1f);

        mWaitBuildList.Add(new TBuildNpcData(1, iMainID, iName, new TNpcData(iSoldierID, new Vector3(aX, -22.3792f, aZ), eSangoAnim.Idle, new Vector3(0.0f, 180.0f, 0.0f), iWeaponID, iFCard)));
    }
    /// <summary>
    /// The player's queued entries go too. After a removal, at most one player from the shared list
    /// who has no avatar is queued, and only while the count is within the cap. CreatPlayer's
    /// duplicate check stops players who are already queued from being added again.
    /// </summary>
    public void RemovePlayer(uint iMainID)
    {
        // Drops all queued entries for the player, including a swap or a build waiting at the
        // head.
        mWaitBuildList.RemoveAll(x => x.MainID == iMainID);
        for (int i = 0; i < mPlayerList.Count; i++)
        {
            if (mPlayerList[i].MainID == iMainID)
            {
                Destroy(mPlayerList[i].RoleAvatar.gameObject);
                mPlayerList.RemoveAt(i);
                // The local player's avatar (BuildMovePlayer1) is not in the count.
                if (iMainID != GManData.mPlayer.ManID) mPlayerCount--;
            }
        }
        // The refill runs while the count is at or below the cap. It scans the shared list in
        // order and queues the first player with no avatar, then stops.
        if (mPlayerCount > mLimitPlayerCount) return;
        bool aHaveAdd = false;
        for (int j = 0; j < GPlayersData.mPlayerAy.Count; j++)
        {
            for (int i = 0; i < mPlayerList.Count; i++)
            {
                if (mPlayerList[i].MainID == GPlayersData.mPlayerAy[j].MainID)
                {
                    aHaveAdd = true;
                    break;
                }
            }
            if (aHaveAdd)
            {
                aHaveAdd = false;
            }
            else
            {
                CreatPlayer(GPlayersData.mPlayerAy[j].MainID,
                    GPlayersData.mPlayerAy[j].Name,
                    GPlayersData.mPlayerAy[j].SoldierID,
                    GPlayersData.mPlayerAy[j].WeaponID,
                    GPlayersData.mPlayerAy[j].FCard);
                return;
            }
        }
    }
    /// <summary>
    /// For a built avatar it queues a Kind 2 swap; the position given is not used, since SetNPCID
    /// does not move the avatar. For a player who is only queued, the queued entry's soldier,
    /// weapon and card are read, changed and written back into its slot. Unknown IDs are ignored.
    /// </summary>
    public void ChangeSoldierMode(uint iMainID, int iSoldierID, int iWeaponID, bool iFCard)
    {
        for (int i = 0; i < mPlayerList.Count; i++)
        {
            if (mPlayerList[i].MainID == iMainID)
            {

                mWaitBuildList.Add(new TBuildNpcData(2, iMainID, string.Empty,
                    new TNpcData(iSoldierID, new Vector3(0.0f, -22.3792f, 0.0f),
                    eSangoAnim.Idle, new Vector3(0.0f, 180.0f, 0.0f), (ushort)iWeaponID, iFCard)));
                return;
            }
        }
        for (int i = 0; i < mWaitBuildList.Count; i++)
        {
            if (mWaitBuildList[i].MainID == iMainID)
            {
                TBuildNpcData aNpcData = mWaitBuildList[i];
                aNpcData.NpcData.ID = iSoldierID;
                aNpcData.NpcData.WeaponID = (ushort)iWeaponID;
                aNpcData.NpcData.FCard = iFCard;
                mWaitBuildList[i] = aNpcData;
                return;
            }
        }
    }

    /// <summary>
    /// 換隊
    /// </summary>
    /// <returns></returns>
    public IEnumerator ChangeTeam()
    {
        // BuildNpc hands its avatar over in mTempAvatar, so a batch (or team change) that is building
        // finishes first, and no batch starts until the team is built.
        while (mBuildingFlag || mTeamBuilding) yield return null;
        // Held until the end, so Update starts no batch while the team is rebuilt.
        mTeamBuilding = true;
        ushort[] aItemIdxAy = GManData.mPlayer.TeamDataAy[GManData.mPlayer.FightTeamIDX].DataAy;
        ushort aLeaderID = GManData.mPlayer.ItemAy[aItemIdxAy[0] - 1].ID;

        ushort aWeaponID = GManData.GetLeaderWeaponID();
        bool aFCard = false;
        if (GMark.Is(GManData.mPlayer.ItemAy[aItemIdxAy[0] - 1].Mark, 1))
        {
            aFCard = true;
        }

        // mPlayerList[0] is the local player's avatar, so its model is swapped to the new leader
        // in place.
        yield return MGameSys.DoStartCoroutine(SetNPCID(mPlayerList[0], aLeaderID, aWeaponID, aFCard));

        int aCount = 1;

        // Stepping i back after each RemoveAt keeps the next entry, which slides into slot i, from
        // being skipped.
        for (int i = 0; i < mWaitBuildList.Count; i++)
        {
            if (mWaitBuildList[i].Kind == 0)
            {
                mWaitBuildList.RemoveAt(i);
                i--;
            }
        }

        // Team members are rebuilt directly rather than queued. Every NPC and every interval is
        // dropped first, then new ones are added member by member.
        for (int i = 0; i < mNpcList.Count; i++)
        {
            Destroy(mNpcList[i].gameObject);
        }
        mNpcList.Clear();
        mRandomList.Clear();
        if (TGameSettingManager.Self.GetSettings().bShowTeamMember)
        {
            for (int i = 1; i < aItemIdxAy.Length; i++)
            {
                if (aItemIdxAy[i] <= 0) continue;
                mLobbyNpc[i].ID = GManData.mPlayer.ItemAy[aItemIdxAy[i] - 1].ID;
                mLobbyNpc[i].WeaponID = GManData.GetWeaponID(aItemIdxAy[i] - 1);
                mLobbyNpc[i].FCard = false;
                if (GMark.Is(GManData.mPlayer.ItemAy[aItemIdxAy[i] - 1].Mark, 1))
                {
                    mLobbyNpc[i].FCard = true;
                }
                yield return MGameSys.DoStartCoroutine(BuildNpc(mLobbyNpc[i]));
                mNpcList.Add(mTempAvatar);
                // Since mNpcList was emptied, aCount−1 is the index of the avatar just added: the
                // first member built is at index 0 while aCount is 1.
                BuildName(mNpcList[aCount - 1].gameObject, TUITextManager.Self.GetUIText(TFileMonster.Self.mMonster.FindData(mLobbyNpc[i].ID).NameID));
                aCount++;
                mRandomList.Add(Random.Range(10, 20));
            }
        }
        mNowTimeAy = new float[mRandomList.Count];
        mTeamBuilding = false;
    }

    /// <summary>
    /// Reactivates the avatar before loading, swaps its model and optional weapon in place, resets
    /// scales, frees lobby bundle data and plays Idle. It leaves the avatar in mTempAvatar so
    /// BatchesBuild can hide it if the lobby state changed.
    /// </summary>
    IEnumerator SetNPCID(TPlayerNpcData iData, int iSoldierID, ushort iWeaponID, bool iFCard)
    {
        iData.RoleAvatar.gameObject.SetActive(true);
        yield return MGameSys.DoStartCoroutine(iData.RoleAvatar.SetNPCID(iSoldierID, iFCard, true));
        iData.RoleAvatar.oRole.transform.localScale =  iData.RoleAvatar.gameObject.GetComponent<Avatar>().mOrigScale;
        iData.RoleAvatar.transform.localScale = Vector3.one;
        iData.RoleAvatar.mShadow.transform.localScale = Vector3.one;
        if (iWeaponID != 0)
        {
            yield return MGameSys.DoStartCoroutine(iData.RoleAvatar.SetWeapon(iWeaponID, true));
        }
        SangoAvatar.FreeBundleDataInLobby();
        yield return StartCoroutine(iData.RoleAvatar.PlayAnim(eSangoAnim.Idle));
        mTempAvatar = iData.RoleAvatar;
    }


    /// <summary>
    /// Next ID for CreatDebugSoldier: builds run while it is at most 70, so IDs 41 to 70 give 30
    /// avatars before it stops.
    /// </summary>
    int mTestID = 41;
    /// <summary>
    /// 創建武將
    /// </summary>
    /// <returns></returns>
    public IEnumerator CreatDebugSoldier()
    {
        // Past 70 nothing is built until ClearDebugSoldier resets the counter.
        if (mTestID > 70) yield break;
        float aX = Random.Range(-5.1f, 4.1f);
        float aZ = Random.Range(11.8f, 14.1f);

        yield return StartCoroutine(BuildNpc(new TNpcData(mTestID, new Vector3(aX, -22.3792f, aZ), eSangoAnim.Idle, new Vector3(0.0f, 180.0f, 0.0f), 0, false)));
        mTestID++;
        mNpcList.Add(mTempAvatar);
    }
    /// <summary>
    /// 清除武將
    /// </summary>
    /// <returns></returns>
    public IEnumerator ClearDebugSoldier()
    {
        // Calls Clear on every NPC in mNpcList, debug or not, then empties the list, unloads
        // unused assets and resets the debug counter.
        for (int i = 0; i < mNpcList.Count; i++)
        {
            mNpcList[i].Clear();
        }
        mNpcList.Clear();

        yield return Resources.UnloadUnusedAssets();
        mTestID = 41;
    }
    /// <summary>
    /// 設置狀態燈號
    /// </summary>
    /// <param name="iManID">玩家ID</param>
    /// <param name="iStatus">燈號</param>
    public void SetStatusIcon(uint iManID, int iStatus)
    {
        // Ignores the local player's own ID. A player with an avatar has the icon updated
        // directly; otherwise the new status is stored in the shared player list, and
        // BuildStatusIcon reads it when that avatar is built.
        if (iManID == GManData.mPlayer.ManID) return;
        for (int i = 0; i < mPlayerList.Count; i++)
        {
            if (mPlayerList[i].MainID == iManID)
            {
                UISprite aIcon = mPlayerList[i].RoleAvatar.GetComponent<UISprite>("Name/StatusIcon");
                if (aIcon == null) break; // only Normal-map players carry an icon; the others keep it in the list
                if (iStatus == 0)
                {
                    aIcon.spriteName = string.Empty;
                    aIcon.gameObject.SetActive(false);
                }
                else
                {
                    aIcon.spriteName = "Mode_000" + iStatus;
                    aIcon.gameObject.SetActive(true);
                }
                return;
            }
        }

        for (int i = 0; i < GPlayersData.mPlayerAy.Count; i++)
        {
            if (GPlayersData.mPlayerAy[i].MainID == iManID)
            {
                // The entry is rebuilt with every field copied and only the status replaced, cast
                // to byte.
                GPlayersData.mPlayerAy[i] = new TPlayerData(GPlayersData.mPlayerAy[i].MainID, GPlayersData.mPlayerAy[i].Name, GPlayersData.mPlayerAy[i].SoldierID, GPlayersData.mPlayerAy[i].WeaponID, GPlayersData.mPlayerAy[i].FCard, (byte)iStatus);
            }
        }
    }

    /// <summary>
    /// Wait in seconds before each queued NPC's next random animation, in the same order as
    /// mNowTimeAy.
    /// </summary>
    List<int> mRandomList;
    /// <summary>
    /// Set by GetRandomPlayerPosition and read by GetEffectTargetPosition, so both refer to the
    /// same avatar.
    /// </summary>
    int mEffectTargetIndex;

    /// <summary>
    /// Boss UIs raise a one-shot flag when the local player attacked; the flag is cleared here and
    /// index 0 (the local player) is returned. MBossUI is checked first. Otherwise a random avatar
    /// is chosen, and an empty list gives the zero vector.
    /// </summary>
    public Vector3 GetPlayerPos()
    {
        Vector3 aPos = new Vector3(0.0f, 0.0f, 0.0f);
        if (mPlayerList.Count > 0)
        {
            if (MBossUI.mSelfAttack)
            {
                MBossUI.mSelfAttack = false;
                aPos = mPlayerList[0].RoleAvatar.gameObject.transform.position;
            }
            else if (MGuildBossUI.mPlayerAttack)
            {
                MGuildBossUI.mPlayerAttack = false;
                aPos = mPlayerList[0].RoleAvatar.gameObject.transform.position;
            }
            else
            {
                int aIndex = Random.Range(0, mPlayerList.Count);

                aPos = mPlayerList[aIndex].RoleAvatar.gameObject.transform.position;
            }
        }

        return aPos;
    }

    /// <summary>
    /// An empty list gives the off-screen point (1000, 1000, 1000). Otherwise it picks an avatar at
    /// random, plays a hit or death animation on it and keeps the index for
    /// GetEffectTargetPosition.
    /// </summary>
    public Vector3 GetRandomPlayerPosition()
    {
        if (mPlayerList.Count == 0)
        {
            return new Vector3(1000, 1000, 1000);
        }
        mEffectTargetIndex = Random.Range(0, mPlayerList.Count);
        
        int aRandom = Random.Range(0, mHitAnimAy.Length);
        MGameSys.DoStartCoroutine(mPlayerList[mEffectTargetIndex].RoleAvatar.PlayAnim(mHitAnimAy[aRandom]));

        return mPlayerList[mEffectTargetIndex].RoleAvatar.gameObject.transform.position;
    }

    public Vector3 GetEffectTargetPosition()
    {
        // With no one left at the picked index (players removed after the pick), the result is off-screen.
        if (mEffectTargetIndex >= mPlayerList.Count)
        {
            return new Vector3(1000, 1000, 1000);
        }

        return mPlayerList[mEffectTargetIndex].RoleAvatar.gameObject.transform.position;
    }

    /// <summary>
    /// Each avatar draws its own hit animation, so about one in four plays Die.
    /// </summary>
    public void AllPlayerHit()
    {
        if (mPlayerList.Count == 0)
        {
            return;
        }
        for (int i = 0; i < mPlayerList.Count; i++)
        {
            int aRandom = Random.Range(0, mHitAnimAy.Length);
            MGameSys.DoStartCoroutine(mPlayerList[i].RoleAvatar.PlayAnim(mHitAnimAy[aRandom]));
        }
    }
    /// <summary>
    /// Returns the position of the last avatar with the local player's ID, or the zero vector when
    /// there is none.
    /// </summary>
    public Vector3 GetSelfPlayerPos()
    {
        Vector3 aPos = new Vector3(0.0f, 0.0f, 0.0f);
        if(mPlayerList != null)
        {
            for (int i = 0; i < mPlayerList.Count; i++)
            {
                if (mPlayerList[i].MainID == GManData.mPlayer.ManID)
                {
                    aPos = mPlayerList[i].RoleAvatar.gameObject.transform.position;
                }
            }
        }
        return aPos;
    }
}
