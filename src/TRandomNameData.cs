/*
 * Holds the two parts of a random name, FirstStr and SecondStr.
 */
using System;

public struct TRandomNameData
{
    public String FirstStr;
    public String SecondStr;
}
