using System.Collections.Generic;

namespace Belletra
{
	/// <summary>
	/// Runs the file updates of the required-data load: the update list alone, or the data files
	/// (application parameters, database, messages). Begin starts those whose version is newer
	/// (or all, when forced); Update steps them until each has finished.
	/// </summary>
	public class FileUpdateManager
	{
		private static FileUpdateManager s_instance = null;

		private FileUpdateInfoBase[] m_listInfos;
		private FileUpdateInfoBase[] m_otherInfos;
		private List<FileUpdateInfoBase> m_running = new List<FileUpdateInfoBase>();
		private bool m_isFailed = false;

		/// <summary>
		/// Needs FileVersionManager and CsvManager made before.
		/// </summary>
		private FileUpdateManager()
		{
			m_listInfos = new FileUpdateInfoBase[] { new FileUpdateInfo_UpdateList() };
			m_otherInfos = new FileUpdateInfoBase[] { new FileUpdateInfo_AppParam(), new FileUpdateInfo_Database(), new FileUpdateInfo_MessageCommon() };
		}

		/// <summary>
		/// The one FileUpdateManager; null before Create.
		/// </summary>
		public static FileUpdateManager Instance
		{
			get { return s_instance; }
		}

		/// <summary>
		/// Makes the one FileUpdateManager unless it exists already.
		/// </summary>
		public static void Create()
		{
			if (s_instance == null)
			{
				s_instance = new FileUpdateManager();
			}
		}

		/// <summary>
		/// True when every update begun has finished.
		/// </summary>
		public bool isFinished
		{
			get { return m_running.Count == 0; }
		}

		/// <summary>
		/// True when every update begun has finished and none failed.
		/// </summary>
		public bool isCompleted
		{
			get { return isFinished && !m_isFailed; }
		}

		public void BeginUpdateList(bool force)
		{
			Begin(m_listInfos, force);
		}

		public void BeginOther(bool force)
		{
			Begin(m_otherInfos, force);
		}

		/// <summary>
		/// Steps the running updates; those that finish without failing record their new version.
		/// </summary>
		public void Update()
		{
			for (int i = m_running.Count - 1; i >= 0; i--)
			{
				FileUpdateInfoBase info = m_running[i];
				if (info.Update())
				{
					m_isFailed |= info.isFailed;
					m_running.RemoveAt(i);
				}
			}
		}

		private void Begin(FileUpdateInfoBase[] infos, bool force)
		{
			m_running.Clear();
			m_isFailed = false;
			foreach (FileUpdateInfoBase info in infos)
			{
				if (info.Begin(force))
				{
					m_running.Add(info);
				}
			}
		}
	}
}
