namespace Belletra
{
	/// <summary>
	/// One row of the update list: a data file, its version on the server and the server file
	/// that holds that version.
	/// </summary>
	public class CsvFileUpdateInfo
	{
		public string FileName;
		public int Version;
		public string ServerFileName;
	}
}
