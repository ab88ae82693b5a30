/*
 * Callback taking a bool and two strings.
 */
using System;

public delegate void TOnBoolStr(bool iValue, String iValue2, String iValue3);
