// NGUI stand-in: NGUI's helpers for building widget hierarchies.
using UnityEngine;

/// <summary>
/// Children added under a parent at its origin, new or copied from a template.
/// </summary>
public static class NGUITools
{
	/// <summary>
	/// A new empty child of parent.
	/// </summary>
	public static GameObject AddChild(GameObject parent)
	{
		GameObject go = new GameObject("GameObject");
		Place(go, parent);
		return go;
	}

	/// <summary>
	/// A copy of prefab (its hierarchy and components) as a child of parent.
	/// </summary>
	public static GameObject AddChild(GameObject parent, GameObject prefab)
	{
		GameObject go = (GameObject)Object.Instantiate(prefab);
		Place(go, parent);
		return go;
	}

	/// <summary>
	/// A new child of parent holding a new T, named after T.
	/// </summary>
	public static T AddChild<T>(GameObject parent) where T : Component
	{
		GameObject go = AddChild(parent);
		go.name = typeof(T).Name;
		return go.AddComponent<T>();
	}

	private static void Place(GameObject go, GameObject parent)
	{
		if (parent != null)
		{
			go.transform.parent = parent.transform;
			go.transform.localPosition = Vector3.zero;
			go.transform.localRotation = Quaternion.identity;
			go.transform.localScale = Vector3.one;
		}
	}
}
