using System.Collections.Generic;
using UnityEngine;

namespace Belletra
{
	/// <summary>
	/// Downloads asset bundles: each Request runs from this object's Update until its callback has
	/// been called, so a callback never comes inside Request. Lives on its own game object, made by
	/// DLCManager.Create.
	/// </summary>
	public class AssetBundleManager : MonoBehaviour
	{
		private static AssetBundleManager s_instance = null;

		private List<AssetBundleRequest> m_requests = new List<AssetBundleRequest>();

		/// <summary>
		/// The one AssetBundleManager; null before Create.
		/// </summary>
		public static AssetBundleManager Instance
		{
			get { return s_instance; }
		}

		/// <summary>
		/// Makes the one AssetBundleManager on a game object of its own, unless it exists already.
		/// </summary>
		internal static void Create()
		{
			if (s_instance == null)
			{
				GameObject go = new GameObject("AssetBundleManager");
				DontDestroyOnLoad(go);
				s_instance = go.AddComponent<AssetBundleManager>();
			}
		}

		/// <summary>
		/// Starts downloading the bundle at path; didSuccess or didFailure is called from a later
		/// frame. The storage options are kept in the request (see AssetBundleRequest).
		/// </summary>
		public AssetBundleRequest Request(string path, string savePath, int version, DLCManager.Type type, DidDownloadSuccess didSuccess, DidDownloadFailure didFailure, bool useCache, bool enableStoreStorage, bool enableOverWrite)
		{
			AssetBundleRequest request = new AssetBundleRequest(path, savePath, version, type, didSuccess, didFailure, useCache, enableStoreStorage, enableOverWrite);
			m_requests.Add(request);
			return request;
		}

		private void Update()
		{
			foreach (AssetBundleRequest request in m_requests.ToArray())
			{
				request.Update();
			}
			m_requests.RemoveAll(request => request.IsSucceeded() || request.IsFailed());
		}
	}
}
