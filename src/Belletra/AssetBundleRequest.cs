using UnityEngine;

namespace Belletra
{
	/// <summary>
	/// One bundle download of AssetBundleManager: Invalid until it starts, Executing while the file
	/// comes, Retry between tries, then Succeeded or Failed once its callback has been called.
	/// CommunicationErrorWatcher watches it and makes a new request with the same members when it
	/// failed. savePath, version, useCache, enableStoreStorage and enableOverWrite are the storage
	/// options it was made with, passed on by such a new request: it reads path every time.
	/// </summary>
	public class AssetBundleRequest
	{
		/// <summary>
		/// Tries after the first before a download counts as failed.
		/// </summary>
		private const int RETRY_MAX = 2;

		private enum State
		{
			Invalid,
			Executing,
			Retry,
			Succeeded,
			Failed,
		}

		private State m_state = State.Invalid;
		private WWW m_www;
		private int m_retryCount;

		internal AssetBundleRequest(string path, string savePath, int version, DLCManager.Type type, DidDownloadSuccess didSuccess, DidDownloadFailure didFailure, bool useCache, bool enableStoreStorage, bool enableOverWrite)
		{
			this.path = path;
			this.savePath = savePath;
			this.version = version;
			this.type = type;
			this.didSuccess = didSuccess;
			this.didFailure = didFailure;
			this.useCache = useCache;
			this.enableStoreStorage = enableStoreStorage;
			this.enableOverWrite = enableOverWrite;
		}

		/// <summary>
		/// The bundle's URL.
		/// </summary>
		public string path { get; private set; }
		public string savePath { get; private set; }
		public int version { get; private set; }

		/// <summary>
		/// The kind of asset the bundle holds.
		/// </summary>
		public DLCManager.Type type { get; private set; }
		public DidDownloadSuccess didSuccess { get; private set; }
		public DidDownloadFailure didFailure { get; private set; }
		public bool useCache { get; private set; }
		public bool enableStoreStorage { get; private set; }
		public bool enableOverWrite { get; private set; }

		public bool IsInvalid()
		{
			return m_state == State.Invalid;
		}

		public bool IsExecuting()
		{
			return m_state == State.Executing;
		}

		public bool IsRetry()
		{
			return m_state == State.Retry;
		}

		public bool IsSucceeded()
		{
			return m_state == State.Succeeded;
		}

		public bool IsFailed()
		{
			return m_state == State.Failed;
		}

		/// <summary>
		/// One step a frame: starts the download (again after a failed try), and when it is done
		/// reads the bundle and calls didSuccess, or didFailure after the last try.
		/// </summary>
		internal void Update()
		{
			if (m_state == State.Invalid || m_state == State.Retry)
			{
				m_www = new WWW(path);
				m_state = State.Executing;
			}
			if (m_state != State.Executing || !m_www.isDone)
			{
				return;
			}
			AssetBundle bundle = (m_www.error == null) ? AssetBundle.CreateFromMemoryImmediate(m_www.bytes) : null;
			if (bundle != null)
			{
				m_state = State.Succeeded;
				didSuccess(new AssetBundleResult(bundle, (type == DLCManager.Type.ASSET_BUNDLE_RESOURCE_TEX) ? bundle.mainAsset as Texture : null));
			}
			else if (m_www.error != null && m_retryCount < RETRY_MAX)
			{
				m_retryCount++;
				m_state = State.Retry;
			}
			else
			{
				Debug.LogWarning("AssetBundleRequest: " + path + ": " + (m_www.error ?? "not a bundle"));
				m_state = State.Failed;
				didFailure(new AssetBundleResult(null, null));
			}
		}
	}
}
