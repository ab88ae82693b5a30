/*
 * Boot tests in the shared "Game" collection, so every test sees the game state the GameFixture
 * started and the ones that ran before it. They check the loading-bar values the fixture recorded
 * during start, the counted open and close calls of the loading panel, the TextMesh message box
 * and the IMGUI debug box, the prefix a chat line gets from its channel, and that the layout marks
 * and system data written through PlayerPrefs are read back from the file after a simulated
 * restart.
 */
using System;
using UnityEngine;
using Xunit;

[Collection("Game")]
public class BootTests
{
	readonly GameFixture mGame;

	public BootTests(GameFixture iGame) { mGame = iGame; }

	[Fact]
	public void StartShowsTheLoadingBarRisingThenTheLoginTitle()
	{
		// Keeps the values from the first 0 to the end, e.g. [1, 0, 0.5, 1] gives [0, 0.5, 1];
		// with no 0 recorded, IndexOf gives -1 and GetRange throws.
		var aBar = mGame.mBarValues.GetRange(mGame.mBarValues.IndexOf(0f), mGame.mBarValues.Count - mGame.mBarValues.IndexOf(0f));
		// Each recorded value must be at least the one before it, so the bar never moves back.
		for (int i = 1; i < aBar.Count; i++) Assert.True(aBar[i] >= aBar[i - 1]);
		Assert.Contains(aBar, x => x > 0.3f && x < 0.7f);
		Assert.True(aBar[aBar.Count - 1] > 0.99f);
		Assert.False(GameObject.Find("UIRoot/Camera/Anchor/FirstLoad") != null);
		Assert.Equal("Start", GameObject.Find("UIRoot/Camera/Anchor/LoginMenu/StartBtn/Word").GetComponent<TextMesh>().text);
	}

	[Fact]
	public void LoadingOpenedAgainBeforeItsCloseStaysUpUntilClosedAgain()
	{
		// Counts the children named "Load" under Anchor2D, so a duplicate panel would show as 2.
		Func<int> aShown = () => { int n = 0; foreach (Transform t in MGameSys.Self.Anchor2D.transform) if (t.name == "Load") n++; return n; };
		MGameSys.Self.LoadingIsOpen();
		// The second open comes 0.1 s after this close, before the panel is gone; one later close
		// must still remove it.
		MGameSys.Self.LoadingIsOpen(false);
		PlayerLoop.Run(0.1f);
		MGameSys.Self.LoadingIsOpen();
		PlayerLoop.Run(1f);
		Assert.Equal(1, aShown());
		MGameSys.Self.LoadingIsOpen(false);
		PlayerLoop.Run(0.5f);
		Assert.Equal(0, aShown());
	}

	[Fact]
	public void MessageBoxShowsTextAndTitleAndItsOkButtonRunsTheCallback()
	{
		int aCalls = 0;
		MInfoBox.Self.ShowMessage("Not enough diamonds", "Store", () => aCalls++);
		PlayerLoop.Step();

		GameObject aBox = GameObject.Find("UIRoot/Camera/Anchor/SystemFrame");
		Assert.Equal("Not enough diamonds", aBox.transform.Find("Content").GetComponent<TextMesh>().text);
		Assert.Equal("Store", aBox.transform.Find("Title").GetComponent<TextMesh>().text);
		Assert.False(aBox.transform.Find("CancelBtn").gameObject.activeSelf);

		// The callback count and the hidden box are asserted right after the tap, with no further
		// frame run here.
		GameFixture.Tap(aBox.transform.Find("OkBtn").gameObject);

		Assert.Equal(1, aCalls);
		Assert.False(aBox.activeSelf);
	}

	[Fact]
	public void DebugMessageBoxSplitsLinesAndQueuesTheNextMessage()
	{
		MMessageBox.Self.Add("first|second");
		MMessageBox.Self.Add("third");
		PlayerLoop.Step();
		// The test expects an empty first entry, then each part of the message split at '|', then
		// the "ok" button; the queued "third" is not drawn yet.
		Assert.Equal(new[] { "", "first", "second", "ok" }, GUI.sShown.ToArray());

		// Setting sTapped makes the button labelled "ok" count as pressed on the next GUI pass,
		// which closes the box and brings up the next queued message.
		GUI.sTapped = "ok";
		PlayerLoop.Run(0.1f);
		Assert.Equal(new[] { "", "third", "ok" }, GUI.sShown.ToArray());

		GUI.sTapped = "ok";
		PlayerLoop.Run(0.1f);
		Assert.Empty(GUI.sShown);
	}

	[Fact]
	public void ChatLineIsChannelLabelSpeakerAndMessage()
	{
		TChatData aWorld = new TChatData(eChatChannel.World, "Tom", "hi", "", 1, 0, 0, 0);
		TChatData aPrivate = new TChatData(eChatChannel.Private, "Tom", "hi", "Ann", 1, 0, 0, 0);
		TChatData aGuild = new TChatData(eChatChannel.Guild, "Tom", "hi", "", 1, 0, 0, 0);

		// World and private lines start with UI texts 200059 and 200061, while a guild line has no
		// prefix; bLook is true only for the world line here.
		Assert.Equal(TUITextManager.Self.GetUIText(200059) + "Tom:hi", aWorld.ChatText);
		Assert.True(aWorld.bLook);
		Assert.Equal(TUITextManager.Self.GetUIText(200061) + "Tom:hi", aPrivate.ChatText);
		Assert.False(aPrivate.bLook);
		Assert.Equal("Tom:hi", aGuild.ChatText);
	}

	[Fact]
	public void LayoutChoiceAndSystemDataAreKeptAcrossARestart()
	{
		GMachineSys.SelfSetMode = eMachineMode.Phone;
		// Init is expected to turn the phone layout choice into the phone asset set.
		GMachineSys.Init();
		Assert.Equal(EAssetBaseType.Phone, GAssetDLoad.AssetBaseType);
		GGameSysData.mData.mQuality = 3;
		GGameSysData.Save();

		// A restart reads the flags back from the PlayerPrefs file.
		Environment.SetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH", mGame.mDataPath + "-other");
		// Reading a key under another data path and then switching back leaves the next read to
		// come from the file under mDataPath, not from values held since Save.
		PlayerPrefs.HasKey("GameMark");
		Environment.SetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH", mGame.mDataPath);
		TMarkDataType aMarks = XmlSaveLoad<TMarkDataType>.LoadXmlFromPlayerPrefs("GameMark");

		// The saved mark array holds 125 entries; only the two layout marks are expected to be
		// set.
		Assert.Equal(125, aMarks.DataAy.Length);
		Assert.True(GMark.Is(aMarks.DataAy, (int)EGameMark.SelfSetMode));
		Assert.True(GMark.Is(aMarks.DataAy, (int)EGameMark.SelfModeKind));
		Assert.False(GMark.Is(aMarks.DataAy, (int)EGameMark.FirstCutScene));
		Assert.Equal(3, XmlSaveLoad<TGameSysDataType>.LoadXmlFromPlayerPrefs("GameSysData").mQuality);
	}
}
