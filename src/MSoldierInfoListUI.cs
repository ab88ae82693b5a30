/// <summary>
/// The soldier detail list screen.
/// </summary>
public class MSoldierInfoListUI : MBaseUI
{
}
