/// <summary>
/// Constants of the server's data.
/// </summary>
public class ServerConstants
{
	/// <summary>
	/// How a bonus value is meant: a plain number.
	/// </summary>
	public enum NumType
	{
		Number,
	}
}
