using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Class TNoviceTeachManager
/// </summary>
public class TNoviceTeachManager  
{
    /// <summary>
    /// The self.
    /// </summary>
    public static TNoviceTeachManager Self;

    /// <summary>
    /// The teach page UI.
    /// </summary>
    public  MNoviceTeachUI mUI;

    /// <summary>
    /// Initializes this instance.
    /// </summary>
    public static IEnumerator Init()
    {
        // Yields one step before checking Self, so a second Init in the same frame may still see
        // Self as null.
        yield return true;

        if (Self != null) 
        {
            yield break;
        }

        Self = new TNoviceTeachManager();
        yield return MGameSys.Self.StartCoroutine(GAssetDLoad.LoadAsset(CBundle.TeachPage, Self.TeachFinishData));
    }

    /// <summary>
    /// Frees this instance.
    /// </summary>
    public static IEnumerator Free()
    {
        if (Self == null) 
        {
            yield break;
        }

        yield return true;

        // Detach and free atlas and bundle before destroying the UI, while its game object still
        // exists.
        Self.mUI.RemoveParent();
        GAltasManger.FreeAltasBundle(Self.mUI.gameObject);
        GAssetDLoad.FreeBundle(CBundle.TeachPage);
        Self.mUI.Free();
        Self = null;
    }

    /// <summary>
    /// Builds the teach page from the loaded bundle.
    /// </summary>
    /// <param name="iBundle">I bundle.</param>
    private IEnumerator TeachFinishData(Object[] iBundle)
    {
        yield return true;


        GameObject aMainObj       = iBundle.Build("TeachPage", "TeachPage");
        mUI           = aMainObj.AddComponent<MNoviceTeachUI>();
        // Moved 1000 units aside and activated so atlases can be re-plugged off screen, then moved
        // back and hidden before Init positions it.
        mUI.transform.Translate(1000, 0, 0);
        mUI.gameObject.SetActive(true);
        yield return MGameSys.Self.StartCoroutine(GAltasManger.PlugBackAlta(aMainObj));
        mUI.gameObject.SetActive(false);
        mUI.transform.Translate(-1000, 0, 0);
        MGameSys.Self.Anchor2D.AddChild(mUI.gameObject);
        mUI.LocalScale(Vector3.one);
        // Init must run last: it sets the local position and reactivates the page after parenting
        // and scaling.
        mUI.Init();
    }
}
