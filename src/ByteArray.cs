/// <summary>
/// A byte buffer with its filled size and a read position.
/// </summary>
public class ByteArray
{
	public byte[] Data;
	public int Size;
	public int Index;

	public ByteArray()
	{
		Data = new byte[0];
	}

	public ByteArray(ByteArray iSource)
	{
		Data = (byte[])iSource.Data.Clone();
		Size = iSource.Size;
		Index = iSource.Index;
	}
}
