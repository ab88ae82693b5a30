using UnityEngine;

/// <summary>
/// Plays a cut-scene of the login map. The scenes' art is not part of the project, so a scene is a span of
/// cPlayTime seconds. At its end the intro hands on to the role choice; a lord's scene stops on its last frame
/// (GetStop) and opens the touched lord's story, until RewindPlayCutscene takes it back.
/// </summary>
public class MCutsceneUI : MonoBehaviour
{
	private const float cPlayTime = 2f;

	// The scene in play, with its camera (child "Camera"), which the colour grading acts on in the castle map.
	public GameObject mActiveCRObj;

	private TCutsceneType mType;
	private float mTimeLeft;
	private bool mActive;
	private bool mStop;

	public void Play(TCutsceneType iType)
	{
		mType = iType;
		if (mActiveCRObj != null)
			Destroy(mActiveCRObj);
		mActiveCRObj = new GameObject(iType.ToString());
		gameObject.AddChild(mActiveCRObj);
		mActiveCRObj.AddChild(new GameObject("Camera").AddComponent<Camera>().gameObject);
		mTimeLeft = cPlayTime;
		mActive = true;
		mStop = false;
	}

	public bool GetActive() { return mActive; }

	public bool GetStop() { return mStop; }

	public void RewindPlayCutscene()
	{
		mActive = false;
		mStop = false;
	}

	void Update()
	{
		if (!mActive) return;
		mTimeLeft -= Time.deltaTime;
		if (mTimeLeft > 0f) return;
		mActive = false;
		if (mType == TCutsceneType.CY_LOGIN_3 || mType == TCutsceneType.CY_LOGIN2_3 || mType == TCutsceneType.CY_LOGIN3_2)
		{
			TCreatPlayerManager.Self.mSelectBtnUI.PlayerNameToSelectBtn();
			return;
		}
		mStop = true;
		foreach (SangoAvatar aLord in TLoginManager.Self.mUI.mLoginNpcList)
		{
			TNpcTouch aTouch = aLord.GetComponent<TNpcTouch>();
			if (!aTouch.bSelect) continue;
			MSortInfoUI aSortInfo = TCreatPlayerManager.Self.mSortInfoUI;
			aSortInfo.gameObject.SetActive(true);
			aSortInfo.SetContent(TCreatPlayerManager.Self.mSelectBtnUI.GetRoleData(aTouch.GetNpcIndex()));
			aSortInfo.SelectBtnToSortInfo();
		}
	}
}
