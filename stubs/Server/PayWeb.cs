// Stand-in for the game's payment web pages, written from the client's posts: /mycard/auth (MMyCardPayMgr) starts
// a MyCard trade and gives the auth code the MyCard SDK pays with; /mycard/pay (MMyCardPayMgr) and /tstore/pay
// (MTstoreManager) are asked to confirm a payment and answer "1", not paid: no MyCard or T-store service confirms one.
namespace Server
{
	public static class PayWeb
	{
		public static void Add(GameServer iServer)
		{
			int aTrades = 0;

			// Form ID, ServerId, ProductName, Amount, Currency, flow. Reply the trade's GetAuthCodeResult.
			iServer.mPages["/mycard/auth"] = iRequest => "{\"ReturnCode\":\"1\",\"AuthCode\":\"MC" + ++aTrades + "\"}";
			iServer.mPages["/mycard/pay"] = iRequest => "1";
			iServer.mPages["/tstore/pay"] = iRequest => "1";
		}
	}
}
