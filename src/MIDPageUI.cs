/*
 * Bind-flow page whose "Btn" click calls AgreePageOpen. That method hides this page and activates
 * the mAgreePage object held by TIDBindMgr.Self.
 */
using UnityEngine;

public class MIDPageUI : MonoBehaviour {

    // Use this for initialization
    void Awake()
    {
        UIButtonMessage iBtn = this.AddComponent<UIButtonMessage>( "Btn" );
        iBtn.target = this.gameObject;
        iBtn.trigger = UIButtonMessage.Trigger.OnClick;
        iBtn.functionName = "AgreePageOpen";

        BoxCollider iBox = this.AddComponent<BoxCollider>( "InfoFrame" );
        iBox.size = new Vector3( 2, 3, 0 );
    }

    // Update is called once per frame
    void Update() {
	
	}

    public void AgreePageOpen()
    {
        this.gameObject.SetActive( false );
        // TIDBindMgr.Self must already be set, or this line throws a NullReferenceException.
        TIDBindMgr.Self.mAgreePage.gameObject.SetActive( true );
    }
}
