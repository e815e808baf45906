/*
 * Keeps one static table from event name to listener objects, shared by every caller. Handlers are
 * found by reflection at each dispatch, matched only by method name and parameter count, then
 * invoked in registration order with converted arguments.
 */
using System;
using System.Collections.Generic;
using System.Reflection;

/// <summary>
/// Global event hub: GenerateEvent calls Event_&lt;name&gt; at once on every object registered for
/// that name, with the arguments spread over the handler's parameters.
/// </summary>
public static class EventDispatch
{
	private static Dictionary<string, List<object>> s_listeners = new Dictionary<string, List<object>>();

	public static void RegisterInterest(string eventName, object listener)
	{
		List<object> list;
		if (!s_listeners.TryGetValue(eventName, out list))
		{
			list = new List<object>();
			s_listeners.Add(eventName, list);
		}
		// Registering the same listener twice under one name keeps a single entry, so it is called
		// once per event.
		if (!list.Contains(listener))
		{
			list.Add(listener);
		}
	}

	public static void RegisterInterest(string[] eventNames, object listener)
	{
		foreach (string eventName in eventNames)
		{
			RegisterInterest(eventName, listener);
		}
	}

	public static void UnregisterInterest(string eventName, object listener)
	{
		List<object> list;
		if (s_listeners.TryGetValue(eventName, out list))
		{
			list.Remove(listener);
		}
	}

	public static void UnregisterInterest(string[] eventNames, object listener)
	{
		foreach (string eventName in eventNames)
		{
			UnregisterInterest(eventName, listener);
		}
	}

	/// <summary>
	/// Null args means none. A listener destroyed since it registered is dropped, not called.
	/// </summary>
	public static void GenerateEvent(string eventName, params object[] args)
	{
		List<object> list;
		if (!s_listeners.TryGetValue(eventName, out list))
		{
			return;
		}
		if (args == null)
		{
			args = new object[0];
		}
		// Iterating a copy lets handlers register or unregister during dispatch, and lets this
		// loop drop destroyed listeners, without breaking the enumeration; a listener added
		// mid-dispatch waits for the next event.
		foreach (object listener in list.ToArray())
		{
			UnityEngine.Object engineObject = listener as UnityEngine.Object;
			// Unity's overloaded == reports a destroyed object as null while the reference still
			// exists; plain C# listeners fail the is test and are kept.
			if (engineObject is UnityEngine.Object && engineObject == null)
			{
				list.Remove(listener);
				continue;
			}
			MethodInfo method = FindHandler(listener.GetType(), "Event_" + eventName, args.Length);
			if (method == null)
			{
				UnityEngine.Debug.LogWarning("EventDispatch: " + listener.GetType().Name + " has no Event_" + eventName + " taking " + args.Length + " arguments");
				continue;
			}
			method.Invoke(listener, ConvertArgs(method.GetParameters(), args));
		}
	}

	private static MethodInfo FindHandler(Type type, string name, int argCount)
	{
		for (Type t = type; t != null; t = t.BaseType)
		{
			foreach (MethodInfo method in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
			{
				// The most derived type is searched first, so a handler there wins over one with
				// the same name and count in a base class.
				if (method.Name == name && method.GetParameters().Length == argCount)
				{
					return method;
				}
			}
		}
		return null;
	}

	/// <summary>
	/// Widens numbers to the parameter's type, so an int reaches a long parameter.
	/// </summary>
	private static object[] ConvertArgs(ParameterInfo[] parameters, object[] args)
	{
		object[] converted = new object[args.Length];
		for (int i = 0; i < args.Length; i++)
		{
			Type type = parameters[i].ParameterType;
			object arg = args[i];
			// Example: an int 5 sent to a long parameter becomes 5L through Convert.ChangeType;
			// null, values already of the parameter's type and enum parameters pass through
			// unchanged.
			if (arg != null && !type.IsInstanceOfType(arg) && arg is IConvertible && !type.IsEnum)
			{
				arg = Convert.ChangeType(arg, type);
			}
			converted[i] = arg;
		}
		return converted;
	}
}
