/*
 * Pairs an integer ID with the Tilte string.
 */
using System;

public struct TGiftWebData
{
    public int ID;
    public String Tilte;
}
