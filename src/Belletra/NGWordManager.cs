using System;
using System.Collections.Generic;
using UnityEngine;

namespace Belletra
{
	/// <summary>
	/// The list of words not allowed in player text (e.g. nicknames), one word a line, loaded from
	/// Resources or from the file server's data file "ngword". Lives on its own game object, whose
	/// Update finishes a download.
	/// </summary>
	public class NGWordManager : MonoBehaviour
	{
		/// <summary>
		/// The file on the server when its version info names none.
		/// </summary>
		private const string DEFAULT_FILE_NAME = "ngword.txt";

		private static NGWordManager s_instance = null;

		private List<string> m_words = new List<string>();
		private WWW m_www = null;
		private bool m_isLoadDefault = false;

		/// <summary>
		/// The one NGWordManager; null before Create.
		/// </summary>
		public static NGWordManager Instance
		{
			get { return s_instance; }
		}

		/// <summary>
		/// True once a list is in; false again while a server load is under way.
		/// </summary>
		public bool isLoaded { get; private set; }

		/// <summary>
		/// Makes the one NGWordManager on a game object of its own, unless it exists already.
		/// </summary>
		public static void Create()
		{
			if (s_instance == null)
			{
				GameObject go = new GameObject("NGWordManager");
				DontDestroyOnLoad(go);
				s_instance = go.AddComponent<NGWordManager>();
			}
		}

		/// <summary>
		/// Reads the list from the TextAsset at path in Resources.
		/// </summary>
		public void LoadFromResources(string path)
		{
			TextAsset asset = Resources.Load(path) as TextAsset;
			if (asset == null)
			{
				Debug.LogWarning("NGWordManager: no word list at Resources/" + path);
				return;
			}
			CancelDownload();
			SetWords(asset.text);
		}

		/// <summary>
		/// True when the server has a newer list than the one last loaded from it.
		/// </summary>
		public bool IsUpdate()
		{
			FileVersionInfo info = GetVersionInfo();
			return info != null && info.IsUpdate();
		}

		/// <summary>
		/// Loads the list from the server when it is newer or none is loaded yet.
		/// </summary>
		public void LoadFromServer()
		{
			LoadFromServer(false);
		}

		/// <summary>
		/// Loads the list from the server; with force even when the loaded one is current. A local
		/// file is read at once, a download completes in a later frame.
		/// </summary>
		public void LoadFromServer(bool force)
		{
			if (!force && isLoaded && !IsUpdate())
			{
				return;
			}
			FileVersionInfo info = GetVersionInfo();
			string fileName = (info != null && !string.IsNullOrEmpty(info.serverName)) ? info.serverName : DEFAULT_FILE_NAME;
			CancelDownload();
			isLoaded = false;
			m_isLoadDefault = (fileName == DEFAULT_FILE_NAME);
			m_www = new WWW(Env.MakeFileURL(fileName, true));
			CheckDownload();
		}

		/// <summary>
		/// True when text contains a listed word (any case). replaced is the text with each listed
		/// word masked by '*', the name its callers put in place of the checked one.
		/// </summary>
		public bool Check(string text, out string replaced)
		{
			replaced = text ?? string.Empty;
			bool found = false;
			foreach (string ngWord in m_words)
			{
				int index;
				while ((index = replaced.IndexOf(ngWord, StringComparison.OrdinalIgnoreCase)) >= 0)
				{
					replaced = replaced.Substring(0, index) + new string('*', ngWord.Length) + replaced.Substring(index + ngWord.Length);
					found = true;
				}
			}
			return found;
		}

		/// <summary>
		/// The number of words in the list.
		/// </summary>
		public int GetRegisteredCount()
		{
			return m_words.Count;
		}

		private void Update()
		{
			CheckDownload();
		}

		/// <summary>
		/// Takes in the downloaded list once the download is done; when the server's file fails,
		/// loads the default file instead.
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
				Debug.LogWarning("NGWordManager: loading the word list failed: " + www.error);
				if (!m_isLoadDefault)
				{
					m_isLoadDefault = true;
					m_www = new WWW(Env.MakeFileURL(DEFAULT_FILE_NAME, true));
				}
				return;
			}
			SetWords(www.text);
			FileVersionInfo info = GetVersionInfo();
			if (info != null)
			{
				info.UpdateCurrentVersion();
			}
		}

		private void CancelDownload()
		{
			if (m_www != null)
			{
				m_www.Dispose();
				m_www = null;
			}
		}

		/// <summary>
		/// Replaces the list with the text's words: one a line, trimmed, blank lines and repeats
		/// (in any case) left out.
		/// </summary>
		private void SetWords(string text)
		{
			HashSet<string> registered = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
			List<string> words = new List<string>();
			foreach (string line in text.Split('\n'))
			{
				string ngWord = line.Trim();
				if (ngWord.Length > 0 && registered.Add(ngWord))
				{
					words.Add(ngWord);
				}
			}
			m_words = words;
			isLoaded = true;
		}

		private FileVersionInfo GetVersionInfo()
		{
			FileVersionManager manager = FileVersionManager.Instance;
			return manager != null ? manager.GetInfo(Constants.FILE_NGWORD) : null;
		}
	}
}
