/*
 * Plays the game-over effect through a singleton component. Init creates the host, and Build
 * instantiates the GameOver prefab, gives its two particle word renderers materials held by
 * Puzzle.Self, hides it and parents the host under the 2D anchor. Play then stops the background
 * music, waits until the streamed effect coroutine finishes, shows the prefab and waits four
 * seconds.
 */
using UnityEngine;
using System.Collections;

public class MGameOverAnim : MonoBehaviour 
{
    public static MGameOverAnim Self = null;
    GameObject mGameOver = null;

    public static IEnumerator Init()
    {
        yield return true;
        if (null != Self)
        {
            yield break;
        }

        GameObject aGameObj = new GameObject("GameOver");
        Self = aGameObj.AddComponent<MGameOverAnim>();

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

        // Free checks Self first, so calling it twice or before Init returns at once without
        // touching any object.
        GameObject.Destroy(Self.gameObject);
        Self = null;
        yield break;
    }

    IEnumerator Play()
    {
        MGameSys.Self.mMusic.StopBack();

        yield return StartCoroutine(MGameSys.Self.mMusic.PlayEffFormStream("jin_004.mp3"));

        mGameOver.gameObject.SetActive(true);

        yield return new WaitForSeconds(4.0f);
    }

    IEnumerator Build()
    {
        mGameOver = GBuild.BuildPrefab("Puzzle/GameOver");

        mGameOver.FindChild("Word/Word_1").GetComponent<ParticleSystemRenderer>().material = Puzzle.Self.mGameOver_1;
        mGameOver.FindChild("Word/Word_2").GetComponent<ParticleSystemRenderer>().material =Puzzle.Self.mGameOver_2;
        // The prefab stays hidden through Build's half-second wait, so nothing appears before Play
        // reveals it.
        mGameOver.SetActive(false);

        MGameSys.Self.Anchor2D.AddChild(Self.gameObject);
        Self.LocalScale(Vector3.one);
        Self.LocalPostion(Vector3.zero);

        Self.AddChild(mGameOver);
        mGameOver.LocalScale(Vector3.one);
        yield return new WaitForSeconds(0.5f);
    }
}
