// Part of the engine stand-in: stands in for the engine's Profiler, with the heap figure its callers show.
using System;

namespace UnityEngine
{
	/// <summary>Memory figures of the running program.</summary>
	public static class Profiler
	{
		/// <summary>Bytes of managed heap in use.</summary>
		public static uint usedHeapSize { get { return (uint)Math.Min(GC.GetTotalMemory(false), uint.MaxValue); } }
	}
}
