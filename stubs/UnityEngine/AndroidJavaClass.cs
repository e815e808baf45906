// Part of the engine stand-in: stands in for the engine's bridge to Java classes on Android (no Java here).
namespace UnityEngine
{
	/// <summary>A Java class by name; its calls answer the default value.</summary>
	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className)
		{
		}
	}
}
