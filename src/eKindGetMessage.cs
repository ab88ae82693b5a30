/// <summary>
/// Sub kind of a receipt request (GMsgCommon.Send_GetPlayerData_Msg with eMsgIDS_WEB_GAME.MSG_ID_RECEIPT_PROC):
/// a purchase the web check has just accepted, or one it already had.
/// </summary>
public enum eKindGetMessage : byte
{
	PURCHASE = 1,
	PURCHASE_EXIST = 2,
}
