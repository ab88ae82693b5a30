using System.Collections;
using UnityEngine;

/// <summary>
/// The scene switcher on the game's root: which scene the game is in (mScene), which kind of fight the lobby
/// leads to (mMode) and which tutorial battle the coming battle is (mTeachTable).
/// </summary>
public class MMapChanSys : MonoBehaviour
{
	public static MMapChanSys Self;

	public EScene mScene = EScene.Zero;
	public ePuzzleMode mMode = ePuzzleMode.Normal;
	public ePuzzleTeachTable mTeachTable = ePuzzleTeachTable.None;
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
		mMode = ePuzzleMode.Normal;
		yield return StartCoroutine(TLoginManager.Free());
		yield return StartCoroutine(TCreatPlayerManager.Free());
		yield return StartCoroutine(TMainUIManger.Init());
		yield return StartCoroutine(MNpcManager.Init());
		yield return StartCoroutine(TCameraColorMgr.Init());
		yield return StartCoroutine(TParticleMgr.Init());
		mScene = EScene.Lobby;
		mLobbyFinished = false;
		yield return StartCoroutine(TWelcomeManager.Init());
		if (TWelcomeManager.Self == null)
			LoginToLobbyFinish();
	}

	/// <summary>
	/// The lobby is ready once the welcome bulletin (when there is one) and the login award are closed.
	/// </summary>
	public void LoginToLobbyFinish()
	{
		if (mLobbyFinished) return;
		mLobbyFinished = true;
		MGameSys.DoStartCoroutine(TActivityGiftTime.ShowAwardPage());
	}

	/// <summary>
	/// Leaves the lobby for the battle of GMsgWar.mData: the war confirm closes, the main menu goes with the lobby
	/// map and its people (the lobby is built again on the way back), and the battle controller Puzzle is made
	/// with the stage's waves.
	/// </summary>
	public IEnumerator ToGame()
	{
		mScene = EScene.ToGame;
		if (TWarConfirmManager.Self != null)
			TWarConfirmManager.Self.mUI.ToGameProcess();
		yield return StartCoroutine(TMainUIManger.Free());
		gameObject.AddChild(new GameObject("Puzzle").AddComponent<Puzzle>().gameObject);
		mScene = EScene.Game;
	}

	/// <summary>
	/// Leaves the battle for the lobby: the battle scene goes and the main menu and the lobby's people come again, with
	/// no fight chosen.
	/// </summary>
	public IEnumerator ToLobby()
	{
		mScene = EScene.ToLobby;
		mMode = ePuzzleMode.Normal;
		if (Puzzle.Self != null)
			Destroy(Puzzle.Self.gameObject);
		yield return StartCoroutine(TMainUIManger.Init());
		yield return StartCoroutine(MNpcManager.Init());
		mScene = EScene.Lobby;
	}
}
