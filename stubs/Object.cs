// Stand-in for UnityEngine's Object: names, destruction, copies of object trees, and the null test that treats a destroyed object as null.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		string objectName;
		internal bool destroyed;

		public virtual string name
		{
			get { return objectName; }
			set { objectName = value; }
		}

		public override string ToString()
		{
			return name + " (" + GetType().Name + ")";
		}

		public override bool Equals(object other)
		{
			return this == other as Object;
		}

		public override int GetHashCode()
		{
			return base.GetHashCode();
		}

		static bool isNull(Object o)
		{
			return (object)o == null || o.destroyed;
		}

		public static bool operator ==(Object a, Object b)
		{
			if (isNull(a) || isNull(b))
				return isNull(a) && isNull(b);
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b)
		{
			return !(a == b);
		}

		public static implicit operator bool(Object o)
		{
			return !isNull(o);
		}

		/// <summary>Destroys the object at the end of the frame (or of the host's call), as Unity does.</summary>
		public static void Destroy(Object obj)
		{
			Engine.destroyLater(obj);
		}

		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target as GameObject ?? (target as Component)?.gameObject;
			if ((object)go != null)
				go.transform.root.gameObject.keptOnLoad = true;
		}

		public static Object FindObjectOfType(Type type)
		{
			foreach (GameObject go in Engine.AllObjects)
			{
				if (!go.activeInHierarchy)
					continue;
				Component c = go.GetComponent(type);
				if ((object)c != null)
					return c;
			}
			return null;
		}

		public static Object Instantiate(Object original)
		{
			return instantiate(original, null);
		}

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			return instantiate(original, null, position, rotation);
		}

		/// <summary>Copies the tree of a GameObject (or of a component's object) under parent, then wakes the copy if it is active.</summary>
		internal static Object instantiate(Object original, Transform parent, Vector3? position = null, Quaternion? rotation = null)
		{
			GameObject source = original as GameObject ?? ((Component)original).gameObject;
			var map = new Dictionary<Object, Object>();
			GameObject copy = copyTree(source, map);
			copy.name = source.name + "(Clone)";
			copy.transform.localPosition = source.transform.position;
			copy.transform.localRotation = source.transform.rotation;
			foreach (KeyValuePair<Object, Object> pair in map)
				if (pair.Value is Component && !(pair.Value is Transform))
					copyFields((Component)pair.Key, (Component)pair.Value, map);
			if (parent != null)
				copy.transform.SetParent(parent, false);
			if (position.HasValue)
				copy.transform.position = position.Value;
			if (rotation.HasValue)
				copy.transform.rotation = rotation.Value;
			Engine.wake(copy);
			return map[original];
		}

		static GameObject copyTree(GameObject source, Dictionary<Object, Object> map)
		{
			var copy = new GameObject(source.name);
			copy.activeFlag = source.activeFlag;
			map[source] = copy;
			map[source.transform] = copy.transform;
			copy.transform.localPosition = source.transform.localPosition;
			copy.transform.localRotation = source.transform.localRotation;
			copy.transform.localScale = source.transform.localScale;
			foreach (Component c in source.components)
				if (!(c is Transform))
					map[c] = copy.addComponent(c.GetType(), false);
			foreach (Transform child in source.transform.children)
				copyTree(child.gameObject, map).transform.SetParent(copy.transform, false);
			return copy;
		}

		/// <summary>Shallow copy of the fields a component class adds, with references into the copied tree remapped.</summary>
		static void copyFields(Component from, Component to, Dictionary<Object, Object> map)
		{
			if (from is Behaviour)
				((Behaviour)to).enabled = ((Behaviour)from).enabled;
			// Every instance field is copied, private ones included, and the copy is shallow.
			// Unity copies only serialized fields and gives the clone its own serialized lists and
			// arrays. Here only arrays of Objects are copied and remapped; other arrays and lists
			// stay shared with the original, and any Lists still point into the original tree.
			for (Type t = from.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
			{
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					f.SetValue(to, remap(f.GetValue(from), map));
			}
		}

		static object remap(object value, Dictionary<Object, Object> map)
		{
			Object mapped;
			if (value is Object && map.TryGetValue((Object)value, out mapped))
				return mapped;
			var array = value as Array;
			if (array == null || !typeof(Object).IsAssignableFrom(array.GetType().GetElementType()))
				return value;
			var copy = (Array)array.Clone();
			for (int i = 0; i < copy.Length; i++)
				copy.SetValue(remap(copy.GetValue(i), map), i);
			return copy;
		}
	}
}
