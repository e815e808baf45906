namespace Belletra
{
	/// <summary>
	/// The CSV data files: the update list and the application parameters.
	/// </summary>
	public class CsvManager
	{
		private static CsvManager s_instance = null;

		private CsvFileUpdate m_fileUpdate = new CsvFileUpdate();
		private CsvAppParam m_appParam = new CsvAppParam();

		/// <summary>
		/// The one CsvManager; null before Create.
		/// </summary>
		public static CsvManager Instance
		{
			get { return s_instance; }
		}

		/// <summary>
		/// Makes the one CsvManager, its files empty, unless it exists already.
		/// </summary>
		public static void Create()
		{
			if (s_instance == null)
			{
				s_instance = new CsvManager();
			}
		}

		public CsvFileUpdate GetFileUpdate()
		{
			return m_fileUpdate;
		}

		/// <summary>
		/// Reads the update list that the server's list version names.
		/// </summary>
		public void LoadFileUpdate()
		{
			m_fileUpdate.Load();
		}

		public CsvAppParam GetAppParam()
		{
			return m_appParam;
		}

		/// <summary>
		/// The update list's row of fileName.
		/// </summary>
		public CsvFileUpdateInfo GetFileUpdateInfo(string fileName)
		{
			return m_fileUpdate.GetInfo(fileName);
		}
	}
}
