// Stand-in for the game's account web service, written from the client's calls (GIDMgr.GetSendBlindAcount,
// GetSignin, GetResetAcount): /signup, /signin and /reset on the server's HTTP listener, accounts in memory.
// Query values are read raw (not URL-decoded), because the client's checksums are over the raw strings (%40).
using System;
using System.Collections.Generic;
using System.Net;

namespace Server
{
	public static class AccountWeb
	{
		// Filler before the game user name in the reply's account field (the client skips 5 chars).
		const string cFiller = "#acc#";
		const string cFB = "FB";

		class TAccount
		{
			public string mPassword, mUser, mDevice;
			// The reset query told this device it may bind the account again.
			public bool mRebind;
		}

		public static void Add(GameServer iServer)
		{
			// Keyed by the `as` value "<account>_<kind>".
			var aAccounts = new Dictionary<string, TAccount>();
			int aUsers = 0;

			// Sign-up / bind: av, ap = Encrypt(pw), as, os, CheckSum, ts. Codes: 3 bad checksum; 8 empty account or
			// password; 5 already registered (except FB, re-bound: the token changes every login, and an account the reset query let its
			// device bind again); 1 registered.
			iServer.mPages["/signup"] = iRequest =>
			{
				Dictionary<string, string> aQuery = Query(iRequest);
				string aAv = Get(aQuery, "av"), aAp = Get(aQuery, "ap"), aAs = Get(aQuery, "as"), aTs = Get(aQuery, "ts");
				if (aTs.Length < 14 || !Same(S(aTs, 5, 3) + aAv + S(aTs, 8, 4) + aAs + aAp + S(aTs, 0, 6), Get(aQuery, "CheckSum")))
					return Reply(aTs, 3, null);
				int aCut = aAs.LastIndexOf('_');
				string aPassword = GSecurity.Decrypt(aAp);
				if (aCut <= 0 || aPassword.Length == 0) return Reply(aTs, 8, null);
				lock (aAccounts)
				{
					TAccount aAccount;
					if (aAccounts.TryGetValue(aAs, out aAccount))
					{
						if (aAs.Substring(aCut + 1) != cFB && !(aAccount.mRebind && string.Equals(aAccount.mDevice, aAv, StringComparison.OrdinalIgnoreCase))) return Reply(aTs, 5, null);
					}
					else aAccounts[aAs] = aAccount = new TAccount { mUser = "u" + ++aUsers };
					aAccount.mPassword = aPassword;
					aAccount.mDevice = aAv;
					aAccount.mRebind = false;
					return Reply(aTs, 1, aAccount.mUser);
				}
			};

			// Sign-in: as, ap = Encrypt(S(8,4) + pw + S(5,6)), ts, CheckSum. Codes: 3 bad checksum; 0 no such
			// account; 2 wrong password (an FB account takes any token); 1 signed in.
			iServer.mPages["/signin"] = iRequest =>
			{
				Dictionary<string, string> aQuery = Query(iRequest);
				string aAp = Get(aQuery, "ap"), aAs = Get(aQuery, "as"), aTs = Get(aQuery, "ts");
				if (aTs.Length < 14 || !Same(aAs + S(aTs, 6, 2) + aAp + S(aTs, 8, 6), Get(aQuery, "CheckSum")))
					return Reply(aTs, 3, null);
				TAccount aAccount;
				lock (aAccounts)
					if (!aAccounts.TryGetValue(aAs, out aAccount)) return Reply(aTs, 0, null);
				string aText = GSecurity.Decrypt(aAp), aHead = S(aTs, 8, 4), aTail = S(aTs, 5, 6);
				bool aRight = aText.Length >= aHead.Length + aTail.Length && aText.StartsWith(aHead, StringComparison.Ordinal)
					&& aText.EndsWith(aTail, StringComparison.Ordinal)
					&& aText.Substring(aHead.Length, aText.Length - aHead.Length - aTail.Length) == aAccount.mPassword;
				if (!aRight && !aAs.EndsWith("_" + cFB, StringComparison.Ordinal)) return Reply(aTs, 2, null);
				return Reply(aTs, 1, aAccount.mUser);
			};

			// Reset: rc, av (device id as-is), as (the bare account, any kind), ts, checkSum. Reply one integer:
			// 3 bad checksum; rc=1 (query): 0 no such account, 1 bound by this device (the client goes on to make a
			// new account: this device may bind it again), 2 bound by another device (the client asks, then calls again with rc=2); rc=2 (do it):
			// the account is unbound (removed, all kinds) → 1, or 6 when there is none; another rc → 5.
			// The real service's 4 (bound less than 30 days ago) is not used.
			iServer.mPages["/reset"] = iRequest =>
			{
				Dictionary<string, string> aQuery = Query(iRequest);
				string aAv = Get(aQuery, "av"), aAs = Get(aQuery, "as"), aTs = Get(aQuery, "ts");
				if (aTs.Length < 14 || !Same(aAv + S(aTs, 3, 8) + aAs + S(aTs, 5, 8), Get(aQuery, "checkSum"))) return "3";
				// The client does not escape '@' here, the sign-up keys have %40: compare both decoded.
				string aName = Uri.UnescapeDataString(aAs);
				lock (aAccounts)
				{
					var aKeys = new List<string>();
					foreach (string aKey in aAccounts.Keys)
					{
						int aCut = aKey.LastIndexOf('_');
						if (aCut > 0 && Uri.UnescapeDataString(aKey.Substring(0, aCut)) == aName) aKeys.Add(aKey);
					}
					string aRc = Get(aQuery, "rc");
					if (aRc == "1")
					{
						if (aKeys.Count == 0) return "0";
						foreach (string aKey in aKeys)
							if (!string.Equals(aAccounts[aKey].mDevice, aAv, StringComparison.OrdinalIgnoreCase)) return "2";
						foreach (string aKey in aKeys) aAccounts[aKey].mRebind = true;
						return "1";
					}
					if (aRc == "2")
					{
						if (aKeys.Count == 0) return "6";
						foreach (string aKey in aKeys) aAccounts.Remove(aKey);
						return "1";
					}
					return "5";
				}
			};
		}

		// code|account|check. The account is Encrypt(filler + user) + "_" + user length, "" on failure; the check
		// is MD5(S(1,7) + account + S(5,4) + code), "" when ts is too short to make it.
		static string Reply(string iTs, int iCode, string iUser)
		{
			string aAccount = iUser == null ? string.Empty : GSecurity.Encrypt(cFiller + iUser) + "_" + iUser.Length;
			string aCheck = iTs.Length < 14 ? string.Empty : (S(iTs, 1, 7) + aAccount + S(iTs, 5, 4) + iCode).ToMD5();
			return iCode + "|" + aAccount + "|" + aCheck;
		}

		static string S(string iTs, int iStart, int iLength) { return iTs.Substring(iStart, iLength); }

		static bool Same(string iText, string iCheckSum) { return string.Equals(iText.ToMD5(), iCheckSum, StringComparison.OrdinalIgnoreCase); }

		// The raw (undecoded) query values of the request.
		static Dictionary<string, string> Query(HttpListenerRequest iRequest)
		{
			var aQuery = new Dictionary<string, string>();
			string aUrl = iRequest.RawUrl ?? string.Empty;
			int aAt = aUrl.IndexOf('?');
			if (aAt < 0) return aQuery;
			foreach (string aPair in aUrl.Substring(aAt + 1).Split('&'))
			{
				int aEq = aPair.IndexOf('=');
				if (aEq > 0) aQuery[aPair.Substring(0, aEq)] = aPair.Substring(aEq + 1);
			}
			return aQuery;
		}

		static string Get(Dictionary<string, string> iQuery, string iName)
		{
			string aValue;
			return iQuery.TryGetValue(iName, out aValue) ? aValue : string.Empty;
		}
	}
}
