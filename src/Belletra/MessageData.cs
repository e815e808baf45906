namespace Belletra
{
	/// <summary>
	/// The message files by name, without extension; the first is the common one that
	/// LanguageStrings reads and the required-data load updates.
	/// </summary>
	public static class MessageData
	{
		public static string[] mFileNameTable = new string[]
		{
			Constants.FILE_MESSAGE
		};
	}
}
