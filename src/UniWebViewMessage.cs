using System;
using System.Collections.Generic;
using UnityEngine;

public struct UniWebViewMessage
{
	public UniWebViewMessage( string rawMessage ) : this()
	{
		this.rawMessage = rawMessage;
		string[] aParts = rawMessage.Split( new string[]{ "://" }, StringSplitOptions.None );
		if( aParts.Length >= 2 )
		{
			scheme = aParts[ 0 ];
			string aRest = string.Empty;
			for( int i = 1; i < aParts.Length; i++ )
			{
				// Later pieces are rejoined with the separator, so a path that contains :// stays
				// whole.
				aRest += ( i > 1 ? "://" : string.Empty ) + aParts[ i ];
			}

			string[] aPathAndQuery = aRest.Split( new char[]{ '?' } );
			path = aPathAndQuery[ 0 ];
			args = new Dictionary<string, string>();
			if( aPathAndQuery.Length > 1 )
			{
				foreach( string aPair in aPathAndQuery[ 1 ].Split( new char[]{ '&' } ) )
				{
					// Pairs without = are skipped, a repeated key keeps its last value, and only
					// the text between the first and second = becomes the unescaped value.
					string[] aKeyValue = aPair.Split( new char[]{ '=' } );
					if( aKeyValue.Length > 1 )
					{
						args[ aKeyValue[ 0 ] ] = WWW.UnEscapeURL( aKeyValue[ 1 ] );
					}
				}
			}
		}
		else
		{
			// On this path scheme, path and args stay null.
			Debug.LogError( "Bad url scheme. Can not be parsed to UniWebViewMessage: " + rawMessage );
		}
	}

	public string rawMessage { get; private set; }

	public string scheme { get; private set; }

	public string path { get; private set; }

	public Dictionary<string, string> args { get; private set; }
}
