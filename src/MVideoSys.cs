/*
 * Initialises the loading UI, then loads the Map02 scene asynchronously and waits for it to
 * finish.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MVideoSys : MonoBehaviour
{

  void Awake()
  {

  }

  // Use this for initialization
  IEnumerator Start()
  {
      MLoadUI.Init();
      AsyncOperation aAsyncOperation = Application.LoadLevelAsync("Map02");
      yield return aAsyncOperation;
  }

}
