// Part of the engine stand-in: the copying behind the engine's Instantiate.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>
	/// Clones an object's hierarchy with its components' fields; references to objects and components inside
	/// the hierarchy point at their clones.
	/// </summary>
	internal static class Cloner
	{
		/// <summary>
		/// Clones a game object, or the object of a component (returning the cloned component); the clone of an
		/// active object is active and runs Awake and OnEnable.
		/// </summary>
		internal static Object Clone(Object original)
		{
			GameObject source = (original as GameObject) ?? (original as Component)?.gameObject;
			if ((object)source == null)
			{
				return original.ShallowCopy();
			}
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			GameObject clone = CreateCopies(source, null, map);
			clone.name = source.name + "(Clone)";
			foreach (KeyValuePair<Object, Object> pair in map)
			{
				if (pair.Key is Behaviour)
				{
					CopyFields((Component)pair.Key, (Component)pair.Value, map);
					((Behaviour)pair.Value).m_enabled = ((Behaviour)pair.Key).m_enabled;
				}
			}
			clone.RefreshHierarchy();
			return map[original];
		}

		/// <summary>New objects and components matching the source hierarchy, without lifecycle calls yet.</summary>
		private static GameObject CreateCopies(GameObject source, Transform parent, Dictionary<Object, Object> map)
		{
			GameObject copy = new GameObject(source.name);
			copy.m_activeSelf = source.m_activeSelf;
			copy.transform.SetParentRaw(parent);
			copy.transform.localPosition = source.transform.localPosition;
			copy.transform.localRotation = source.transform.localRotation;
			copy.transform.localScale = source.transform.localScale;
			map[source] = copy;
			map[source.transform] = copy.transform;
			foreach (Component component in source.m_components)
			{
				if (!(component is Transform))
				{
					Component componentCopy = (Component)Activator.CreateInstance(component.GetType(), true);
					componentCopy.CopyFrom(component);
					copy.AddRaw(componentCopy);
					map[component] = componentCopy;
				}
			}
			foreach (Transform child in source.transform.m_children)
			{
				CreateCopies(child.gameObject, copy.transform, map);
			}
			return copy;
		}

		/// <summary>
		/// Copies every instance field declared outside the engine (delegates excepted: they stay bound to
		/// their own instance).
		/// </summary>
		private static void CopyFields(Component source, Component target, Dictionary<Object, Object> map)
		{
			for (Type type = source.GetType(); type.Assembly != typeof(Cloner).Assembly; type = type.BaseType)
			{
				foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (!typeof(Delegate).IsAssignableFrom(field.FieldType))
					{
						field.SetValue(target, CopyValue(field.GetValue(source), map));
					}
				}
			}
		}

		/// <summary>Objects inside the hierarchy become their clones; arrays and lists are copied element by element.</summary>
		private static object CopyValue(object value, Dictionary<Object, Object> map)
		{
			Object obj = value as Object;
			if ((object)obj != null)
			{
				Object mapped;
				return map.TryGetValue(obj, out mapped) ? mapped : obj;
			}
			Array array = value as Array;
			if (array != null)
			{
				Array copy = (Array)array.Clone();
				for (int i = 0; i < copy.Length; i++)
				{
					copy.SetValue(CopyValue(array.GetValue(i), map), i);
				}
				return copy;
			}
			if (value != null && value.GetType().IsGenericType && value.GetType().GetGenericTypeDefinition() == typeof(List<>))
			{
				IList list = (IList)Activator.CreateInstance(value.GetType());
				foreach (object item in (IList)value)
				{
					list.Add(CopyValue(item, map));
				}
				return list;
			}
			return value;
		}
	}
}
