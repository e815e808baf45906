// Part of the engine stand-in: stands in for the engine's GUILayoutOption.
namespace UnityEngine
{
	/// <summary>A layout setting of a GUILayout control; here only a minimum height.</summary>
	public sealed class GUILayoutOption
	{
		internal readonly float m_minHeight;

		internal GUILayoutOption(float minHeight)
		{
			m_minHeight = minHeight;
		}
	}
}
