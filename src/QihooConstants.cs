/*
 * Holds constant values for the SDK integration: three numbered groups of integer options and the
 * nine callback type strings.
 */
using UnityEngine;

public class QihooConstants : MonoBehaviour
{
	public const int	LOGLEVEL_ERROR = 0;
	public const int	LOGLEVEL_WARN = 1;
	public const int	LOGLEVEL_DEBUG = 2;

	public const int	ORIENTATION_PORTRAIT = 0;
	public const int	ORIENTATION_LANDSCAPE = 1;

	public const int	DEFAULT = 0;
	public const int	USE_WIDGET = 1;
	public const int	USE_STANDARD = 2;

	/// <summary>
	/// These strings equal the case labels in QihooCallback's switch, which uses literals, so
	/// renaming a type means changing both places.
	/// </summary>
	public const string	CALLBACKTYPE_Init = "Init";
	public const string	CALLBACKTYPE_Login = "Login";
	public const string	CALLBACKTYPE_Quit = "Quit";
	public const string	CALLBACKTYPE_NotFixPay = "NotFixPay";
	public const string	CALLBACKTYPE_FixPay = "FixPay";
	public const string	CALLBACKTYPE_SwitchAccount = "SwitchAccount";
	public const string	CALLBACKTYPE_Register = "Register";
	public const string	CALLBACKTYPE_AntiAddictionQuery = "AntiAddictionQuery";
	public const string	CALLBACKTYPE_SendTokenInfo = "SendTokenInfo";
}
