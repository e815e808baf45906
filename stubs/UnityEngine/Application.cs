// Part of the engine stand-in: stands in for the engine's Application (paths and settings of the run).
using System.IO;

namespace UnityEngine
{
	/// <summary>Platforms the game's files compare with.</summary>
	public enum RuntimePlatform
	{
		OSXEditor,
		WindowsPlayer,
		WindowsWebPlayer,
		WindowsEditor,
		IPhonePlayer,
		Android,
	}

	/// <summary>How the device reaches the network.</summary>
	public enum NetworkReachability
	{
		NotReachable,
		ReachableViaCarrierDataNetwork,
		ReachableViaLocalAreaNetwork,
	}

	/// <summary>The running application: its folders (set by the host and the tests), platform and settings.</summary>
	public static class Application
	{
		/// <summary>The game's data folder; Env's PC file server reads dataPath + "/../../ServerData/".</summary>
		public static string dataPath { get; set; } = Directory.GetCurrentDirectory();

		/// <summary>The folder for saved files (PlayerPrefs, downloads).</summary>
		public static string persistentDataPath { get; set; } = Directory.GetCurrentDirectory();

		/// <summary>
		/// A desktop build: WindowsPlayer is the value for which Env builds file:// URLs to the "Win/" folders of
		/// ServerData and of the storage, and uses the PC URL separators (WindowsWebPlayer would drop file://,
		/// the others are the mobile builds and the editors).
		/// </summary>
		public static RuntimePlatform platform { get { return RuntimePlatform.WindowsPlayer; } }

		/// <summary>Wanted frames per second; -1 is the platform default.</summary>
		public static int targetFrameRate { get; set; } = -1;

		/// <summary>Always on the local network.</summary>
		public static NetworkReachability internetReachability { get { return NetworkReachability.ReachableViaLocalAreaNetwork; } }
	}
}
