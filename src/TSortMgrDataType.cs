/*
 * Generic pair of an Int32 ID and a value of any type T.
 */
using System;

public struct TSortMgrDataType<T>
{
    public Int32 ID;
    public T Data;
}
