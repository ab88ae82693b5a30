/*
 * Makes one login-screen NPC play idle animations on a random timer and react to a tap by waving
 * and starting its cutscene. Awake picks the cutscene type and NPC index from the game object's
 * name and the login map type, then arms the idle timer. Update keeps cycling random idle
 * animations until player creation succeeds. It handles a new touch only while the select-button
 * panel is in create mode, no cutscene is showing or stopped, and creation has not succeeded. The
 * SangoAvatar component on the same object plays the animations.
 */
using UnityEngine;

public class TNpcTouch : MonoBehaviour
{
    /// <summary>
    /// These are the bounds for the idle delay in seconds. Random.Range with ints excludes the
    /// upper bound, so delays run from 7 to 13.
    /// </summary>
    private const int cMinSecond = 7;
    private const int cMaxSecond = 14;

    private RaycastHit mHit;
    private TCutsceneType mCutsceneType;
    private byte mNpcIndex;
    private eSangoAnim mSangoAnim;
    private float mDelayTime;
    private bool bPlayAni;
    public bool bSelect;

    void Awake()
    {
        // A name not matched below keeps the field defaults: NPC index 0 and the enum's default
        // cutscene type.
        if (gameObject.name == "Npc1")
        {
            switch (CSystem.cLoginMapType)
            {
                case (int)TLoginMapType.SANGO_LU1:
                    // Quality level 1 gets one cutscene type and every other level gets a second
                    // one. The default case repeats this choice.
                    if (QualitySettings.GetQualityLevel() == 1)
                    {
                        mCutsceneType = TCutsceneType.CY_SUNQUAN;
                    }
                    else
                    {
                        mCutsceneType = TCutsceneType.CY_LOW_CY_SUNQUAN;
                    }
                    break;

                case (int)TLoginMapType.SANGO_LU2:
                    mCutsceneType = TCutsceneType.CY_SUNQUAN2;
                    break;

                case (int)TLoginMapType.TABLE_BOARD:
                    mCutsceneType = TCutsceneType.CY_SUNQUAN3;
                    break;

                default:
                    if (QualitySettings.GetQualityLevel() == 1)
                    {
                        mCutsceneType = TCutsceneType.CY_SUNQUAN;
                    }
                    else
                    {
                        mCutsceneType = TCutsceneType.CY_LOW_CY_SUNQUAN;
                    }
                    break;
            }
            
            mNpcIndex = 1;
        }
        else if (gameObject.name == "Npc5")
        {
            switch (CSystem.cLoginMapType)
            {
                case (int)TLoginMapType.SANGO_LU1:
                    mCutsceneType = TCutsceneType.CY_CAOCAO;
                    break;

                case (int)TLoginMapType.SANGO_LU2:
                    mCutsceneType = TCutsceneType.CY_CAOCAO2;
                    break;

                case (int)TLoginMapType.TABLE_BOARD:
                    mCutsceneType = TCutsceneType.CY_CAOCAO3;
                    break;
                
                default:
                    mCutsceneType = TCutsceneType.CY_CAOCAO;
                    break;
            }
            
            mNpcIndex = 2;
        }
        else if (gameObject.name == "Npc9")
        {
            switch (CSystem.cLoginMapType)
            {
                case (int)TLoginMapType.SANGO_LU1:
                    mCutsceneType = TCutsceneType.CY_LIUBEI;
                    break;
                
                case (int)TLoginMapType.SANGO_LU2:
                    mCutsceneType = TCutsceneType.CY_LIUBEI2;
                    break;

                case (int)TLoginMapType.TABLE_BOARD:
                    mCutsceneType = TCutsceneType.CY_LIUBEI3;
                    break;
                
                default:
                    mCutsceneType = TCutsceneType.CY_LIUBEI;
                    break;
            }
            
            mNpcIndex = 0;
        }
        else if (gameObject.name == "Npc10028")
        {            
			switch (CSystem.cLoginMapType)
            {
                case (int)TLoginMapType.SANGO_LU1:
                    mCutsceneType = TCutsceneType.CY_LUIBU3;
                    break;
                
                case (int)TLoginMapType.SANGO_LU2:
                    mCutsceneType = TCutsceneType.CY_LUIBU3;
                    break;

                case (int)TLoginMapType.TABLE_BOARD:
                    mCutsceneType = TCutsceneType.CY_LUIBU3;
                    break;
                
                default:
                    mCutsceneType = TCutsceneType.CY_LUIBU3;
                    break;
            }
            
            mNpcIndex = 3;
        }

        // This arms the timer without playing, so the first idle animation waits 7 to 13 seconds.
        InitPlayAni();
    }
        
    void Update()
    {    
        if (!TCreatPlayerManager.Self.mSortInfoUI.bCreatePlayerSuccess)
        {
            // When the flag is clear, one random animation starts and a new delay is drawn. The
            // flag then stays set until the delay runs out, so the frame after it expires plays
            // again.
            if (!bPlayAni)
            {
                bPlayAni = true;
                PlayNpcAni();
            }
            else
            {
                mDelayTime -= Time.deltaTime;

                if (mDelayTime <= 0)
                {
                    bPlayAni = false;
                }
            }
        }
        
        if (!TCreatPlayerManager.Self.mSelectBtnUI.bCreatePlayer || TCutsceneMgr.Self.mCutsceneUI.GetActive() || TCutsceneMgr.Self.mCutsceneUI.GetStop() ||
            TCreatPlayerManager.Self.mSortInfoUI.bCreatePlayerSuccess)
        {
            return;
        }

        // Only the first touch triggers selection, and only in the frame it begins.
        if (Input.touchCount > 0)
        {
            if (Input.GetTouch(0).phase == TouchPhase.Began)
            {
                Npctouch();
            }
        }
    }
    
    public void Npctouch()
    {
        // The ray goes from the main camera through the mouse position, up to 10000 units. Every
        // NPC runs this test, and only the one whose name equals the hit object's name reacts.
        Ray aRay = Camera.main.ScreenPointToRay(Input.mousePosition);

        if (Physics.Raycast(aRay, out mHit,10000f))
        {
            if (mHit.collider.gameObject.name == gameObject.name)
            {
                TCreatPlayerManager.Self.mSelectBtnUI.SelectToNpc();
                bSelect = true;

                PlayNpcAni(eSangoAnim.Wave);
                // Resetting the timer after the wave keeps an idle animation from cutting in for
                // another 7 to 13 seconds.
                InitPlayAni();

                TCutsceneMgr.Self.StartCutscene(mCutsceneType);
            }
        }
    }

    private void PlayNpcAni()
    {
        // For example, a draw of 10 for the delay and 2 for the index plays Salute, and Update
        // replays after about ten seconds. Range(0, 4) yields 0 to 3, so exactly one of the four
        // branches runs.
        mDelayTime = Random.Range(cMinSecond, cMaxSecond);
        int aPlayAnimdIndex = Random.Range(0, 4);

        if (aPlayAnimdIndex == 0)
        {
            mSangoAnim = eSangoAnim.Kiss;
        }
        else if (aPlayAnimdIndex == 1)
        {
            mSangoAnim = eSangoAnim.Shy;
        }
        else if (aPlayAnimdIndex == 2)
        {
            mSangoAnim = eSangoAnim.Salute;
        }
        else if (aPlayAnimdIndex == 3)
        {
            mSangoAnim = eSangoAnim.Smile;
        }

        StartCoroutine(gameObject.GetComponent<SangoAvatar>().PlayAnim(mSangoAnim));
    }

    public void PlayNpcAni(eSangoAnim iSangoAnim)
    {
        // This plays a chosen animation without touching the idle timer; the caller resets the
        // timer if needed.
        mSangoAnim = iSangoAnim;
        StartCoroutine(gameObject.GetComponent<SangoAvatar>().PlayAnim(mSangoAnim));
    }

    public void InitPlayAni()
    {
        mDelayTime = Random.Range(cMinSecond, cMaxSecond);
        bPlayAni = true;
    }

    public byte GetNpcIndex()
    {
        return mNpcIndex;
    }
}
