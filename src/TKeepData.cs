using System;
using System.Runtime.InteropServices;

/// <summary>
/// Serializable with 4-byte packing; the field order sets the saved byte layout.
/// </summary>
[Serializable]
[StructLayout(LayoutKind.Sequential, Pack=4)]
public struct TKeepData
{
    /// <summary>
    /// Fixed wide-character buffer for the account, so its length is set by the type rather than by
    /// the text.
    /// </summary>
    public WideChar64 Account;      // 帳號
    public bool IsLockTalk;         // 是否封鎖聊天
    public bool IsLockMail;         // 是否封鎖郵件    
    public TDateTime LoginTime;     // 上次登錄時間
    public TDateTime LogoutTime;    // 上次登出時間
    public TDateTime LockIDTime;    // 鎖定ID期間
    public WideChar16 LoginIP;       // 上次登錄IP
    /// <summary>
    /// Unsigned counts, so subtracting past zero wraps around instead of going negative.
    /// </summary>
    public UInt32 Diamond;        // 鑽石
    public UInt32 AddDia;         // 此次登入要加的鑽石
    public byte RWN;             // 今天領取每日抽獎券
    /// <summary>
    /// The existing comments mark these counts as reset daily and some fields as not synced; keep
    /// those notes in mind when changing sync code.
    /// </summary>
    public ushort BuyBoxNum;       // 行動力購買次數             每日歸0
    public ushort BuyEBoxNum;      // 欲旅遊購買次數             每日歸0
    public UInt32 HeapOnTime;     // 累積上線時間               #不同步
    public byte LoginGiftMark;   //  是否先次大禮包標示         #不同步
    public byte EverMark;        // 有無舉行過戰鎖國土法會      #不同步
    public bool PhoneLoginItem;   // 是否取得手機登入道組        #不同步
    public byte MemberDay;        // 月度會員天數                每日歸0
    public int MallBonus;         // 順便加的金錢          代表先前充值剩下的屠蘇酒
    public byte StoredMark;       // 儲存意義的欄位。0為正常，若為1之後要一鍵全服裝或是衣服試穿要跳CheckBox確認
    /// <summary>
    /// Inline fixed block of 46 bytes; changing SizeConst shifts VIP and the size of the whole
    /// record.
    /// </summary>
    [MarshalAs(UnmanagedType.ByValArray, SizeConst=46)]
    public byte[] tempAy;
    /// <summary>
    /// VIP follows the reserved block, so it sits at the very end of the layout.
    /// </summary>
    public byte VIP;
};
