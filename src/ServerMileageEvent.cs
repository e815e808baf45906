/// <summary>
/// An event on the mileage map at a distance.
/// </summary>
public class ServerMileageEvent
{
	public enum emEventType
	{
		Goal,
	}

	public emEventType EventType { get; set; }

	public int Distance { get; set; }
}
