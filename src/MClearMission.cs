/*
 * Shows a one-shot clear-stage effect through a singleton component. Init creates the host
 * GameObject, then runs Build to instantiate the hidden Clear prefab and attach it under the 2D
 * anchor. Play then stops the background music, waits for a streamed sound effect, reveals the
 * prefab and holds for four seconds. Free destroys the host and clears Self so that Init can run
 * again.
 */
using UnityEngine;
using System.Collections;

public class MClearMission : MonoBehaviour 
{
    public static MClearMission Self = null;
    GameObject mClear = null;

    public static IEnumerator Init()
    {
        yield return true;
        // A second Init while Self is still set returns without doing anything, so the effect is
        // never built twice.
        if (null != Self)
        {
            yield break;
        }

        GameObject aGameObj = new GameObject("ClearMission");
        Self = aGameObj.AddComponent<MClearMission>();

        yield return Self.StartCoroutine(Self.Build());

        yield return Self.StartCoroutine(Self.Play());
        yield break;
    }

    public static IEnumerator Free()
    {
        if (null == Self)
        {
            yield break;
        }

        yield return true;

        GameObject.Destroy(Self.gameObject);
        Self = null;
        yield break;
    }

    IEnumerator Play()
    {
        MGameSys.Self.mMusic.StopBack();

        yield return StartCoroutine(MGameSys.Self.mMusic.PlayEffFormStream("jin_003.mp3"));

        mClear.gameObject.SetActive(true);

        yield return new WaitForSeconds(4.0f);
    }

    IEnumerator Build()
    {
        mClear = GBuild.BuildPrefab("Puzzle/Clear");
        mClear.SetActive(false);

        MGameSys.Self.Anchor2D.AddChild(Self.gameObject);
        mClear.FindChild("ClearWord").GetComponent<UISprite>().atlas = Puzzle.Self.mFontAtlas;

        Self.LocalScale(Vector3.one);
        Self.LocalPostion(Vector3.zero);

        Self.AddChild(mClear);
        mClear.LocalScale(Vector3.one);

        yield return new WaitForSeconds(0.5f);
    }
}
