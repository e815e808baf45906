// Part of the engine stand-in: stands in for the engine's bridge to Java objects on Android. There is no
// Java here: calls do nothing and return the default value.
namespace UnityEngine
{
	/// <summary>A Java object; every call answers the default value.</summary>
	public class AndroidJavaObject
	{
		public T GetStatic<T>(string fieldName)
		{
			return default(T);
		}

		public T CallStatic<T>(string methodName, params object[] args)
		{
			return default(T);
		}

		public void CallStatic(string methodName, params object[] args)
		{
		}
	}
}
