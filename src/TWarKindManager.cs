/*
 * Lazy singleton for the war-kind menu. Init creates Self once and loads the MapWarList bundle
 * into FinishData. FinishData builds the object, attaches MWarKindUI, restores its atlases,
 * parents it under Anchor2D and calls Init on it. Free reverses this.
 */
using UnityEngine;
using System.Collections;

public class TWarKindManager
{
    public static TWarKindManager Self;
    public MWarKindUI mUI;


    public static IEnumerator Init()
    {
        // Self is set before the load completes, so a repeat Init returns even while mUI is unset.
        if( Self != null ) yield break;

        Self = new TWarKindManager();
        yield return MGameSys.Self.StartCoroutine( GAssetDLoad.LoadAsset( CBundle.MapWarList, Self.FinishData ) );

    }

    public static IEnumerator Free()
    {
        if( Self == null ) yield break;
        Self.mUI.RemoveParent();
        GAltasManger.FreeAltasBundle( Self.mUI.gameObject );
        GAssetDLoad.FreeBundle( CBundle.MapWarList );
        Self.mUI.Free();
        Self = null;
    }

    IEnumerator FinishData( Object[] iBundle )
    {
        yield return true;
        GameObject aMainObj = iBundle.Build( "MapWarList", "MapWarList" );
        mUI = aMainObj.AddComponent< MWarKindUI >();
        // A temporary +1000 x offset held across the atlas coroutine and undone afterwards.
        mUI.transform.Translate( 1000, 0, 0 );
        yield return MGameSys.Self.StartCoroutine( GAltasManger.PlugBackAlta( aMainObj ) );
        mUI.gameObject.SetActive( false );
        mUI.transform.Translate( -1000, 0, 0 );
        MGameSys.Self.Anchor2D.AddChild( mUI.gameObject );
        mUI.LocalScale( Vector3.one );
        // mOrinPos is read from the anchored local position. HidePos is set before Init runs.
        mUI.mOrinPos = mUI.transform.localPosition;
        mUI.HidePos = new Vector3( 724.29f, 0, 0 );
        mUI.Init();
    }    
}
