/// <summary>
/// Holds one chat message. The constructor copies the channel, speaker, target, message and ID
/// fields, then builds ChatText as a localized channel prefix followed by "speaker:message", and
/// sets bLook from the channel. TLockData wraps a single name string.
/// </summary>
public class TChatData
{
    public eChatChannel Channel;

    public string Speaker;  //聊天双方
    public string Target;
    public string ChatStr;
    public string ChatText;  //聊天整体文本
    public bool bLook;       //是否可点击看详情

    public uint ManID;
    public ushort ItemID;
    public byte Mark;

    public ushort HeadPicID;//头像ID

    public TChatData()
    {
    }

    public TChatData(eChatChannel iType, string iSpeaker, string iStr, string iTarget, uint iManID, ushort iItemID, byte iMark, ushort iHeadPicID)
    {
        Channel = iType;
        Speaker = iSpeaker;
        Target = iTarget;
        ChatStr = iStr;

        ManID = iManID;
        ItemID = iItemID;
        Mark = iMark;

        HeadPicID = iHeadPicID;

        ChatText = string.Empty;

        // Only System, World and Private set a prefix. Any other channel leaves ChatText empty
        // before the speaker part and keeps bLook at its default of false.
        switch (iType)
        {
            case eChatChannel.System:
                {
                    ChatText = TUITextManager.Self.GetUIText(200060);
                    bLook = true;
                    break;
                }
            case eChatChannel.World:
                {
                    ChatText = TUITextManager.Self.GetUIText(200059);
                    bLook = true;
                    break;
                }
            case eChatChannel.Private:
                {
                    ChatText = TUITextManager.Self.GetUIText(200061);
                    bLook = false;
                    break;
                }

        }
        // For example, speaker "A" and message "hi" on Private give the Private prefix text
        // followed by "A:hi".
        ChatText += iSpeaker + ":";
        ChatText += iStr;
    }
}

public struct TLockData
{
    public string Name;

    public TLockData(string iName)
    {
        Name = iName;
    }
}
