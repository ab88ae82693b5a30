/*
 * Receives SDK callback messages as JSON, reads callbackType and data, and routes each type to a
 * handler. Most handlers only log the data. The SendTokenInfo handler parses data as a second JSON
 * object and keeps the access token in a static field. Unlisted types are ignored.
 */
using System;
using UnityEngine;

public class QihooCallback : MonoBehaviour
{
	/// <summary>
	/// It is static so other code can read the token without a reference to this component, and it
	/// stays empty until a SendTokenInfo callback arrives.
	/// </summary>
	public static string	mTokenInfo = string.Empty;

	public event Action<string>	OnLoginSuccess;

	public void OnQihooGameSdkCallback( string jsonstr )
	{
		log( "OnQiHooGameSdkCallback message received" );
		JsonData aJson = JsonMapper.ToObject( jsonstr );
		string aType = (string)aJson[ "callbackType" ];
		// data is read as a string, and any handler that needs structure parses that string again.
		string aData = (string)aJson[ "data" ];
		switch( aType )
		{
		case "Init":
			OnInit( aData );
			break;
		case "Login":
			OnLoginResult( aData );
			break;
		case "Quit":
			OnLogout( aData );
			break;
		case "NotFixPay":
			OnNotFixPay( aData );
			break;
		case "FixPay":
			OnFixPay( aData );
			break;
		case "Register":
			OnRegister( aData );
			break;
		case "SwitchAccount":
			OnSwitchAccount( aData );
			break;
		case "AntiAddictionQuery":
			OnAntiAddictionQuery( aData );
			break;
		case "SendTokenInfo":
			OnSendTokenInfo( aData );
			break;
		}
	}

	private void OnInit( string data )
	{
		log( "360CallbackMessage - OnInit " + data );
	}

	private void OnLoginResult( string data )
	{
		log( "360CallbackMessage - OnLoginResult " + data );
	}

	private void OnLogout( string data )
	{
		log( "360CallbackMessage - OnLogout " + data );
	}

	private void OnNotFixPay( string data )
	{
		log( "360CallbackMessage - OnNotFixPay " + data );
	}

	private void OnFixPay( string data )
	{
		log( "360CallbackMessage - OnFixPay " + data );
	}

	private void OnRegister( string data )
	{
		log( "360CallbackMessage - OnRegister " + data );
	}

	private void OnSwitchAccount( string data )
	{
		log( "360CallbackMessage - SwitchAccount " + data );
	}

	private void OnAntiAddictionQuery( string data )
	{
		log( "360CallbackMessage - OnAntiAddictionQuery " + data );
	}

	private void OnSendTokenInfo( string data )
	{
		JsonData aJson = JsonMapper.ToObject( data );
		string aToken = (string)aJson[ "accessToken" ];
		string aAppKey = (string)aJson[ "appKey" ];
		// Only the token is stored. The app key is logged but not kept.
		mTokenInfo = aToken;
		log( "360CallbackMessage - OnSendTokenInfo: token received, appkey = " + aAppKey );
	}

	private void log( string msg )
	{
		print( msg );
	}
}
