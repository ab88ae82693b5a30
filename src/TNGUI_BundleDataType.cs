/*
 * Three strings that locate a bundle: PA, BN and DN.
 */
using System;

public struct TNGUI_BundleDataType
{
    public String PA;           // PackAndIP
    public String BN;           // BundleName
    public String DN;           // DownLoadName
}
