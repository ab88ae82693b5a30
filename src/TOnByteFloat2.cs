/*
 * Callback taking a Byte and two Single values.
 */
using System;

public delegate void TOnByteFloat2(Byte iValue, Single iValue2, Single iValue3);
