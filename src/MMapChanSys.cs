using System.Collections;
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

	/// <summary>
	/// Leaves the login for the lobby: the login and creation screens and the login map go, the main menu and
	/// the lobby map come.
	/// </summary>
	public IEnumerator LoginToLobby()
	{
		mScene = EScene.ToLobby;
		yield return StartCoroutine(TLoginManager.Free());
		yield return StartCoroutine(TCreatPlayerManager.Free());
		yield return StartCoroutine(TMainUIManger.Init());
		mScene = EScene.Lobby;
	}
}
