/// <summary>
/// Device layout: tablet or phone.
/// </summary>
public enum eMachineMode
{
	Tablet,
	Phone,
}
