using System.Collections.Generic;
using Belletra;
using UnityEngine;

/// <summary>
/// The game's texts by key, on the "Global State" object. On waking it reads the message file
/// shipped in ServerData/; the required-data load replaces it with the file server's one. The
/// message file is UTF-8 text, one "KEY=text" a line (the text runs to the line's end).
/// </summary>
public class LanguageStrings : MonoBehaviour
{
	private static LanguageStrings s_first = null;

	private Dictionary<string, string> m_strings = new Dictionary<string, string>();
	private WWW m_www = null;
	private bool m_isFailed = false;

	/// <summary>
	/// The first LanguageStrings woken; null before.
	/// </summary>
	public static LanguageStrings First
	{
		get { return s_first; }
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
	/// True when the last load failed; the texts read before stay.
	/// </summary>
	public bool IsFailed
	{
		get
		{
			CheckDownload();
			return m_isFailed;
		}
	}

	private void Awake()
	{
		if (s_first == null)
		{
			s_first = this;
		}
		Load(Env.MakeFileURL(GetDefaultFileName(), true, Env.FileServerType.PC));
	}

	private void OnDestroy()
	{
		if (s_first == this)
		{
			s_first = null;
		}
	}

	/// <summary>
	/// The text of key; the key itself when the message file has none.
	/// </summary>
	public string GetString(string key)
	{
		string text;
		if (m_strings.TryGetValue(key, out text))
		{
			return text;
		}
		return key;
	}

	/// <summary>
	/// Reads the message file that the update list names on the file server (the default one
	/// when it names none).
	/// </summary>
	public void ReloadStringFileFromServer()
	{
		string fileName = FileVersionManager.Instance.GetInfo(Constants.FILE_MESSAGE).serverName;
		if (string.IsNullOrEmpty(fileName))
		{
			fileName = GetDefaultFileName();
		}
		Load(Env.MakeFileURL(fileName, true));
	}

	/// <summary>
	/// Reads the default message file on the file server.
	/// </summary>
	public void ReloadStringDefaultFileFromServer()
	{
		Load(Env.MakeFileURL(GetDefaultFileName(), true));
	}

	private static string GetDefaultFileName()
	{
		return MessageData.mFileNameTable[0] + ".bytes";
	}

	private void Load(string url)
	{
		if (m_www != null)
		{
			m_www.Dispose();
		}
		m_isFailed = false;
		m_www = new WWW(url);
		CheckDownload();
	}

	/// <summary>
	/// Takes in the texts once the download is done.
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
			Debug.LogWarning("LanguageStrings: loading the message file failed: " + www.error);
			m_isFailed = true;
			return;
		}
		Dictionary<string, string> strings = new Dictionary<string, string>();
		foreach (string line in www.text.Split('\n'))
		{
			int separator = line.IndexOf('=');
			if (separator > 0)
			{
				strings[line.Substring(0, separator).Trim()] = line.Substring(separator + 1).TrimEnd('\r');
			}
		}
		m_strings = strings;
	}
}
