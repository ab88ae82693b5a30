/*
 * Agreement page. A click on "Btn" calls Agree, which hides this page and calls SelfBindEventForKR
 * on the TIDBindMgr singleton's UI.
 */
using UnityEngine;

public class MAgreePageUI : MonoBehaviour {

    // Use this for initialization
    void Awake()
    {
        UIButtonMessage iBtn = this.AddComponent<UIButtonMessage>( "Btn" );
        iBtn.target = this.gameObject;
        iBtn.trigger = UIButtonMessage.Trigger.OnClick;
        // The method is called by this name on target, so renaming Agree breaks the click.
        iBtn.functionName = "Agree";

        BoxCollider iBox = this.AddComponent<BoxCollider>( "InfoFrame" );
        iBox.size = new Vector3( 2, 3, 0 );
    }

    // Update is called once per frame
    void Update() {
	
	}

    public void Agree()
    {
        this.gameObject.SetActive( false );
        TIDBindMgr.Self.mUI.SelfBindEventForKR();
    }
}
