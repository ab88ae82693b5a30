/*
 * Declares an empty class deriving from UnityEngine.Object, with no members.
 */
using UnityEngine;

public class SuperTSPluginIOS : Object
{
}
