/// <summary>
/// The new player's guide: the step reached (mStep). Reaching a step that ends a screen's part moves the
/// guide on: once the name (and invite code) is accepted, the role choice comes.
/// </summary>
public class MNewUserGuide
{
	public enum NewUserGuideStep
	{
		None,
		PlayerName_Step_2,
		SelectMainSoldier,
		SelectMainSoldier_2,
		Lobby_WaitToBattleStep_3,
		// The friend help's list is up for the guide's first or a later battle.
		Lobby_WaitToBattleStep_5_1,
		Lobby_WaitToBattleStep_5_2,
		Lobby_WaitToBattleStep_7,
		// The soldier's equipment screen shown, then left for the tool list.
		Lobby_Step_Run2_7,
		Lobby_Step_Run2_8,
	}

	public static MNewUserGuide Self = new MNewUserGuide();

	private NewUserGuideStep mNowStep;

	// Which tutorial battle comes next: 0 the first (stage 9001), else the second (9002).
	public int WarStepTmp;

	public NewUserGuideStep mStep
	{
		get { return mNowStep; }
		set
		{
			mNowStep = value;
			if (value == NewUserGuideStep.PlayerName_Step_2)
				TCreatPlayerManager.Self.mPlayerNameUI.PlayerNameToSelectBtn();
		}
	}
}
