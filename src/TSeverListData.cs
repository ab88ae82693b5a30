/*
 * Two server IPs: the most used one and the welcome one.
 */
using System;

public struct TSeverListData
{
    public String RecentIP;    // 最常使用的伺服器IP
    public String WelcomeIP;  // 歡迎的伺服器IP
}
