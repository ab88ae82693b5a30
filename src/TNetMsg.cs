/// <summary>
/// One received message: its numbers and its body.
/// </summary>
public class TNetMsg
{
	public byte MsgNo;
	public byte SubNo;
	public ByteArray Value = new ByteArray();
}
