// Stand-in for the game's server, written from the client's messages: TCP on 127.0.0.1 in the client's frame
// format (ED B3, u16 length with the 6-byte header, MsgNo, SubNo, body), one reply a request with the request's
// numbers, players kept in memory; and an HTTP listener on 127.0.0.1 for the web calls.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Xml;
using Newtonsoft.Json;

namespace Server
{
	public class GameServer : IDisposable
	{
		public delegate byte[] TOnMessage(TSession iSession, BinaryReader iBody);

		public readonly int mPort;
		public readonly int mWebPort;
		public readonly Dictionary<string, TBaseType> mPlayers = new Dictionary<string, TBaseType>();
		// The boss-war attempts used, by account: one count a fight mark (TFileWarDataC.WarFightMark - 1); an account
		// not here has used none. A boss-war stage entered counts one (War).
		public readonly Dictionary<string, byte[]> mLubuFightAy = new Dictionary<string, byte[]>();
		// The cross-server fights, by ManID, the last five, oldest first (PVP); and the one whose battle plays now, the
		// last fought or replayed (Battle); when each player's cool-down ends.
		public readonly Dictionary<uint, List<PVP.TFight>> mCrossServerFightAy = new Dictionary<uint, List<PVP.TFight>>();
		public readonly Dictionary<uint, PVP.TFight> mCrossServerBattleAy = new Dictionary<uint, PVP.TFight>();
		public readonly Dictionary<uint, DateTime> mCrossServerCDAy = new Dictionary<uint, DateTime>();
		// The castle line's day, by account (PVP): its siege fights less the challenges bought, and its cool-down.
		public readonly Dictionary<string, PVP.TCastleDay> mCastleDayAy = new Dictionary<string, PVP.TCastleDay>();
		public readonly Dictionary<int, TOnMessage> mHandlers = new Dictionary<int, TOnMessage>();
		// Jewel packs that a test's own call has marked paid (once each), through (6,3) or the receipt check; any
		// other purchase is unpaid.
		public readonly HashSet<byte> mPaidJewels = new HashSet<byte>();
		// The guild of the stand-in (Guild), which tests may set up.
		public readonly Guild mGuild = new Guild();
		// The system's weather (eWeatherParticle, 0 none) that the lobby tells each player entering a map, and the
		// basic version of the content that the download folder serves (Downloads).
		public byte mWeather;
		public ulong mBasicVer = 1;
		public readonly Dictionary<string, Func<HttpListenerRequest, string>> mPages = new Dictionary<string, Func<HttpListenerRequest, string>>();
		// Binary pages (the bundle archives), looked up before mPages.
		public readonly Dictionary<string, Func<HttpListenerRequest, byte[]>> mFiles = new Dictionary<string, Func<HttpListenerRequest, byte[]>>();
		// Told when a session's connection closes (Lobby: its player leaves his map).
		public event Action<TSession> Closed;
		// The connections open (a logged-in one has its account), and the lobby map (eMap) each session shows (Lobby).
		public readonly List<TSession> mSessions = new List<TSession>();
		public readonly Dictionary<TSession, byte> mMaps = new Dictionary<TSession, byte>();
		readonly TcpListener mListener;
		readonly HttpListener mWeb = new HttpListener();

		public static void Main()
		{
			var aSettings = new XmlDocument();
			aSettings.Load(Path.Combine(AppContext.BaseDirectory, "ServerSettings.xml"));
			var aServer = new GameServer(int.Parse(aSettings.DocumentElement["Port"].InnerText), int.Parse(aSettings.DocumentElement["WebPort"].InnerText));
			aServer.mBasicVer = ulong.Parse(aSettings.DocumentElement["BasicVer"].InnerText);
			aServer.mWeather = byte.Parse(aSettings.DocumentElement["Weather"].InnerText);
			System.Console.WriteLine("Game server on 127.0.0.1:" + aServer.mPort + ", web on 127.0.0.1:" + aServer.mWebPort);
			Thread.Sleep(Timeout.Infinite);
		}

		/// <summary>
		/// Port 0 takes a free port.
		/// </summary>
		public GameServer(int iPort = 0, int iWebPort = 0)
		{
			mListener = new TcpListener(IPAddress.Loopback, iPort);
			mListener.Start();
			mPort = ((IPEndPoint)mListener.LocalEndpoint).Port;
			mWebPort = iWebPort != 0 ? iWebPort : FreePort();
			mWeb.Prefixes.Add("http://127.0.0.1:" + mWebPort + "/");
			mWeb.Start();
			Messages.Add(this);
			AccountWeb.Add(this);
			Lobby.Add(this);
			Gifts.Add(this);
			Receipt.Add(this);
			PayWeb.Add(this);
			War.Add(this);
			Battle.Add(this);
			Gacha.Add(this);
			Friends.Add(this);
			Guild.Add(this);
			Downloads.Add(this);
			Soldiers.Add(this);
			PVP.Add(this);
			new Thread(Accept) { IsBackground = true }.Start();
			new Thread(Serve) { IsBackground = true }.Start();
		}

		static int FreePort()
		{
			var aProbe = new TcpListener(IPAddress.Loopback, 0);
			aProbe.Start();
			int aPort = ((IPEndPoint)aProbe.LocalEndpoint).Port;
			aProbe.Stop();
			return aPort;
		}

		public void On(byte iMsgNo, byte iSubNo, TOnMessage iHandler) { mHandlers[iMsgNo << 8 | iSubNo] = iHandler; }

		/// <summary>
		/// The player of the session's account, made on first use.
		/// </summary>
		public TBaseType Player(TSession iSession)
		{
			TBaseType aPlayer;
			lock (mPlayers)
				if (!mPlayers.TryGetValue(iSession.mAccount, out aPlayer))
					mPlayers[iSession.mAccount] = aPlayer = Messages.NewPlayer((uint)mPlayers.Count + 1);
			return aPlayer;
		}

		public void Save(TSession iSession, TBaseType iPlayer) { lock (mPlayers) mPlayers[iSession.mAccount] = iPlayer; }

		// The account is logged in on an open connection.
		public bool Online(string iAccount) { lock (mSessions) return mSessions.Exists(x => x.mAccount == iAccount); }

		void Accept()
		{
			try
			{
				while (true)
				{
					TcpClient aClient = mListener.AcceptTcpClient();
					new Thread(() => Talk(aClient)) { IsBackground = true }.Start();
				}
			}
			catch (Exception) { }
		}

		void Talk(TcpClient iClient)
		{
			var aSession = new TSession();
			lock (mSessions) mSessions.Add(aSession);
			try
			{
				using (iClient)
				{
					NetworkStream aStream = iClient.GetStream();
					aSession.mStream = aStream;
					byte[] aHead = new byte[6];
					while (Read(aStream, aHead))
					{
						if (aHead[0] != 0xED || aHead[1] != 0xB3) return;
						byte[] aBody = new byte[BitConverter.ToUInt16(aHead, 2) - 6];
						if (!Read(aStream, aBody)) return;
						TOnMessage aHandler;
						if (!mHandlers.TryGetValue(aHead[4] << 8 | aHead[5], out aHandler))
						{
							System.Console.WriteLine("No handler for message " + aHead[4] + "-" + aHead[5]);
							continue;
						}
						byte[] aReply = aHandler(aSession, new BinaryReader(new MemoryStream(aBody)));
						if (aReply != null) Push(aSession, aHead[4], aHead[5], aReply);
					}
				}
			}
			catch (IOException) { }
			finally
			{
				lock (mSessions) mSessions.Remove(aSession);
				Closed?.Invoke(aSession);
			}
		}

		/// <summary>
		/// Sends the session a message, a reply or one it did not ask for; a closed connection takes nothing.
		/// </summary>
		public void Push(TSession iSession, byte iMsgNo, byte iSubNo, byte[] iBody)
		{
			try { lock (iSession) iSession.mStream.Write(Frame(iMsgNo, iSubNo, iBody)); }
			catch (Exception e) when (e is IOException || e is ObjectDisposedException) { }
		}

		static bool Read(Stream iStream, byte[] iBuffer)
		{
			for (int aDone = 0, aGot; aDone < iBuffer.Length; aDone += aGot)
				if ((aGot = iStream.Read(iBuffer, aDone, iBuffer.Length - aDone)) <= 0) return false;
			return true;
		}

		public static byte[] Frame(byte iMsgNo, byte iSubNo, byte[] iBody)
		{
			var aFrame = new MemoryStream();
			var aWriter = new BinaryWriter(aFrame);
			aWriter.Write((ushort)0xB3ED);
			aWriter.Write((ushort)(iBody.Length + 6));
			aWriter.Write(iMsgNo);
			aWriter.Write(iSubNo);
			aWriter.Write(iBody);
			return aFrame.ToArray();
		}

		void Serve()
		{
			try
			{
				while (true)
				{
					HttpListenerContext aContext = mWeb.GetContext();
					Func<HttpListenerRequest, string> aPage;
					Func<HttpListenerRequest, byte[]> aFile;
					byte[] aData = mFiles.TryGetValue(aContext.Request.Url.AbsolutePath, out aFile) ? aFile(aContext.Request) : null;
					string aText = aData == null && mPages.TryGetValue(aContext.Request.Url.AbsolutePath, out aPage) ? aPage(aContext.Request) : null;
					aContext.Response.StatusCode = aText == null && aData == null ? 404 : 200;
					byte[] aBytes = aData ?? Encoding.UTF8.GetBytes(aText ?? "Not Found");
					aContext.Response.OutputStream.Write(aBytes, 0, aBytes.Length);
					aContext.Response.Close();
				}
			}
			catch (Exception) { }
		}

		public void Dispose()
		{
			mListener.Stop();
			mWeb.Close();
		}
	}

	/// <summary>
	/// One client connection and the account it signed in with.
	/// </summary>
	public class TSession
	{
		public string mAccount = string.Empty;
		public Stream mStream;
	}

	/// <summary>
	/// Writes a reply body in the client's layout: little-endian numbers, word-length texts.
	/// </summary>
	public class TReply
	{
		readonly MemoryStream mStream = new MemoryStream();
		readonly BinaryWriter mWriter;

		public TReply() { mWriter = new BinaryWriter(mStream); }
		public TReply Byte(byte iValue) { mWriter.Write(iValue); return this; }
		public TReply Word(ushort iValue) { mWriter.Write(iValue); return this; }
		public TReply Int(int iValue) { mWriter.Write(iValue); return this; }
		public TReply DWord(uint iValue) { mWriter.Write(iValue); return this; }
		public TReply Json(object iValue)
		{
			byte[] aBytes = Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(iValue));
			return Word((ushort)aBytes.Length).Bytes(aBytes);
		}
		public TReply Bytes(byte[] iValue) { mWriter.Write(iValue); return this; }
		public byte[] ToArray() { return mStream.ToArray(); }
	}
}
