using System.Collections.Generic;
using UnityEngine;

namespace Belletra
{
	/// <summary>
	/// The downloadable assets (pictures, characters, stages, 3D models): loads each as an asset
	/// bundle from the file server's common folder and keeps it under its key, the bundle's file,
	/// until it is unloaded. The file of a bundle is [type folder]/[name].unity3d; an id YYXXXX
	/// (category YY, index XXXX) names a picture by its six digits, e.g. Texture/310001.unity3d.
	/// Holders of a bundle still loading are called back when it arrives (from a later frame); a
	/// holder of a bundle already loaded is called back at once. CommunicationErrorWatcher watches
	/// each download and offers to load a failed one again.
	/// </summary>
	public class DLCManager
	{
		/// <summary>
		/// The kinds of downloadable asset, each in its own folder.
		/// </summary>
		public enum Type
		{
			ASSET_BUNDLE_RESOURCE_TEX,
			ASSET_BUNDLE_RESOURCE_CHARA,
			ASSET_BUNDLE_RESOURCE_STAGE,
			ASSET_BUNDLE_CHAO3D,
		}

		/// <summary>
		/// One bundle: its holders' callbacks while it loads, then its result.
		/// </summary>
		private class Entry
		{
			public AssetBundleResult m_result;
			public bool m_loading;
			/// <summary>
			/// Unloaded before it arrived: it is unloaded as it arrives.
			/// </summary>
			public bool m_released;
			/// <summary>
			/// Unloaded with cancel: its holders are not called back.
			/// </summary>
			public bool m_canceled;
			public DidDownloadSuccess m_didSuccess;
			public DidDownloadFailure m_didFailure;
		}

		private static readonly string[] s_typeFolders = new string[] { "Texture", "Chara", "Stage", "Chao3D" };

		private static DLCManager s_instance = null;

		private Dictionary<string, Entry> m_entries = new Dictionary<string, Entry>();
		private List<Entry> m_canceling = new List<Entry>();
		private Dictionary<int, int> m_refCounts = new Dictionary<int, int>();

		/// <summary>
		/// The one DLCManager; null before Create.
		/// </summary>
		public static DLCManager Instance
		{
			get { return s_instance; }
		}

		/// <summary>
		/// Makes the one DLCManager, unless it exists already, and the AssetBundleManager it loads
		/// through.
		/// </summary>
		public static void Create()
		{
			if (s_instance == null)
			{
				s_instance = new DLCManager();
			}
			AssetBundleManager.Create();
		}

		/// <summary>
		/// Loads the picture of an id (e.g. 310001: category 31, index 1); returns its key.
		/// </summary>
		public string Load(int id, DidDownloadSuccess didSuccess, DidDownloadFailure didFailure)
		{
			return Load(Type.ASSET_BUNDLE_RESOURCE_TEX, id.ToString("D6"), didSuccess, didFailure);
		}

		/// <summary>
		/// Loads the bundle of that type and name (a path below the type's folder); returns its key.
		/// A bundle whose load failed is loaded again.
		/// </summary>
		public string Load(Type type, string name, DidDownloadSuccess didSuccess, DidDownloadFailure didFailure)
		{
			string key = MakeKey(type, name);
			Entry entry;
			if (m_entries.TryGetValue(key, out entry) && entry.m_result != null)
			{
				didSuccess(entry.m_result);
				return key;
			}
			if (entry == null)
			{
				entry = new Entry();
				m_entries.Add(key, entry);
			}
			entry.m_didSuccess += didSuccess;
			entry.m_didFailure += didFailure;
			if (!entry.m_loading)
			{
				entry.m_loading = true;
				AssetBundleRequest request = AssetBundleManager.Instance.Request(Env.MakeFileURL(key, true), string.Empty, 0, type, (AssetBundleResult result) => OnSuccess(entry, result), (AssetBundleResult result) => OnFailure(entry, result), false, false, false);
				if (CommunicationErrorWatcher.Instance != null)
				{
					CommunicationErrorWatcher.Instance.AddWatchList(request);
				}
			}
			return key;
		}

		/// <summary>
		/// Loads the picture of an id for one more holder; UnloadWithRefCnt releases it when the last
		/// holder has gone.
		/// </summary>
		public static void LoadWithRefCnt(int id, DidDownloadSuccess didSuccess, DidDownloadFailure didFailure)
		{
			int count;
			s_instance.m_refCounts.TryGetValue(id, out count);
			s_instance.m_refCounts[id] = count + 1;
			s_instance.Load(id, didSuccess, didFailure);
		}

		/// <summary>
		/// One holder of an id's picture fewer; the last one unloads it (with cancel).
		/// </summary>
		public static void UnloadWithRefCnt(int id)
		{
			int count;
			if (!s_instance.m_refCounts.TryGetValue(id, out count))
			{
				return;
			}
			if (count > 1)
			{
				s_instance.m_refCounts[id] = count - 1;
				return;
			}
			s_instance.m_refCounts.Remove(id);
			s_instance.UnloadWithCancel(MakeKey(Type.ASSET_BUNDLE_RESOURCE_TEX, id.ToString("D6")));
		}

		/// <summary>
		/// Unloads the bundle of key; one still loading is unloaded as it arrives, after its holders
		/// are called back. The assets already taken from it stay while used.
		/// </summary>
		public void Unload(string key)
		{
			Release(key, false);
		}

		/// <summary>
		/// Unloads the bundle of key; one still loading is canceled: its holders are not called back,
		/// and IsCanceled is false until its download has ended.
		/// </summary>
		public void UnloadWithCancel(string key)
		{
			Release(key, true);
		}

		/// <summary>
		/// True when no canceled load is still under way.
		/// </summary>
		public bool IsCanceled()
		{
			return m_canceling.Count == 0;
		}

		/// <summary>
		/// The main object of the loaded bundle of key (a character or a 3D model), to instantiate.
		/// </summary>
		public GameObject LoadGameObject(string key)
		{
			Entry entry;
			return m_entries.TryGetValue(key, out entry) && entry.m_result != null ? entry.m_result.Bundle.mainAsset as GameObject : null;
		}

		/// <summary>
		/// The object of that name in the loaded bundle of key (a stage, which packs several).
		/// </summary>
		public GameObject LoadPackedGameObject(string key, string name)
		{
			Entry entry;
			return m_entries.TryGetValue(key, out entry) && entry.m_result != null ? entry.m_result.Bundle.Load(name, typeof(GameObject)) as GameObject : null;
		}

		private static string MakeKey(Type type, string name)
		{
			return s_typeFolders[(int)type] + "/" + name.TrimStart('/') + ".unity3d";
		}

		private void Release(string key, bool cancel)
		{
			Entry entry;
			if (!m_entries.TryGetValue(key, out entry))
			{
				return;
			}
			m_entries.Remove(key);
			if (entry.m_result != null)
			{
				entry.m_result.Bundle.Unload(false);
				return;
			}
			entry.m_released = true;
			entry.m_canceled = cancel;
			if (cancel && entry.m_loading)
			{
				m_canceling.Add(entry);
			}
		}

		private void OnSuccess(Entry entry, AssetBundleResult result)
		{
			entry.m_loading = false;
			DidDownloadSuccess didSuccess = entry.m_didSuccess;
			entry.m_didSuccess = null;
			entry.m_didFailure = null;
			if (!entry.m_released)
			{
				entry.m_result = result;
			}
			if (!entry.m_canceled && didSuccess != null)
			{
				didSuccess(result);
			}
			if (entry.m_released)
			{
				result.Bundle.Unload(false);
				m_canceling.Remove(entry);
			}
		}

		/// <summary>
		/// The holders stay: a new request of CommunicationErrorWatcher may still bring the bundle.
		/// </summary>
		private void OnFailure(Entry entry, AssetBundleResult result)
		{
			entry.m_loading = false;
			m_canceling.Remove(entry);
			if (!entry.m_canceled && entry.m_didFailure != null)
			{
				entry.m_didFailure(result);
			}
		}
	}
}
