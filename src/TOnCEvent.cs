/*
 * Parameterless delegate returning an IEnumerator, the shape used to start a coroutine.
 */
using System.Collections;

public delegate System.Collections.IEnumerator TOnCEvent();
