// Part of the engine stand-in: stands in for the engine's SendMessageOptions.
namespace UnityEngine
{
	/// <summary>Whether SendMessage complains when no component has the method.</summary>
	public enum SendMessageOptions
	{
		RequireReceiver,
		DontRequireReceiver,
	}
}
