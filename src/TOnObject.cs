/*
 * Callback taking any Object.
 */
using System;

public delegate void TOnObject(Object iValue);
