/*
 * Makes a UILabel's alpha pulse over time.
 */
using UnityEngine;

public class PingPongTweenAlpha : MonoBehaviour {
    public UILabel mLabel;
    float mTime;

    void Awake(){
        mLabel = GetComponent<UILabel>();
        if (mLabel == null)
            this.enabled = false;
    }

	void Update () {
        mTime += Time.deltaTime;
        // Alpha swings between -0.7 and 3.3, repeating about every 6.28 seconds.
        mLabel.alpha = Mathf.Cos(mTime) * 2f + 1.3f;  
    }
}
