namespace Belletra
{
	/// <summary>
	/// A table controller: Make parses its rows from the packed database's byte range, Clear drops
	/// them.
	/// </summary>
	public abstract class DbCtrBase
	{
		public abstract void Clear();

		public abstract void Make(byte[] bytes, DbPackFileInfo fileInfo);
	}
}
