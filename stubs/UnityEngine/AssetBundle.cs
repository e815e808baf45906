// Part of the engine stand-in: stands in for the engine's AssetBundle, in a plain form of its own.
// A bundle is a zip archive of named entries, read with System.IO.Compression:
//   <name>.png     a Texture2D called <name> (its size read from the PNG header);
//   <name>.prefab  a GameObject called <name>, kept out of the scene as a prefab for Instantiate; each line
//                  of the entry adds a component to it:
//                    "Renderer cx cy cz sx sy sz"  a Renderer whose model-space box has that center and size,
//                    "Animation seconds"           an Animation whose clip lasts that long.
// The first entry is the bundle's main asset.
using System;
using System.Buffers.Binary;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.IO.Compression;

namespace UnityEngine
{
	/// <summary>The assets of one downloaded bundle, by name.</summary>
	public class AssetBundle : Object
	{
		private readonly List<Object> m_assets = new List<Object>();

		private AssetBundle()
		{
		}

		/// <summary>The bundle's main asset (its first entry); null once unloaded.</summary>
		public Object mainAsset { get { return m_destroyed || m_assets.Count == 0 ? null : m_assets[0]; } }

		/// <summary>Reads a bundle from its bytes at once; null (with an error logged) when they are not a bundle.</summary>
		public static AssetBundle CreateFromMemoryImmediate(byte[] binary)
		{
			AssetBundle bundle = new AssetBundle();
			try
			{
				using (ZipArchive zip = new ZipArchive(new MemoryStream(binary), ZipArchiveMode.Read))
				{
					foreach (ZipArchiveEntry entry in zip.Entries)
					{
						bundle.m_assets.Add(ReadAsset(entry));
					}
				}
			}
			catch (Exception e) when (e is InvalidDataException || e is FormatException || e is IndexOutOfRangeException)
			{
				Debug.LogError("AssetBundle: not a bundle: " + e.Message);
				return null;
			}
			return bundle;
		}

		/// <summary>The asset of that name and type; null when there is none or the bundle is unloaded.</summary>
		public Object Load(string name, Type type)
		{
			return m_destroyed ? null : m_assets.Find(asset => asset.name == name && type.IsInstanceOfType(asset));
		}

		/// <summary>Frees the bundle; with unloadAllLoadedObjects its assets go too, else they stay while used.</summary>
		public void Unload(bool unloadAllLoadedObjects)
		{
			if (unloadAllLoadedObjects)
			{
				m_assets.ForEach(asset => asset.m_destroyed = true);
			}
			m_destroyed = true;
		}

		private static Object ReadAsset(ZipArchiveEntry entry)
		{
			string name = Path.GetFileNameWithoutExtension(entry.Name);
			byte[] data = new byte[entry.Length];
			using (Stream stream = entry.Open())
			{
				stream.ReadExactly(data);
			}
			if (entry.Name.EndsWith(".png"))
			{
				return new Texture2D(BinaryPrimitives.ReadInt32BigEndian(data.AsSpan(16)), BinaryPrimitives.ReadInt32BigEndian(data.AsSpan(20))) { name = name };
			}
			if (!entry.Name.EndsWith(".prefab"))
			{
				throw new InvalidDataException("unknown entry " + entry.Name);
			}
			GameObject prefab = new GameObject(name);
			EngineRuntime.Unregister(prefab);
			foreach (string line in TextAsset.Decode(data).Split('\n', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries))
			{
				string[] words = line.Split(' ');
				float[] values = Array.ConvertAll(words[1..], word => float.Parse(word, CultureInfo.InvariantCulture));
				if (words[0] == "Renderer")
				{
					prefab.AddComponent<Renderer>().m_localBounds = new Bounds(new Vector3(values[0], values[1], values[2]), new Vector3(values[3], values[4], values[5]));
				}
				else if (words[0] == "Animation")
				{
					prefab.AddComponent<Animation>().m_length = values[0];
				}
				else
				{
					throw new InvalidDataException("unknown component " + words[0]);
				}
			}
			return prefab;
		}
	}
}
