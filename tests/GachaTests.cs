/*
 * Tests the gacha lobby against a local GameServer: a player entered with 20 edicts and 39
 * soldiers draws once and then ten times, each draw taking its edicts on client and server alike,
 * and the card lines shown must match the soldiers the server appended. When the box is full the
 * draw is refused by a prompt without reaching the server. The test ends back at the login screen.
 */
using System.Linq;
using Server;
using UnityEngine;
using Xunit;

[Collection("Game")]
public class GachaTests
{
	const string cAnchor = "UIRoot/Camera/Anchor/";

	public GachaTests(GameFixture iGame) { }

	static void Tap(string iPath) { GameFixture.Tap(GameObject.Find(cAnchor + iPath)); }

	/// <summary>
	/// Gives null when no box is shown; otherwise returns its text and closes it with OK.
	/// </summary>
	static string Message()
	{
		if (!MInfoBox.Self.gameObject.activeSelf) return null;
		string aText = GameObject.Find(cAnchor + "SystemFrame/Content").GetComponent<TextMesh>().text;
		Tap("SystemFrame/OkBtn");
		return aText;
	}

	static string Line(int i) { return GameObject.Find(cAnchor + "KachaLobby/Result/Item" + i).GetComponent<TextMesh>().text; }

	// The line a drawn soldier shows: its name and its stars.
	static string Card(ushort iID)
	{
		TFileMonsterDataC aRow = TFileMonster.Self.mMonster.FindData(iID);
		// For example, a three-star soldier shows its name text, a space, then "★★★".
		return TUITextManager.Self.GetUIText(aRow.NameID) + " " + new string('★', aRow.STAR);
	}

	/// <summary>
	/// The lock is taken because the server may change mPlayers from its own threads.
	/// </summary>
	static TBaseType ServerPlayer(GameServer iServer) { lock (iServer.mPlayers) return iServer.mPlayers["1u"]; }

	[Fact]
	public void SingleAndTenDrawTakeTheirEdictsAndShowTheCardsUntilTheSoldierBoxIsFull()
	{
		using (var aServer = new GameServer())
		{
			// Thirty-nine soldiers held (the lord and 38 given), room for fifty: a single and a ten-draw fill the box.
			GameFixture.EnterLobby(aServer, (ref TBaseType p) => { p.Edicts = 20; p.ItemAy = Enumerable.Repeat(p.ItemAy[0], 39).ToArray(); });
			Tap("MainMenu/KachaBtn");
			Assert.True(GameFixture.RunUntil(() => TKachaLobbyManager.Self?.mUI != null && TMainUIManger.Self.mUI.mNowUI == TKachaLobbyManager.Self.mUI));
			Assert.Equal(TUITextManager.Self.GetUIText(240112), GameObject.Find(cAnchor + "KachaLobby/KachaBtn_12/Content").GetComponent<TextMesh>().text);

			Tap("KachaLobby/KachaBtn_1");
			Assert.True(GameFixture.RunUntil(() => Line(0) != string.Empty));
			Assert.Equal(19, GManData.mPlayer.Edicts);
			Assert.Equal(19, ServerPlayer(aServer).Edicts);
			// The single draw's soldier is the one the server appended at index 39.
			Assert.Equal(Card(ServerPlayer(aServer).ItemAy[39].ID), Line(0));

			Tap("KachaLobby/KachaBtn_12");
			Assert.True(GameFixture.RunUntil(() => Line(9) != string.Empty));
			Assert.Equal(9, GManData.mPlayer.Edicts);
			Assert.Equal(9, ServerPlayer(aServer).Edicts);
			// Items from index 40 on are the ten soldiers of the ten-draw.
			ushort[] aDrawnAy = ServerPlayer(aServer).ItemAy.Skip(40).Select(iItem => iItem.ID).ToArray();
			Assert.Equal(aDrawnAy.Select(Card), Enumerable.Range(0, 10).Select(Line));
			// After the draws, client and server must list the same soldier IDs in the same order.
			Assert.Equal(ServerPlayer(aServer).ItemAy.Select(iItem => iItem.ID), GManData.mPlayer.ItemAy.Select(iItem => iItem.ID));

			// The box is full: the draw is not sent, and after the prompt the buttons work again.
			for (int i = 0; i < 2; i++)
			{
				Tap("KachaLobby/KachaBtn_1");
				Assert.Equal(TUITextManager.Self.GetUIText(200071), Message());
			}
			PlayerLoop.Run(0.5f);
			// The refused draws never reached the server, so its edicts stay at 9.
			Assert.Equal(9, ServerPlayer(aServer).Edicts);

			Tap("MainMenu/BackBtn");
			// Frees the gacha lobby before returning to login, so a later test starts it fresh.
			MGameSys.Self.StartCoroutine(TKachaLobbyManager.Free());
			GSocket.Disconnect();
			GameFixture.BackToLogin();
		}
	}
}
