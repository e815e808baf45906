// Part of the engine stand-in: finds and calls the engine's message methods (Awake, Update, SendMessage
// targets...) by name, as the engine does.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>Calls a method by name on a component: any access level, base classes included.</summary>
	internal static class Messages
	{
		private static readonly Dictionary<(Type, string), MethodInfo> s_methods = new Dictionary<(Type, string), MethodInfo>();

		/// <summary>
		/// Calls the component's method of that name, with value when it takes one parameter; an exception
		/// it throws is logged. False when it has no such method.
		/// </summary>
		internal static bool Send(Component component, string name, object value)
		{
			MethodInfo method = Find(component.GetType(), name);
			if (method == null)
			{
				return false;
			}
			try
			{
				method.Invoke(component, method.GetParameters().Length == 0 ? null : new object[] { value });
			}
			catch (TargetInvocationException e)
			{
				Debug.LogError(e.InnerException.ToString());
			}
			return true;
		}

		private static MethodInfo Find(Type type, string name)
		{
			MethodInfo found;
			if (!s_methods.TryGetValue((type, name), out found))
			{
				for (Type t = type; found == null && t != null && t.Assembly != typeof(Messages).Assembly; t = t.BaseType)
				{
					found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
						.FirstOrDefault(m => m.Name == name && m.GetParameters().Length <= 1);
				}
				s_methods[(type, name)] = found;
			}
			return found;
		}
	}
}
