using UnityEngine;

//// struct: TFileWarKind

public	struct	TFileWarKind
{
	/// <summary>
	/// Holds the main war rows for one kind. The array is stored as passed, not copied.
	/// </summary>
	public	TFileMainWarDataC[]		War;


	public	TFileWarKind(TFileMainWarDataC[] iWar)
	{
		War	= iWar;
	}

} // struct: TFileWarKind






// struct: TFileMainWarDataC

public	struct	TFileMainWarDataC
{
	/// <summary>
	/// IDs of the second wars under this main war.
	/// </summary>
	public	int[]		SecondWarAy;
    

	public	TFileMainWarDataC(int[] iSecondWarAy)
	{
		SecondWarAy		= iSecondWarAy;
	}
} // struct: TFileMainWarDataC
