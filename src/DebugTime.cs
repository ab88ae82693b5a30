/*
 * Measures real time between checkpoints: Start sets the mark, and each ShowTime in debug mode
 * prints the seconds since the mark and moves it.
 */
using UnityEngine;

public class DebugTime {

	static private float sTime = 0 ;
	// Use this for initialization
	public static void Start()
	{
		sTime    = Time.realtimeSinceStartup;
	}
	
	public static void ShowTime(string iName)
	{
		if(!DefineCenter.sDebugMode)return;
		
		float tTimer = Time.realtimeSinceStartup - sTime; 
		
		Console.Print(iName + "花費:" +tTimer);

		sTime = Time.realtimeSinceStartup;
	}
	
}
