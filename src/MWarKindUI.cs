/*
 * Builds a five-entry war-mode menu by filling in one template button from the prefab and cloning
 * it for the other four. Each entry gets a label, a picture and an MItem index. Every entry routes
 * its click to WarEvent. WarEvent reads the index and either opens the Lubu war screen, loading
 * its manager first if needed, or sets a state on the main war UI and opens it. The static
 * GMsgWar.mIsLubuWar flag records which of the two was chosen. ToWarKind makes this menu current
 * and points the back button at the lobby.
 */
using UnityEngine;
using System.Collections;

public class MWarKindUI : MBaseUI
{
    public MWarKindUI()
    {
    }
    public void Init()
    {
        int iNum = 5;
        UIButtonMessage[] iUIBtnAy = new UIButtonMessage[iNum];
        // Only slot 0 comes from the prefab. MItem is added and "New" and "Mark" are hidden before
        // slots 1 to 4 are built from this object below.
        iUIBtnAy[0] = this.AddComponent< UIButtonMessage >( "Frame/Frame" );
        iUIBtnAy[0].AddComponent< MItem >();
        iUIBtnAy[0].FindChild( "New" ).gameObject.SetActive( false );

        iUIBtnAy[0].FindChild( "Mark" ).gameObject.SetActive( false );

        TextMesh[] iTextAy = new TextMesh[iNum];
        UISprite[] iPicAy = new UISprite[iNum];
        for( int i = 0 ; i < iNum ; i++ )
        {
            // Slot 0 is already filled, so only i = 1..4 are built. Each is placed under the same
            // parent, 130 lower per index (i = 3 gives y -390).
            if( iUIBtnAy[i] == null )
            {
                iUIBtnAy[i] = GBuild.BuildGameObject( iUIBtnAy[0].gameObject ).GetComponent< UIButtonMessage>();
                iUIBtnAy[i].transform.parent = iUIBtnAy[0].transform.parent;
                iUIBtnAy[i].LocalPostion( new Vector3( 0, -130 * i ) );
                iUIBtnAy[i].LocalScale( Vector3.one );
            }
            // All five entries share the trigger and target. WarEvent receives the clicked object
            // and tells the entries apart only by MItem.mIdx.
            iUIBtnAy[i].trigger = UIButtonMessage.Trigger.OnClick;
            iUIBtnAy[i].target = this.gameObject;
            iUIBtnAy[i].functionName = "WarEvent";
            iTextAy[i] = iUIBtnAy[i].GetComponent<TextMesh>( "Word_Title" );
            TDynamicTextManager.Self.AddFont( iTextAy[i] );
            iUIBtnAy[i].GetComponent< MItem >().mIdx = i;
            iPicAy[i] = iUIBtnAy[i].GetComponent< UISprite >( "Pic" );
        }
        // Label i and picture i belong to the entry whose mIdx is i, so these assignments must
        // stay in step with the branches in WarEvent.
        iTextAy[0].text = TUITextManager.Self.GetUIText( 201098 ).ToHtmlColor( "#ffff99" );
        iTextAy[1].text = TUITextManager.Self.GetUIText( 201099 ).ToHtmlColor( "#ffff99" );
        iTextAy[2].text = TUITextManager.Self.GetUIText( 201100 ).ToHtmlColor( "#ffff99" );
        iTextAy[3].text = TUITextManager.Self.GetUIText( 201101 ).ToHtmlColor( "#ffff99" );
        iTextAy[4].text = TUITextManager.Self.GetUIText( 201102 ).ToHtmlColor( "#ffff99" );

        iPicAy[0].spriteName = "ThingPic_0051";
        iPicAy[1].spriteName = "ThingPic_0052";
        iPicAy[2].spriteName = "ThingPic_0054";
        iPicAy[3].spriteName = "ThingPic_0055";
        iPicAy[4].spriteName = "ThingPic_0053"; 

        // This layout overrides the loop. Slot 1 goes to the top (y 0), then slots 2, 3 and 4 at
        // -130, -260 and -390. Slot 0 moves to the bottom at -520, so it is listed last while
        // keeping index 0.
        iUIBtnAy[0].LocalPostion( new Vector3( 0, -520, 0 ) );
        iUIBtnAy[1].LocalPostion( new Vector3( 0, 0, 0 ) );
        iUIBtnAy[2].LocalPostion( new Vector3( 0, -130 * 1, 0 ) );
        iUIBtnAy[3].LocalPostion( new Vector3( 0, -130 * 2, 0 ) );
        iUIBtnAy[4].LocalPostion( new Vector3( 0, -130 * 3, 0 ) );
    }
    public void Free()
    {
        Object.Destroy( this.gameObject );
    }
    public void ToWarKind()
    {
        // Registers as mNowUI before showing, then sets the back button to send "ToLobby" to the
        // main UI object.
        TMainUIManger.Self.mUI.mNowUI = this;
        Show();
        TMainUIManger.Self.BackBtn( "ToLobby", TMainUIManger.Self.mUI.gameObject, TUITextManager.Self.GetUIText( 201090 ) );
    }

    void WarEvent( GameObject iObj )
    {
        int idx = iObj.GetComponent<MItem>().mIdx;
        if( idx == 0 )
        {
            // The player-data request is sent whether or not the Lubu manager has to be built
            // first.
            GMsgCommon.Send_GetPlayerData_Msg( (ushort)40 );
            // A null Self means the Lubu manager is not loaded yet, so it is built asynchronously
            // and opens later. The flag on the next line is therefore already true before
            // OpenLubuWar runs.
            if( TLubuWarManager.Self == null )
            {
                StartCoroutine( BuildLubuWar() );
            }
            else
            {
                OpenLubuWar();
            }
            GMsgWar.mIsLubuWar = true;
        }
        else if( idx == 1 )
        {
            //普通關卡
            TMainWarUIManager.Self.mUI.mNowState = eWarState.Normal;
            OpenMainWarUI();
            GMsgWar.mIsLubuWar = false;
        }
        else if( idx == 2 )
        {
            //特殊關卡
            TMainWarUIManager.Self.mUI.mNowState = eWarState.Specil;
            OpenMainWarUI();
            GMsgWar.mIsLubuWar = false;
        }
        else if( idx == 3 )
        {
            //英雄關卡
            TMainWarUIManager.Self.mUI.mNowState = eWarState.YY;
            OpenMainWarUI();
            GMsgWar.mIsLubuWar = false;
        }
        else if( idx == 4 )
        {
            //精英副本
            TMainWarUIManager.Self.mUI.mNowState = eWarState.EliteNormal;
            OpenMainWarUI();
            GMsgWar.mIsLubuWar = false;
        }
    }
    IEnumerator BuildLubuWar()
    {
        // The TLubuWarManager.Init load is bracketed by TConnectManager Open(true, 1) and
        // Open(false, 1). Only then is the screen opened, once Self exists.
        TConnectManager.Self.Open( true, 1 );
        yield return StartCoroutine( TLubuWarManager.Init() );

        TConnectManager.Self.Open( false, 1 );
        OpenLubuWar();
    }
    void OpenLubuWar()
    {
        TLubuWarManager.Self.mUI.gameObject.SetActive( true );
        UnShow();
        TMainUIManger.Self.mUI.RetrunBack( TLubuWarManager.Self.mUI.gameObject, "ToLubuWar" );
    }

    /// <summary>
    /// The war UI is activated before Init runs. RetrunBack receives the war UI object and "Show".
    /// </summary>
    void OpenMainWarUI()
    {
        TMainWarUIManager.Self.mUI.gameObject.SetActive( true );
        UnShow();
        TMainWarUIManager.Self.mUI.Init();
        TMainUIManger.Self.mUI.RetrunBack( TMainWarUIManager.Self.mUI.gameObject, "Show" );
    }
}
