/*
 * Lazy singleton for the welcome panel. It is created only when bulletins exist, built from the
 * Welcome bundle and then initialised. Free waits one frame, then detaches the panel, releases the
 * atlas and the bundle, destroys the panel and clears Self.
 */
using UnityEngine;
using System.Collections;
public class TWelcomeManager
{
    public static TWelcomeManager Self;
    public MWelcomeUI mUI;

    public static IEnumerator Init()
    {
        yield return true;
        // With no bulletins, Self stays null and no panel is built. This check also guarantees the
        // element 0 that MWelcomeUI.Init reads.
        if( Self != null || MWelcomeUI.mSystemBulletinAy == null || MWelcomeUI.mSystemBulletinAy.Length == 0 )
        {
            yield break;
        }

        Self = new TWelcomeManager();
        yield return MGameSys.Self.StartCoroutine( GAssetDLoad.LoadAsset( CBundle.Welcome, Self.WelcomeFinishData ) );

    }

    public static IEnumerator Free()
    {
        if( Self == null ) yield break;
        // The one-frame wait before teardown is taken only when Self is set.
        yield return true;
        Self.mUI.RemoveParent();
        GAltasManger.FreeAltasBundle( Self.mUI.gameObject );
        GAssetDLoad.FreeBundle( CBundle.Welcome );
        Self.mUI.Free();
        Self = null;
    }

    IEnumerator WelcomeFinishData( Object[] iBundle )
    {
        yield return true;
        GameObject aMainObj = iBundle.Build( "Welcome", "Welcome" );
        mUI = aMainObj.AddComponent< MWelcomeUI >();
        // The +1000 x shift lasts only while PlugBackAlta yields.
        mUI.transform.Translate( 1000, 0, 0 );
        yield return MGameSys.Self.StartCoroutine( GAltasManger.PlugBackAlta( aMainObj ) );
        mUI.gameObject.SetActive( false );
        mUI.transform.Translate( -1000, 0, 0 );
        MGameSys.Self.Anchor2D.AddChild( mUI.gameObject );
        mUI.LocalScale( Vector3.one );

        // Unlike the war managers, no mOrinPos or HidePos is set. MWelcomeUI.Init places the panel
        // itself.
        mUI.Init();
    }

}
