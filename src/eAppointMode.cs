/// <summary>
/// Appointment roles: Captain is 0 and ViceCaptain is 1.
/// </summary>
public enum eAppointMode
{
    Captain,
    ViceCaptain,
}
