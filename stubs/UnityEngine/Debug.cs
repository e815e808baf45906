// Part of the engine stand-in: stands in for the engine's Debug log, written to the console.
using System;

namespace UnityEngine
{
	/// <summary>The log: messages to standard output, warnings and errors to standard error.</summary>
	public static class Debug
	{
		public static bool isDebugBuild { get { return true; } }

		public static void Log(object message)
		{
			Console.WriteLine(message);
		}

		public static void LogWarning(object message)
		{
			Console.Error.WriteLine("Warning: " + message);
		}

		public static void LogError(object message)
		{
			Console.Error.WriteLine("Error: " + message);
		}
	}
}
