/// <summary>
/// The soldier info screen: one soldier's card and stats, shown over the screen that asked for it.
/// </summary>
public class MSoldierInfoUI : MBaseUI
{
}
