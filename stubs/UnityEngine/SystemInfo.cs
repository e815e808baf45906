// Part of the engine stand-in: stands in for the engine's SystemInfo.
namespace UnityEngine
{
	/// <summary>The device.</summary>
	public static class SystemInfo
	{
		public static string deviceModel { get { return "PC"; } }
	}
}
