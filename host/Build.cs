// Helpers that the scene layouts use to put objects, components and inspector values together.
using System;
using System.Reflection;
using UnityEngine;

static class B
{
	/// <summary>
	/// Setting transform.parent keeps the world position, so a child made here sits at the world
	/// origin rather than at its parent's. The tag is set only when one is given, the layer is
	/// always set, and the object is deactivated only when active is false.
	/// </summary>
	public static GameObject Go(string name, GameObject parent = null, string tag = null, int layer = 0, bool active = true)
	{
		var go = new GameObject(name);
		if (parent != null) go.transform.parent = parent.transform;
		if (tag != null) go.tag = tag;
		go.layer = layer;
		if (!active) go.SetActive(false);
		return go;
	}

	/// <summary>
	/// Components are added in the order given, and the object keeps the default tag, layer and
	/// active state.
	/// </summary>
	public static GameObject Go(string name, GameObject parent, params Type[] components)
	{
		var go = Go(name, parent);
		foreach (var t in components) go.AddComponent(t);
		return go;
	}

	public static T Add<T>(GameObject go, params object[] fieldsAndValues) where T : Component
	{
		var c = go.AddComponent<T>();
		// The arguments are read as name and value pairs, and a trailing unpaired element is
		// skipped. With five elements, pairs (0,1) and (2,3) are set and element 4 is ignored.
		for (int i = 0; i + 1 < fieldsAndValues.Length; i += 2) Set(c, (string)fieldsAndValues[i], fieldsAndValues[i + 1]);
		return c;
	}

	public static void Set(object target, string member, object value)
	{
		// The search climbs from the runtime type through each base type, testing that level's own
		// field before its own property. This reaches private members declared on base classes. A
		// property without a setter is passed over, and the search goes on upward. If nothing
		// matches, a MissingMemberException names the type and member.
		for (var t = target.GetType(); t != null; t = t.BaseType)
		{
			var f = t.GetField(member, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly);
			if (f != null) { f.SetValue(target, value); return; }
			var p = t.GetProperty(member, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly);
			if (p != null && p.CanWrite) { p.SetValue(target, value); return; }
		}
		throw new MissingMemberException(target.GetType().Name, member);
	}

	public static object Get(object target, string member)
	{
		// This walks the type chain the same way as Set, but static members count as well. A
		// property is returned whether or not it has a setter.
		for (var t = target.GetType(); t != null; t = t.BaseType)
		{
			var f = t.GetField(member, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static | BindingFlags.DeclaredOnly);
			if (f != null) return f.GetValue(target);
			var p = t.GetProperty(member, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static | BindingFlags.DeclaredOnly);
			if (p != null) return p.GetValue(target);
		}
		throw new MissingMemberException(target.GetType().Name, member);
	}
}
