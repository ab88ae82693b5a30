/*
 * Shows a versus banner with two player names. Init creates a singleton host and builds the PVP_VS
 * prefab under the 2D anchor, caching both name TextMesh components and registering them with the
 * dynamic font manager, and leaves the host inactive. Play needs a finished Init because it uses
 * the cached meshes: it writes the names, shows the host for cAnimTime seconds and then hides it
 * again. Free destroys the host and clears Self.
 */
using UnityEngine;
using System.Collections;

public class MPVPVSAnim : MonoBehaviour
{
    const float cAnimTime = 2.5f;

    public static MPVPVSAnim Self;
    GameObject mPVPVSObj = null;
    TextMesh mMeName = null;
    TextMesh mEnemyName = null;

	public static IEnumerator Init()
    {
        yield return true;
        if (null != Self)
        {
            yield break;
        }

        GameObject aGameObj = new GameObject("MPVPVSAnim");
        Self = aGameObj.AddComponent<MPVPVSAnim>();

        yield return Self.StartCoroutine( Self.BuildUI());
    }

    IEnumerator BuildUI()
    {
        yield return true;

        mPVPVSObj = GBuild.BuildPrefab("Puzzle/PVP_VS");

        mMeName = mPVPVSObj.GetComponent<TextMesh>("WordName_1/Name");
        TDynamicTextManager.Self.AddFont(mMeName);

        mEnemyName = mPVPVSObj.GetComponent<TextMesh>("WordName_2/Name");
        TDynamicTextManager.Self.AddFont(mEnemyName);

        // The host starts inactive so the banner stays hidden until Play turns it on.
        Self.gameObject.SetActive(false);
        MGameSys.Self.Anchor2D.AddChild(Self.gameObject);            
        this.LocalPostion(Vector3.zero);

        base.gameObject.LocalScale(Vector3.one);
        this.AddChild(mPVPVSObj);
        mPVPVSObj.LocalScale(Vector3.one);
    }

    public static IEnumerator Free()
    {
        if (null == Self)
        {
            yield break;
        }

        if (null == Self.gameObject)
        {
            yield break;
        }

        GameObject.Destroy(Self.gameObject);
        Self = null;
    }

    public IEnumerator Play(string iMe, string iEnemy)
    {
        mMeName.text = iMe;
        mEnemyName.text = iEnemy;
        Self.gameObject.SetActive(true);
        yield return new WaitForSeconds(cAnimTime);
        Self.gameObject.SetActive(false);
    }
}
