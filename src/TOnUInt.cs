/*
 * Callback taking one UInt32.
 */
using System;

public delegate void TOnUInt(UInt32 iValue);
