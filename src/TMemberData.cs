/*
 * Pairs an Index with a Unity GameObject.
 */
using UnityEngine;

public struct TMemberData
{
    public int Index;
    public GameObject Obj;
}
