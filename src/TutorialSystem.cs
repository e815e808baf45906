/// <summary>
/// The in-run tutorial: valid until the result of the tutorial mission turns it off.
/// </summary>
public class TutorialSystem
{
	private static TutorialSystem s_instance = null;

	public bool IsValid { get; set; }

	private TutorialSystem()
	{
		IsValid = true;
	}

	public static TutorialSystem instance()
	{
		if (s_instance == null)
		{
			s_instance = new TutorialSystem();
		}
		return s_instance;
	}
}
