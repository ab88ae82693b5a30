/*
 * Callback taking one String.
 */
using System;

public delegate void TOnString(String iValue);
