namespace Belletra
{
	/// <summary>
	/// Where one table lies in the packed database: its rows run from offset up to end.
	/// </summary>
	public class DbPackFileInfo
	{
		public int offset;
		public int end;
	}
}
