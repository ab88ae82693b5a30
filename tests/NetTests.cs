/*
 * Tests GSocket directly. A message queued before any connection goes out once connected, and its
 * reply fills GManData.mPlayer. Frames are checked byte for byte, split replies wait until
 * complete, and stray bytes do not stop the next frame. A port with nothing listening, or a name
 * that does not resolve, shows message 100010. Two tests use a bare TcpListener in place of the
 * game server, so the frame layout is checked without the server's own code.
 */
using System;
using System.Net;
using System.Net.Sockets;
using Server;
using UnityEngine;
using Xunit;

[Collection("Game")]
public class NetTests
{
	public NetTests(GameFixture iGame) { }

	[Fact]
	public void MessageSentWithoutSocketIsSentOnConnectAndItsReplyRead()
	{
		using (var aServer = new GameServer())
		{
			GSocket.Disconnect();
			GSocket.SetIPPort("127.0.0.1", aServer.mPort);
			// A fresh TBaseType leaves ManID at 0, so a non-zero ManID shows the reply was read.
			GManData.mPlayer = new TBaseType();

			// No Connect is called here; the send itself must lead to the connection.
			GMsgCommon.Send_GetPlayerData_Msg((ushort)ePlayerDataKind.Player);

			Assert.True(GameFixture.RunUntil(() => GManData.mPlayer.ManID != 0));
			Assert.Equal("Player1", (string)GManData.mPlayer.Name);
			Assert.Equal(50u, GManData.mPlayer.KeepData.Diamond);
			Assert.Null(GameObject.Find("UIRoot/Camera/Anchor/Connecting"));
			GSocket.Disconnect();
		}
	}

	[Fact]
	public void FramesGoOutWithTheHeaderAndComeInWholeAfterASplitOrABadMagic()
	{
		var aListener = new TcpListener(IPAddress.Loopback, 0);
		aListener.Start();
		GSocket.Disconnect();
		GSocket.SetIPPort("127.0.0.1", ((IPEndPoint)aListener.LocalEndpoint).Port);
		int aCalls = 0;
		ushort aValue = 0;
		// The handler for the command pair 7 and 3 counts its calls and keeps the word read from
		// the message.
		GSocket.AddMsgProcs(7, 3, (ref TNetMsg iMsg) => { aCalls++; aValue = iMsg.GetMsgToWord(); });

		// Clear empties TPacket before the new fields are pushed.
		GSocket.Clear();
		TPacket.PushByte(9);
		TPacket.PushWord(0x1234);
		TPacket.PushStringByWordLen("ab");
		GSocket.SendMsg(7, 3);
		using (TcpClient aPeer = aListener.AcceptTcpClient())
		{
			var aStream = aPeer.GetStream();
			byte[] aSent = new byte[13];
			Assert.True(GameFixture.RunUntil(() => aPeer.Available >= 13));
			aStream.Read(aSent, 0, 13);
			// The 13 bytes are a two-byte lead, the length 13 as a low-first word, and the pair 7
			// and 3. Then come the pushed byte 9, the word 0x1234 low byte first, and "ab" after
			// its word length 2.
			Assert.Equal(new byte[] { 0xED, 0xB3, 13, 0, 7, 3, 9, 0x34, 0x12, 2, 0, (byte)'a', (byte)'b' }, aSent);

			byte[] aReply = GameServer.Frame(7, 3, new byte[] { 0x21, 0x43 });
			// Only the first four bytes are sent, and the handler must not run on a partial frame.
			// The rest then completes it, and the payload 0x21, 0x43 reads back as 0x4321.
			aStream.Write(aReply, 0, 4);
			// The condition never holds, so this call only lets the game run before the count is
			// checked.
			GameFixture.RunUntil(() => false, 500);
			Assert.Equal(0, aCalls);
			aStream.Write(aReply, 4, aReply.Length - 4);
			Assert.True(GameFixture.RunUntil(() => aCalls == 1));
			Assert.Equal(0x4321, aValue);

			// Eight bytes that do not start a frame come before a whole frame, and that frame must
			// still reach the handler.
			aStream.Write(new byte[] { 1, 2, 3, 4, 5, 6, 7, 8 }, 0, 8);
			GameFixture.RunUntil(() => false, 500);
			aStream.Write(aReply, 0, aReply.Length);
			Assert.True(GameFixture.RunUntil(() => aCalls == 2));
		}
		GSocket.Disconnect();
		aListener.Stop();
	}

	[Fact]
	public void RefusedPortOrUnknownHostRaisesLinkFailAndShowsItsMessage()
	{
		// The port comes from a listener that is stopped at once, so connecting to it is refused.
		var aProbe = new TcpListener(IPAddress.Loopback, 0);
		aProbe.Start();
		int aPort = ((IPEndPoint)aProbe.LocalEndpoint).Port;
		aProbe.Stop();
		GSocket.Disconnect();
		GSocket.SetIPPort("127.0.0.1", aPort);

		GSocket.Connect();

		Assert.Equal(TUITextManager.Self.GetUIText(100010), GameFixture.Message());

		// A host name that does not resolve fails the same way.
		GSocket.SetIPPort("nohost.invalid", aPort);
		GSocket.Connect();
		Assert.Equal(TUITextManager.Self.GetUIText(100010), GameFixture.Message());
	}
}
