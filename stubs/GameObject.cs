// Stand-in for UnityEngine's GameObject: a named, activatable holder of components with a Transform.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		internal List<Component> components = new List<Component>();
		internal bool activeFlag = true;
		internal bool keptOnLoad;
		internal bool isAsset;
		public Transform transform { get; private set; }

		public GameObject(string name)
		{
			this.name = name;
			transform = (Transform)addComponent(typeof(Transform), false);
			Engine.register(this);
		}

		public GameObject gameObject { get { return this; } }

		public bool activeSelf { get { return activeFlag; } }

		public bool activeInHierarchy
		{
			get { return activeFlag && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public bool active
		{
			get { return activeInHierarchy; }
			set { SetActive(value); }
		}

		public void SetActive(bool value)
		{
			if (value == activeFlag)
				return;
			bool was = activeInHierarchy;
			activeFlag = value;
			Engine.activationChanged(this, was);
		}

		/// <summary>Unity 3's form: sets this object and every descendant.</summary>
		public void SetActiveRecursively(bool value)
		{
			foreach (Transform child in transform.children.ToArray())
				child.gameObject.SetActiveRecursively(value);
			SetActive(value);
		}

		public T AddComponent<T>() where T : Component
		{
			return (T)AddComponent(typeof(T));
		}

		public Component AddComponent(Type type)
		{
			return addComponent(type, true);
		}

		internal Component addComponent(Type type, bool wake)
		{
			foreach (RequireComponent need in type.GetCustomAttributes(typeof(RequireComponent), true))
				if ((object)GetComponent(need.type) == null)
					addComponent(need.type, wake);
			var c = (Component)Activator.CreateInstance(type, true);
			c.gameObject = this;
			components.Add(c);
			if (wake)
				Engine.wakeComponent(c);
			return c;
		}

		public T GetComponent<T>()
		{
			return (T)(object)GetComponent(typeof(T));
		}

		public Component GetComponent(Type type)
		{
			foreach (Component c in components)
				if (type.IsInstanceOfType(c))
					return c;
			return null;
		}

		public T[] GetComponents<T>()
		{
			return components.FindAll(c => c is T).ConvertAll(c => (T)(object)c).ToArray();
		}

		/// <summary>Depth first through this object and its children, active objects only.</summary>
		public T GetComponentInChildren<T>()
		{
			return (T)(object)GetComponentInChildren(typeof(T));
		}

		public Component GetComponentInChildren(Type type)
		{
			if (!activeInHierarchy)
				return null;
			Component found = GetComponent(type);
			for (int i = 0; (object)found == null && i < transform.children.Count; i++)
				found = transform.children[i].gameObject.GetComponentInChildren(type);
			return found;
		}

		public Animation animation { get { return GetComponent<Animation>(); } }
	}
}
