using System.Globalization;

/// <summary>
/// Numbers written as the game shows them.
/// </summary>
public static class LanguageUtils
{
	/// <summary>
	/// With thousands separators: 1234567 gives "1,234,567".
	/// </summary>
	public static string FormatNumber(int value)
	{
		return value.ToString("#,0", CultureInfo.InvariantCulture);
	}
}
