/*
 * Callback taking an Int32 and a String array.
 */
using System;

public delegate void TOnIntStringAy(Int32 iValue, String[] iValueAy);
