/// <summary>
/// Two activity event slots, First and Second, valued 0 and 1.
/// </summary>
public enum eActivityEvent
{
    First,
    Second
}
