using UnityEngine;

/// <summary>
/// Background picture; Free destroys its whole object.
/// </summary>
public class MBackPicUI : MonoBehaviour {


	// Use this for initialization
	public void Init () {
	
	}

    public void Free()
    {
        Object.Destroy( this.gameObject );
    }
}
