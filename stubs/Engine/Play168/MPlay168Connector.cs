// Stand-in for the Play168 platform's sign-in connector. There is no platform here: a login succeeds only for the
// member that a test's own call names (sTestMember); otherwise nothing answers, as when the player closes the page.
using System;

public static class MPlay168Connector
{
	public static string sTestMember;
	public static string memberId;
	public static event Action<string> OnLoginSuccess;

	public static void Login()
	{
		if (string.IsNullOrEmpty(sTestMember)) return;
		memberId = sTestMember;
		if (OnLoginSuccess != null) OnLoginSuccess(memberId);
	}
}
