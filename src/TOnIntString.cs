/*
 * Callback taking an Int32 and a String.
 */
using System;

public delegate void TOnIntString(Int32 iValue, String iValue2);
