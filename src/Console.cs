/*
 * Builds one shared TConsole at first use and stamps it with the hour, minute and second joined
 * without separators; Print returns at once unless debug mode is on.
 */
using System;

public static class Console
{
    private static TConsole sDebugData;

    static Console()
    {
        sDebugData = new TConsole();
        sDebugData.mTime = DateTime.Now.Hour.ToString() + string.Empty + DateTime.Now.Minute + string.Empty + DateTime.Now.Second;

    }
    
	public static void Print(string iWord)
	{
		if(!DefineCenter.sDebugMode)return;
		
	}
}
