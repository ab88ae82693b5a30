/// <summary>
/// The download screen's manager: its size and file-count panel.
/// </summary>
public class TFTPUIMgr
{
	public static TFTPUIMgr Self;
	public MLoadInfoUI mLoadInfoUI;
}
