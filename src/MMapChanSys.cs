using UnityEngine;

/// <summary>
/// The scene switcher on the game's root: which scene the game is in (mScene) and which kind of fight the
/// lobby leads to (mMode).
/// </summary>
public class MMapChanSys : MonoBehaviour
{
	public static MMapChanSys Self;

	public EScene mScene = EScene.Zero;
	public ePuzzleMode mMode = ePuzzleMode.Normal;

	void Awake()
	{
		Self = this;
	}
}
