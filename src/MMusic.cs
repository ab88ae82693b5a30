using System.Collections;
using UnityEngine;

/// <summary>
/// The game's sound (MGameSys.mMusic): the background music and the effects played from the streamed sound files.
/// The sound art is not part of the project, so it keeps what plays: the background's name and the last effect.
/// </summary>
public class MMusic : MonoBehaviour
{
	public string mBackName = string.Empty;
	public string mEffName = string.Empty;

	/// <summary>
	/// Stops the background music.
	/// </summary>
	public void StopBack()
	{
		mBackName = string.Empty;
	}

	/// <summary>
	/// Plays the streamed sound file iFile (e.g. "jin_003.mp3") as an effect; it ends when the file is started.
	/// </summary>
	public IEnumerator PlayEffFormStream(string iFile)
	{
		mEffName = iFile;
		yield return null;
	}
}
