/*
 * Same coroutine shape as TLoadOneAsset, but it takes a TLoadAssetType2 value in place of the
 * TOnEvent.
 */
using System.Collections;
using UnityEngine;

public delegate IEnumerator TLoadOneAsset2(AssetBundle iBundle, TLoadAssetType2 iOnAllLoadData, int iIndex, params TLoadAssetType[] iLoadInfoAy);
