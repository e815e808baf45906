using System.Globalization;

/// <summary>
/// The game's language, taken from the device's: English unless the device speaks Japanese or
/// Spanish.
/// </summary>
public static class Language
{
	public enum ID
	{
		Japanese,
		English,
		Spanish,
	}

	private static readonly string[] s_extensions = new string[] { "JA", "EN", "ES" };

	public static ID GetLanguage()
	{
		switch (CultureInfo.CurrentUICulture.TwoLetterISOLanguageName)
		{
		case "ja":
			return ID.Japanese;
		case "es":
			return ID.Spanish;
		}
		return ID.English;
	}

	/// <summary>
	/// The language's two-letter code, e.g. "EN", naming its data folders.
	/// </summary>
	public static string GetExtension()
	{
		return s_extensions[(int)GetLanguage()];
	}
}
