/*
 * Plays a boss cut-in: a first layer, then a name panel with smoke and the boss's 3D avatar
 * running its ready and attack animations. Init creates the single object and runs Build, which
 * chains BuildUI, BuildNpc and Play as nested coroutines and checks mIsSkip between steps so the
 * sequence can end early. Clicking the white frame calls SkipEvent, which speeds up global time,
 * and Build restores it after Play. Free destroys the avatar and the root and clears Self.
 */
using System.Collections;
using UnityEngine;

public class MBossAnimation : MonoBehaviour
{
    public static MBossAnimation	Self;
	
	/// <summary>
	/// The avatar's local position under this object, applied in BuildNpc after the avatar is
	/// parented.
	/// </summary>
	private Vector3	mAvatarPos = new Vector3( 1.471381f, -384.8508f, -206.6378f );
    private SangoAvatar	mAvatar;
	
	private GameObject		mBossAnimationObj;
	private GameObject		mAnimOne;
	private GameObject		mAnimTwo;
	private TextMesh		mName;
	private UISprite		mBoss;
	private ParticleEmitter	mSmoke1;
	private ParticleEmitter	mSmoke2;
	private GameObject		mNameFrame;
	private GameObject		mEffectLine;
    private GameObject      mWhiteFrame;
	
    private TFileMonsterDataC   mNpc;
    private ushort			    mWeaponID;
    private bool			    mIsSkip;
	/// <summary>
	/// Smoke tint indexed by the monster's EME value, so valid indices are 0..6. Entry 0 has zero
	/// alpha, and entries 1 to 6 share the same partial alpha.
	/// </summary>
	private Color[]			mSmokeColor = 
	{
        new Color( 0.0f, 0.0f, 0.0f, 0.00f ),
        new Color( 0.0784314f, 0.5882353f, 0.2352941f, 0.3921569f ),
        new Color( 0.7058824f, 0.1176471f, 0.0f, 0.3921569f ),
        new Color( 0.2745098f, 0.7450981f, 1.0f, 0.3921569f ),
        new Color( 0.3137255f, 0.2745098f, 1.0f, 0.3921569f ),
        new Color( 0.9803922f, 1.0f, 0.3137255f, 0.3921569f ),
        new Color( 0.9803922f, 0.5843138f, 0.9803922f, 0.3921569f )
	};
	
	//##############################################################################################
	public static IEnumerator Init( int iNpcID, ushort iWeaponID )
	{
        yield return true;

        if( Self != null )
            yield break;

        Self = new GameObject( "Transitions" ).AddComponent<MBossAnimation>();

		yield return Self.StartCoroutine( Self.Build( iNpcID, iWeaponID ) );
	}
	//############################################################################################
    public static IEnumerator Free()
    {
        if( Self == null )
            yield break;

        // The avatar is its own GameObject, so it is destroyed explicitly when present. It is null
        // if Free runs before BuildNpc has created it.
        if( Self.mAvatar != null )
            GameObject.Destroy( Self.mAvatar.gameObject );

        GameObject.Destroy( Self.gameObject );

        Self = null;
    }
	
    private IEnumerator Build( int iNpcID, ushort iWeaponID )
    {
        // The boss data is looked up once here. BuildNpc and Play read mNpc for its ID, name, EME
        // and special attack.
        mNpc = TFileMonster.Self.mMonster.FindData( iNpcID );
        mWeaponID = iWeaponID;

        yield return StartCoroutine( BuildUI() );

        if( mIsSkip )
            yield break;

        yield return StartCoroutine( BuildNpc() );

        if( mIsSkip )
            yield break;


        yield return StartCoroutine( Play() );
        Time.timeScale = 1;
    }
	
	private IEnumerator BuildUI()
	{
        yield return true;

		mIsSkip = false;
		
		mBossAnimationObj = GBuild.BuildPrefab( "Puzzle/BossAnimation" );
		
		mAnimOne = mBossAnimationObj.FindChild( "AnimOne" ).gameObject;
		mAnimOne.FindChild( "BossAppear" ).GetComponent<UISprite>().atlas = Puzzle.Self.mFontAtlas;
		
		mAnimTwo = mBossAnimationObj.FindChild( "AnimTwo" ).gameObject;
		mName = mAnimTwo.GetComponent<TextMesh>( "Word_Name" );
		mNameFrame = mAnimTwo.FindChild( "NameFrame" ).gameObject;
		
		if( CSystem.cLanguage == "EN" )
		{
			mName.characterSize = 7.3f;
			mNameFrame.LocalScale( new Vector3( 600, 100, 1 ) );
		}
		
		TDynamicTextManager.Self.AddFont( mName );
		mBoss = mAnimOne.GetComponent<UISprite>( "BossAppear" );
		mSmoke1 = mAnimTwo.GetComponent<ParticleEmitter>( "smoke" );
		mSmoke1.emit = false;
		mSmoke2 = mAnimTwo.GetComponent<ParticleEmitter>( "smoke/smoke" );
		mSmoke2.emit = false;
		mEffectLine = mAnimTwo.FindChild( "EffectLine" ).gameObject;
		
		mWhiteFrame = mAnimOne.FindChild( "WhiteFrame" ).gameObject;
		// The collider makes the white frame clickable, and UIButtonMessage sends a SkipEvent
		// message to this object on click. Without the collider the click would not reach it.
		BoxCollider aBox = mWhiteFrame.AddComponent<BoxCollider>();
        aBox.center = new Vector3( 0.5f,  -0.5f, 0 );
		aBox.size = new Vector3( 2, 2, 0 );
		UIButtonMessage aBtnEvent = mWhiteFrame.AddComponent<UIButtonMessage>();
		aBtnEvent.target = this.gameObject;
		aBtnEvent.functionName = "SkipEvent";
		aBtnEvent.trigger = UIButtonMessage.Trigger.OnClick;
		
		this.mAnimOne.SetActive( false );
		this.mAnimTwo.SetActive( false );
		MGameSys.Self.Anchor2D.AddChild( Self.gameObject );
		Self.LocalScale( Vector3.one );
		Self.LocalPostion( Vector3.zero );
		
		this.AddChild( mBossAnimationObj );
		mBossAnimationObj.LocalScale( Vector3.one );
	}
	
	public IEnumerator BuildNpc()
	{
        if( mIsSkip )
            yield break;
		
		// aAvatar is read below for its mOrigScale. The SetNPCID and SetWeapon coroutines must
		// finish before the object is placed.
		GameObject aObj = new GameObject( "Npc" + mNpc.ID );
		Avatar aAvatar = aObj.AddComponent<Avatar>();
		mAvatar = aObj.AddComponent<SangoAvatar>();
		
		yield return StartCoroutine( mAvatar.SetNPCID( mNpc.ID ) );
		
        if( mIsSkip )
            yield break;
		
		yield return StartCoroutine( mAvatar.SetWeapon( mWeaponID, true ) );
		
        if( mIsSkip )
            yield break;
		mAvatar.gameObject.SetActive( false );
		Self.AddChild( mAvatar.gameObject );
		mAvatar.transform.eulerAngles = new Vector3( 0, 180, 0 );
		this.AddChild( mAvatar.gameObject );
		// For example, an mOrigScale of (0.5, 1) gives a local scale of (1.6, 3.2, 3.2). The z
		// value is always 3.2.
		mAvatar.LocalScale( new Vector3( 3.2f * aAvatar.mOrigScale.x, 3.2f * aAvatar.mOrigScale.y, 3.2f ) );
		mAvatar.transform.localPosition = mAvatarPos;
		
		// The name comes from the UI text table by NameID and is wrapped in black color markup
		// before it is shown.
		mName.text = TUITextManager.Self.GetUIText( mNpc.NameID ).ToHtmlColor( "#000000" );

		// sharedMaterial changes the material that every renderer sharing it uses, not a
		// per-object copy. The color is chosen by casting EME to an index into mSmokeColor.
		mSmoke1.gameObject.renderer.sharedMaterial.SetColor( "_EmisColor", mSmokeColor[ ( int )mNpc.EME ] );
	}
	
	private IEnumerator Play()
	{
		// WaitForSeconds runs on scaled time, so after SkipEvent sets the scale to 3 the
		// 1.5-second pause below takes about 0.5 real seconds.
		mAnimOne.SetActive( true );
		//#################################################################################################
        if( mIsSkip )
            yield break;
		//#################################################################################################
		yield return new WaitForSeconds( 1.5f );
		//#################################################################################################
        if( mIsSkip )
            yield break;
		//#################################################################################################
		mAnimTwo.SetActive( true );
		mSmoke1.emit = true;
		mSmoke2.emit = true;
		
		mAvatar.gameObject.SetActive( true );
		yield return StartCoroutine( mAvatar.PlayAnim( eSangoAnim.Ready ) );
		
        if( mIsSkip )
            yield break;
		
		float aAnimTime = 0.0f;
		
		// GetSpAtk picks the attack. 0 plays Atk1, 1 to 3 play SpAtk1 to SpAtk3, and any other
		// value plays no attack before the closing pause.
		switch( TFileMonster.Self.GetSpAtk( mNpc.ID ) )
		{
		case 0:
			yield return StartCoroutine( mAvatar.PlayAnim( eSangoAnim.Atk1 ) );
			aAnimTime = mAvatar.GetAnimTime( eSangoAnim.Atk1 );
			break;
		case 1:
			yield return StartCoroutine( mAvatar.PlayAnim( eSangoAnim.SpAtk1 ) );
			aAnimTime = mAvatar.GetAnimTime( eSangoAnim.SpAtk1 );
			break;
		case 2:
			yield return StartCoroutine( mAvatar.PlayAnim( eSangoAnim.SpAtk2 ) );
			aAnimTime = mAvatar.GetAnimTime( eSangoAnim.SpAtk2 );
			break;
		case 3:
			yield return StartCoroutine( mAvatar.PlayAnim( eSangoAnim.SpAtk3 ) );
			aAnimTime = mAvatar.GetAnimTime( eSangoAnim.SpAtk3 );
			break;
		}
		
		if( mIsSkip )
			yield break;
		
		aAnimTime += 1.0f;
		yield return new WaitForSeconds( 0.5f );
		if( mIsSkip )
			yield break;
	}
	
	/// <summary>
	/// It is invoked by name through the UIButtonMessage set up in BuildUI, and it speeds the
	/// cut-in up rather than ending it.
	/// </summary>
	private void SkipEvent()
	{	
		// Time.timeScale is global and affects every scaled timer and animation. Build sets it
		// back when the cut-in ends.
		Time.timeScale = 3;
	}
}
