/*
 * Callback taking a String array.
 */
using System;

public delegate void TOnStringAy(String[] iValueAy);
