// Stand-in for the game's server: a soldier's equipment put on and taken off (GMsgSoliderItem.ItemEquip),
// answered in the layout that the client's Rec_ handler reads.
namespace Server
{
	public static class Soldiers
	{
		public static void Add(GameServer iServer)
		{
			// GMsgSoliderItem.Send_ItemEquip_Msg: word soldier, byte kind, byte slot, word equipment (EItemAy index
			// plus one). Puts it on (the one it replaces and the equipped mark follow) or takes the slot's off;
			// reply 1 and the request, or 2 and the request when the soldier, slot or equipment is not held.
			iServer.On(GMsgSoliderItem.cMsgNo, GMsgSoliderItem.cItemEquip, (iSession, iBody) =>
			{
				ushort aIdx = iBody.ReadUInt16();
				byte aKind = iBody.ReadByte();
				byte aSlot = iBody.ReadByte();
				ushort aNo = iBody.ReadUInt16();
				TReply aReply(byte iResult) => new TReply().Byte(iResult).Word(aIdx).Byte(aKind).Byte(aSlot).Word(aNo);

				TBaseType aPlayer = iServer.Player(iSession);
				bool aSub = aKind == GMsgSoliderItem.cPutOnSub || aKind == GMsgSoliderItem.cTakeOffSub;
				bool aPutOn = aKind == GMsgSoliderItem.cPutOn || aKind == GMsgSoliderItem.cPutOnSub;
				int aEItemNum = aPlayer.EItemAy == null ? 0 : aPlayer.EItemAy.Length;
				if (aPlayer.ItemAy == null || aIdx >= aPlayer.ItemAy.Length || (!aSub && aSlot > 2)
					|| (aPutOn && (aNo == 0 || aNo > aEItemNum)))
					return aReply(2).ToArray();

				TSaveItem aItem = aPlayer.ItemAy[aIdx];
				ushort aOld = aSub ? aItem.Equip2 : aItem.EquipAy[aSlot];
				if (aOld != 0) GMark.Is(ref aPlayer.EItemAy[aOld - 1].Mark, (int)EitemMark.Equipped, false);
				ushort aNew = aPutOn ? aNo : (ushort)0;
				if (aNew != 0) GMark.Is(ref aPlayer.EItemAy[aNew - 1].Mark, (int)EitemMark.Equipped, true);
				if (aSub) aPlayer.ItemAy[aIdx].Equip2 = aNew;
				else aPlayer.ItemAy[aIdx].EquipAy[aSlot] = aNew;
				iServer.Save(iSession, aPlayer);
				return aReply(1).ToArray();
			});
		}
	}
}
