/// <summary>
/// Kinds of GMsgCommon.Send_GetPlayerData_Msg that follow a web payment: the receipt the web check accepted
/// (its diamonds and VIP), the store items, and the two first-purchase bundles. They come after
/// ePlayerDataKind's values and must not share one.
/// </summary>
public enum eMsgIDS_WEB_GAME : ushort
{
	MSG_ID_RECEIPT_PROC = 15,
	MSG_ID_ITEM_GET_ALL = 16,
	MSG_ID_ITEM_GET_PREMIUM_SALE = 17,
	MSG_ID_ITEM_GET_SALE_DB = 18,
}
