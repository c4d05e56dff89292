// Stand-in for UnityEngine's Component and Behaviour: a part of a GameObject, with Unity 4's shortcut properties.

namespace UnityEngine
{
	public class Component : Object
	{
		internal bool awoken;
		internal bool started;
		internal long serial = Engine.nextSerial();

		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }

		public override string name
		{
			get { return gameObject.name; }
			set { gameObject.name = value; }
		}

		public T GetComponent<T>()
		{
			return gameObject.GetComponent<T>();
		}

		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public Camera camera { get { return GetComponent<Camera>(); } }
	}

	public class Behaviour : Component
	{
		bool isEnabled = true;

		/// <summary>Switching it on sends OnEnable when the object is active and awake.</summary>
		public bool enabled
		{
			get { return isEnabled; }
			set
			{
				if (value == isEnabled)
					return;
				isEnabled = value;
				if (value && awoken && gameObject.activeInHierarchy && !Engine.building)
					Engine.send(this, "OnEnable");
			}
		}
	}
}
