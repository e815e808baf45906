// Part of the engine stand-in: stands in for the engine's AudioClip (a sound asset); no sound is played here.
namespace UnityEngine
{
	/// <summary>A sound asset.</summary>
	public class AudioClip : Object
	{
	}
}
