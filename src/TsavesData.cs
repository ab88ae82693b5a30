/*
 * Holds a single LocalAcount string.
 */
using System;

public struct TsavesData
{
    public String LocalAcount;  // 本地端設定的帳號
}
