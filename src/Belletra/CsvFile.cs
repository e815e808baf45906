using UnityEngine;

namespace Belletra
{
	/// <summary>
	/// A CSV data file in the file server's platform folder: UTF-8 text, a header line, then one
	/// row a line with comma-separated columns. Load reads the file that the update list names
	/// for it, LoadDefault the file of its plain name; a failed load keeps the rows read before.
	/// </summary>
	public abstract class CsvFile
	{
		private string m_name;
		private WWW m_www = null;
		private bool m_isFailed = false;

		/// <summary>
		/// name is the file's entry in FileVersionManager and, with ".bytes", its default file.
		/// </summary>
		protected CsvFile(string name)
		{
			m_name = name;
		}

		/// <summary>
		/// True while no rows have been read.
		/// </summary>
		public abstract bool isEmpty { get; }

		/// <summary>
		/// True when the last load failed.
		/// </summary>
		public bool isFailed
		{
			get
			{
				CheckDownload();
				return m_isFailed;
			}
		}

		/// <summary>
		/// True when no load is under way (the last one ended, well or not).
		/// </summary>
		public bool IsLoaded
		{
			get
			{
				CheckDownload();
				return m_www == null;
			}
		}

		/// <summary>
		/// Reads the file that the update list names (the default one when it names none).
		/// </summary>
		public void Load()
		{
			string fileName = FileVersionManager.Instance.GetInfo(m_name).serverName;
			Download(string.IsNullOrEmpty(fileName) ? m_name + ".bytes" : fileName);
		}

		/// <summary>
		/// Reads the default file.
		/// </summary>
		public void LoadDefault()
		{
			Download(m_name + ".bytes");
		}

		protected abstract void Clear();

		protected abstract void AddRow(string[] columns);

		private void Download(string fileName)
		{
			if (m_www != null)
			{
				m_www.Dispose();
			}
			m_isFailed = false;
			m_www = new WWW(Env.MakeFileURL(fileName, false));
			CheckDownload();
		}

		/// <summary>
		/// Takes in the rows once the download is done.
		/// </summary>
		private void CheckDownload()
		{
			if (m_www == null || !m_www.isDone)
			{
				return;
			}
			WWW www = m_www;
			m_www = null;
			if (!string.IsNullOrEmpty(www.error))
			{
				Debug.LogWarning("CsvFile: loading " + m_name + " failed: " + www.error);
				m_isFailed = true;
				return;
			}
			Clear();
			string[] lines = www.text.Split('\n');
			for (int i = 1; i < lines.Length; i++)
			{
				string line = lines[i].Trim();
				if (line.Length > 0)
				{
					AddRow(line.Split(','));
				}
			}
		}
	}
}
