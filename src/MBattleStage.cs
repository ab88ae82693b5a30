/*
 * Shows a battle counter with two two-digit numbers, one per side, built from digit sprites. Init
 * creates the single MBattleStage object and waits for BuildUI, which loads the prefab, wires four
 * digit sprites and gives the title word a language atlas, leaving the stage hidden. Play sets the
 * digits and shows the stage, and Stop hides it. Free destroys it and clears Self so Init can
 * build it again.
 */
using System.Collections;
using UnityEngine;

public class MBattleStage : MonoBehaviour
{
	public static MBattleStage	Self;
	
    private GameObject	mBattleStageObj;

    /// <summary>
    /// Index 1 holds the tens digit and index 0 the units digit, and Play relies on this order.
    /// </summary>
    private UISprite[]	mSonNum;
    private UISprite[]	mMonNum;
	private UISprite	mBattleWord;
	
	private string[]	mNumStrAy = new string[]{ "BattleNum_0001", "BattleNum_0002", "BattleNum_0003", "BattleNum_0004", "BattleNum_0005", "BattleNum_0006", "BattleNum_0007", "BattleNum_0008", "BattleNum_0009", "BattleNum_0010" };
	
    //#################################################################################################################
	
    public static IEnumerator Init()
    {
        // Iterator bodies run only when enumerated, so nothing happens until this is started as a
        // coroutine, and this first yield delays the work by one frame.
        yield return true;

        if( Self != null )
            yield break;

        Self = new GameObject( "BattleStage" ).AddComponent<MBattleStage>();

        yield return Self.StartCoroutine( Self.BuildUI() );
    }
	
    private IEnumerator BuildUI()
    {
        yield return true;
		
        mBattleStageObj = GBuild.BuildPrefab( "Puzzle/BattleStage" );
		
		mSonNum = new UISprite[ 2 ];
		mMonNum = new UISprite[ 2 ];
		
		mSonNum[ 1 ] = mBattleStageObj.GetComponent<UISprite>( "BattleNum_1" );
		mSonNum[ 0 ] = mBattleStageObj.GetComponent<UISprite>( "BattleNum_2" );
		mMonNum[ 1 ] = mBattleStageObj.GetComponent<UISprite>( "BattleNum_3" );
		mMonNum[ 0 ] = mBattleStageObj.GetComponent<UISprite>( "BattleNum_4" );

        Self.gameObject.SetActive( false );
		
		MGameSys.Self.Anchor2D.AddChild( Self.gameObject );
		this.LocalPostion( Vector3.zero );
		gameObject.LocalScale( Vector3.one );
		
		this.AddChild( mBattleStageObj );
		mBattleStageObj.LocalScale( Vector3.one );
		string aPath = "Puzzle/Language/";
		// HK uses the TW atlas and MA uses SC, and any unlisted code falls back to TW.
		switch( CSystem.cLanguage )
		{
		case "TW":
		case "HK":
			aPath += "TW";
			break;
		case "SC":
		case "MA":
			aPath += "SC";
			break;
		case "TAI":
			aPath += "TAI";
			break;
		case "EN":
			aPath += "EN";
			break;
		case "KR":
			aPath += "KR";
			break;
		case "ID":
			aPath += "ID";
			break;
		default:
			aPath += "TW";
			break;
		}
		
		UIAtlas aFontAtlas = ( Resources.Load( aPath + "/GameUiLanguage", typeof( GameObject ) ) as GameObject ).transform.GetComponent<UIAtlas>();
		
		mBattleWord = mBattleStageObj.GetComponent<UISprite>( "Battle_Word" );
        mBattleWord.atlas = aFontAtlas;

    }
	
	public static IEnumerator Free()
	{
		if( Self == null )
			yield break;
		
		// Unity's overloaded null check also catches an object that was already destroyed
		// elsewhere.
		if( Self.gameObject == null )
			yield break;
			
		GameObject.Destroy( Self.gameObject );
		
		Self = null;
	}
	//#########################################################################################################
    public void Play( int iSon, int iMon )
    {
		// For iSon = 7 the tens index is 0, which hides the tens sprite so no leading zero shows,
		// and the units index is 7. iSon = 25 gives indices 2 and 5. The digits index the
		// ten-entry table, so counts must lie in 0..99.
		mSonNum[ 1 ].spriteName = mNumStrAy[ Mathf.FloorToInt( iSon / 10 ) ];
	    mSonNum[ 1 ].gameObject.SetActive( mSonNum[ 1 ].spriteName != mNumStrAy[ 0 ] );
	    mSonNum[ 0 ].spriteName = mNumStrAy[ iSon % 10 ];
		
	    mMonNum[ 1 ].spriteName = mNumStrAy[ Mathf.FloorToInt( iMon / 10 ) ];
	    mMonNum[ 1 ].gameObject.SetActive( mMonNum[ 1 ].spriteName != mNumStrAy[ 0 ] );
	    mMonNum[ 0 ].spriteName = mNumStrAy[ iMon % 10 ];
		
		Self.gameObject.SetActive( true );
	}
	
	public void Stop()
	{
		 Self.gameObject.SetActive( false );
	}
}
