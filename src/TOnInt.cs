/*
 * Callback taking one Int32.
 */
using System;

public delegate void TOnInt(Int32 iValue);
