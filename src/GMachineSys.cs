/*
 * Decides whether the game runs in tablet or phone mode and sets the matching asset base type for
 * downloads. Mode only returns the value cached by Init, so Init must run first. A mode the player
 * picks is saved as two game marks, and these override the screen-size check at the next Init.
 */
using UnityEngine;

public static class GMachineSys
{
	private static eMachineMode mSaveMode;

	private static eMachineMode mNowMode;

	public static void Init()
	{
		mNowMode = cFindMode;
		if (mNowMode == eMachineMode.Tablet)
		{
			GAssetDLoad.AssetBaseType = EAssetBaseType.Pad;
		}
		else
		{
			GAssetDLoad.AssetBaseType = EAssetBaseType.Phone;
		}
	}

	public static eMachineMode Mode
	{
		get
		{
			return mNowMode;
		}
	}

	public static eMachineMode SelfSetMode
	{
		get
		{
			return mSaveMode;
		}
		set
		{
			mSaveMode = value;
			// Setting this only stores the choice and the marks; Mode keeps its old value until
			// Init runs again.
			GGameMark.Set(EGameMark.SelfSetMode, true, true);
			switch (value)
			{
			case eMachineMode.Tablet:
				GGameMark.Set(EGameMark.SelfModeKind, false, true);
				break;
			case eMachineMode.Phone:
				GGameMark.Set(EGameMark.SelfModeKind, true, true);
				break;
			}
		}
	}

	private static eMachineMode cFindMode
	{
		get
		{
			if (GGameMark.Get(EGameMark.SelfSetMode))
			{
				if (GGameMark.Get(EGameMark.SelfModeKind))
				{
					return eMachineMode.Phone;
				}

				return eMachineMode.Tablet;
			}
			else if (GSystem.ViewSize > 7.3)
			{
				// A view size above 7.3 counts as tablet; exactly 7.3 or less falls through to
				// phone.
				return eMachineMode.Tablet;
			}

			return eMachineMode.Phone;
		}
	}

}
