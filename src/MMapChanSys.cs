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
	private bool mLobbyFinished;

	void Awake()
	{
		Self = this;
	}

	/// <summary>
	/// Leaves the login for the lobby: the login and creation screens and the login map go, the main menu and
	/// the lobby map come, then the welcome bulletin when the server sent one.
	/// </summary>
	public IEnumerator LoginToLobby()
	{
		mScene = EScene.ToLobby;
		yield return StartCoroutine(TLoginManager.Free());
		yield return StartCoroutine(TCreatPlayerManager.Free());
		yield return StartCoroutine(TMainUIManger.Init());
		yield return StartCoroutine(MNpcManager.Init());
		mScene = EScene.Lobby;
		mLobbyFinished = false;
		yield return StartCoroutine(TWelcomeManager.Init());
		if (TWelcomeManager.Self == null)
			LoginToLobbyFinish();
	}

	/// <summary>
	/// The lobby is ready once the welcome bulletin (when there is one) and the login award are closed; the
	/// welcome page may call this twice.
	/// </summary>
	public void LoginToLobbyFinish()
	{
		if (mLobbyFinished) return;
		mLobbyFinished = true;
		MGameSys.DoStartCoroutine(TActivityGiftTime.ShowAwardPage());
	}
}
