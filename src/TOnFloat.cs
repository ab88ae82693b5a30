/*
 * Callback taking one Single.
 */
using System;

public delegate void TOnFloat(Single iValue);
