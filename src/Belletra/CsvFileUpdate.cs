using System.Collections.Generic;

namespace Belletra
{
	/// <summary>
	/// The update list, "update_list": rows of file name, version, server file name.
	/// </summary>
	public class CsvFileUpdate : CsvFile
	{
		private Dictionary<string, CsvFileUpdateInfo> m_infos = new Dictionary<string, CsvFileUpdateInfo>();

		public CsvFileUpdate() : base(Constants.FILE_UPDATE_LIST)
		{
		}

		public override bool isEmpty
		{
			get { return m_infos.Count == 0; }
		}

		/// <summary>
		/// The row of fileName; a file the list does not name has version 0 and no server file.
		/// </summary>
		public CsvFileUpdateInfo GetInfo(string fileName)
		{
			CsvFileUpdateInfo info;
			if (!m_infos.TryGetValue(fileName, out info))
			{
				info = new CsvFileUpdateInfo();
				info.FileName = fileName;
				info.ServerFileName = string.Empty;
			}
			return info;
		}

		protected override void Clear()
		{
			m_infos.Clear();
		}

		protected override void AddRow(string[] columns)
		{
			CsvFileUpdateInfo info = new CsvFileUpdateInfo();
			info.FileName = columns[0].Trim();
			info.Version = int.Parse(columns[1]);
			info.ServerFileName = columns[2].Trim();
			m_infos[info.FileName] = info;
		}
	}
}
