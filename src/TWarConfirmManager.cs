/*
 * Lazy singleton for the war-confirm screen. Init creates Self once, loads the WarConfirm bundle
 * into WarConfirmFinishData, and then initialises TSoldierPicManager. Free detaches the UI,
 * releases the atlas and the bundle, destroys the UI and clears Self.
 */
using UnityEngine;
using System.Collections;

public class TWarConfirmManager
{
    public static TWarConfirmManager Self;
    public MWarConfirmUI mUI;

    public static IEnumerator Init()
    {
        // Self is assigned before loading, so a second Init returns at once even if mUI is still
        // null.
        if( Self != null ) yield break;

        Self = new TWarConfirmManager();
        yield return MGameSys.Self.StartCoroutine( GAssetDLoad.LoadAsset( CBundle.WarConfirm, Self.WarConfirmFinishData ) );
        yield return MGameSys.Self.StartCoroutine( TSoldierPicManager.Init() );

    }

    public static IEnumerator Free()
    {
        if( Self == null ) yield break;
        // Free assumes the load finished; a null mUI would throw here.
        Self.mUI.RemoveParent();
        GAltasManger.FreeAltasBundle( Self.mUI.gameObject );
        GAssetDLoad.FreeBundle( CBundle.WarConfirm );
        Self.mUI.Free();
        Self = null;
    }

    IEnumerator WarConfirmFinishData( Object[] iBundle )
    {
        yield return true;
        GameObject aMainObj = iBundle.Build( "WarConfirm", "WarConfirm" );
        mUI = aMainObj.AddComponent< MWarConfirmUI >();
        // Shifted 1000 on x while PlugBackAlta yields, and shifted back afterwards, so the net
        // position is unchanged.
        mUI.transform.Translate( 1000, 0, 0 );
        yield return MGameSys.Self.StartCoroutine( GAltasManger.PlugBackAlta( aMainObj ) );
        mUI.gameObject.SetActive( false );
        mUI.transform.Translate( -1000, 0, 0 );
        MGameSys.Self.Anchor2D.AddChild( mUI.gameObject );
        mUI.LocalScale( Vector3.one );
        // The position is recorded after parenting to Anchor2D, so it is the anchored local
        // position.
        mUI.mOrinPos = mUI.transform.localPosition;
        mUI.HidePos = new Vector3( 724.29f, 0, 0 );
        mUI.Init();
    }

}
