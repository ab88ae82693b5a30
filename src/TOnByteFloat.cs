/*
 * Callback taking a Byte and a Single.
 */
using System;

public delegate void TOnByteFloat(Byte iValue, Single iValue2);
