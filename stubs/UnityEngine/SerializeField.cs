// Part of the engine stand-in: stands in for the engine's SerializeField attribute.
using System;

namespace UnityEngine
{
	/// <summary>Marks a private field that the scene sets (here the host and the tests set such fields themselves).</summary>
	[AttributeUsage(AttributeTargets.Field)]
	public sealed class SerializeField : Attribute
	{
	}
}
