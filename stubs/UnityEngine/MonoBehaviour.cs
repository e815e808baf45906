// Part of the engine stand-in: stands in for the engine's MonoBehaviour, the base of the game's scripts.
using System.Collections;

namespace UnityEngine
{
	/// <summary>Base of the game's scripts: coroutines and printing.</summary>
	public class MonoBehaviour : Behaviour
	{
		/// <summary>Runs the routine up to its first yield now and continues it frame by frame; fails on an inactive object.</summary>
		public Coroutine StartCoroutine(IEnumerator routine)
		{
			if (!gameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the game object '" + name + "' is inactive!");
				return null;
			}
			return EngineRuntime.StartCoroutine(this, routine);
		}

		/// <summary>Starts the coroutine method of that name (any access level), passing value when it takes one.</summary>
		public Coroutine StartCoroutine(string methodName, object value = null)
		{
			for (System.Type type = GetType(); type != null; type = type.BaseType)
			{
				System.Reflection.MethodInfo method = type.GetMethod(methodName, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.DeclaredOnly);
				if (method != null)
				{
					object[] args = method.GetParameters().Length == 0 ? null : new object[] { value };
					return StartCoroutine((IEnumerator)method.Invoke(this, args));
				}
			}
			Debug.LogError("Coroutine '" + methodName + "' couldn't be started!");
			return null;
		}

		/// <summary>Stops every coroutine this behaviour started.</summary>
		public void StopAllCoroutines()
		{
			EngineRuntime.StopCoroutines(this);
		}

		/// <summary>Writes to the log.</summary>
		public static void print(object message)
		{
			Debug.Log(message);
		}
	}
}
