/*
 * Holds one shared table of movie data keyed by war ID, plus the plane that plays the movies. Init
 * creates the instance once and loads the movie bundle. FinishMovie parses the bundle, frees it,
 * and builds the player plane hidden. Free destroys the plane and clears the instance.
 */
using System;
using System.Collections;
using UnityEngine;

public class TMovie
{
	public static TMovie Self;

	public TSortMgr<TMovieData> mMovieData;

	public MMoviePlayer mPlayer;


	TMovie()
	{
		this.mMovieData = new TSortMgr<TMovieData>();
	}

	public static IEnumerator Init()
	{
		if (TMovie.Self != null)
		{
			yield break;
		}

		TMovie.Self = new TMovie();
		yield return MGameSys.Self.StartCoroutine(GAssetDLoad.LoadAsset(CBundle.Movie, TMovie.Self.FinishMovie));
	}

	public static IEnumerator Free()
	{
		if(TMovie.Self.mPlayer.gameObject != null)
		{
			GameObject.Destroy(TMovie.Self.mPlayer.gameObject);
		}
		yield return true;
		TMovie.Self = null;
	}

	private IEnumerator FinishMovie(UnityEngine.Object[] iBundle)
	{
		yield return true;

		TMovieData[] aDataAy = iBundle.XmlToData<TMovieData[]>("SangoGemMovie", new Type[0]);
		GAssetDLoad.FreeBundle(CBundle.Movie);
		this.mMovieData = new TSortMgr<TMovieData>();
		foreach (TMovieData aData in aDataAy)
		{
			// When Add returns -1, the war ID is a repeat, and it is logged.
			if (this.mMovieData.Add(aData.WarID, aData) == -1)
			{
				Debug.Log("TMovieData ID " + aData.WarID + " repeat");
			}
		}


        mPlayer = GBuild.BuildPrefab<MMoviePlayer>("Movie/MoviePlane", "MoviePlane");
        mPlayer.transform.localPosition = new Vector3(0, 0.53f, -0.5f);
        mPlayer.transform.localRotation = Quaternion.Euler(new Vector3(90, 180, 0));
        // The negative X scale mirrors the plane horizontally.
        mPlayer.transform.localScale = new Vector3(-1.4f, 1, 0.940625f);

        mPlayer.gameObject.SetActive(false);
	}
}
