/// <summary>
/// The base of the client's value objects that notifications carry.
/// </summary>
public class GKClientVO
{
}
