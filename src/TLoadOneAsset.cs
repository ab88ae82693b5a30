/*
 * Coroutine signature for loading one asset from an AssetBundle, given a TOnEvent, an index and
 * the load entries.
 */
using System.Collections;
using UnityEngine;

public delegate IEnumerator TLoadOneAsset(AssetBundle iBundle, TOnEvent iOnAllLoad, int iIndex, params TLoadAssetType[] iLoadInfoAy);
