// Stand-in for the game's receipt web check (CSystem.WebServiceURL, path /receipt), written from the client's
// posts: a Google purchase (MJewelStoreUI.ProcessPurchase: uid, serverno, flow, signature with '+' sent as '_',
// message = the purchase's JSON, hash = MD5(uid serverno flow signature key)) and the re-send of a saved one
// (TStoreKitManager.ReSendCode: uid, serverno, flow, hash = MD5(uid serverno flow code key), code = the saved post).
// The answer is "0" only when a test's own call has marked the pack bought paid (GameServer.mPaidJewels): the
// player's diamonds are credited, and the game server tells them for the receipt (GetPlayerData
// MSG_ID_RECEIPT_PROC). Anything else answers "1" (the purchase data is wrong): unpaid.
using System;
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json.Linq;

namespace Server
{
	public static class Receipt
	{
		// The diamonds of the packs, by their place in the client's SKU list (CSystem.productIdentifier).
		static readonly uint[] cJewelAy = { 75, 240, 530, 1040, 1600, 2830, 4500 };
		const string cPurchaseKey = "YOUR_PURCHASE_HASH_KEY", cMasterKey = "YOUR_MASTER_KEY";
		const string cPaid = "0", cWrong = "1";
		const string cCode = "&code=";

		public static void Add(GameServer iServer)
		{
			iServer.mPages["/receipt"] = iRequest =>
			{
				string aPost = new StreamReader(iRequest.InputStream).ReadToEnd();
				// A re-send carries the saved post whole after its own fields.
				int aCodeAt = aPost.IndexOf(cCode);
				if (aCodeAt >= 0)
				{
					Dictionary<string, string> aResend = Form(aPost.Substring(0, aCodeAt));
					aPost = aPost.Substring(aCodeAt + cCode.Length);
					if (!Signed(aResend, aPost + cMasterKey)) return cWrong;
				}
				Dictionary<string, string> aForm = Form(aPost);
				if (!Signed(aForm, Get(aForm, "signature").Replace('_', '+') + cPurchaseKey)) return cWrong;
				string aSku;
				try { aSku = (string)JObject.Parse(Get(aForm, "message"))["productId"]; }
				catch (Exception) { return cWrong; }
				int aKind = Array.IndexOf(CSystem.productIdentifier, aSku) + 1;
				uint aUid;
				if (aKind == 0 || aKind > cJewelAy.Length || !uint.TryParse(Get(aForm, "uid"), out aUid)) return cWrong;
				lock (iServer.mPlayers)
				{
					string aAccount = null;
					foreach (KeyValuePair<string, TBaseType> aPair in iServer.mPlayers)
						if (aPair.Value.ManID == aUid) aAccount = aPair.Key;
					if (aAccount == null || !iServer.mPaidJewels.Remove((byte)aKind)) return cWrong;
					TBaseType aPlayer = iServer.mPlayers[aAccount];
					aPlayer.KeepData.Diamond += cJewelAy[aKind - 1];
					aPlayer.KeepData.AddDia += cJewelAy[aKind - 1];
					// What MJewelStoreUI reads of it: the banners' packs (1, 2) bought (EverMark bits 2, 6), the first
					// top-up of packs 5 to 7 made (StoredMark bits 1 to 3).
					if (aKind <= 2) GMark.Is(ref aPlayer.KeepData.EverMark, aKind == 1 ? 2 : 6, true);
					if (aKind >= 5) GMark.Is(ref aPlayer.KeepData.StoredMark, aKind - 4, true);
					iServer.mPlayers[aAccount] = aPlayer;
				}
				return cPaid;
			};
		}

		// The post's fields, split at '&' and at each field's first '='.
		static Dictionary<string, string> Form(string iPost)
		{
			var aForm = new Dictionary<string, string>();
			foreach (string aField in iPost.Split('&'))
			{
				int aAt = aField.IndexOf('=');
				if (aAt > 0) aForm[aField.Substring(0, aAt)] = aField.Substring(aAt + 1);
			}
			return aForm;
		}

		static string Get(Dictionary<string, string> iForm, string iName)
		{
			string aValue;
			return iForm.TryGetValue(iName, out aValue) ? aValue : string.Empty;
		}

		// The hash is MD5(uid serverno flow, then iRest).
		static bool Signed(Dictionary<string, string> iForm, string iRest)
		{
			string aText = Get(iForm, "uid") + Get(iForm, "serverno") + Get(iForm, "flow") + iRest;
			return string.Equals(aText.ToMD5(), Get(iForm, "hash"), StringComparison.OrdinalIgnoreCase);
		}
	}
}
