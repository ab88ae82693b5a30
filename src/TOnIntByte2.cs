/*
 * Callback taking an Int32 and two Bytes.
 */
using System;

public delegate void TOnIntByte2(Int32 iValue, Byte iValue2, Byte iValue3);
