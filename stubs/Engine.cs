// Stand-in for Unity's player loop: the scene list, scene loads, messages by reflection and the frame order; driven by the host and the tests.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		/// <summary>Registered by the host: builds the named scene's objects.</summary>
		public static Action<string> SceneBuilder;
		public static string CurrentScene;
		public static bool QuitRequested;

		internal static bool building;
		static bool inFrame;
		static string queuedScene;
		static double fixedTimeLeft;
		static long lastSerial;
		static List<GameObject> objects = new List<GameObject>();
		static List<Object> pendingDestroy = new List<Object>();
		internal static List<Invocation> invokes = new List<Invocation>();
		static Dictionary<string, MethodInfo[]> methodCache = new Dictionary<string, MethodInfo[]>();

		internal class Invocation
		{
			public MonoBehaviour target;
			public string method;
			public float due;
		}

		/// <summary>Live objects in creation order, active or not; prefabs are not among them.</summary>
		public static IEnumerable<GameObject> AllObjects
		{
			get { return objects.ToArray(); }
		}

		public static GameObject Find(string name)
		{
			return objects.Find(go => go.name == name);
		}

		internal static void register(GameObject go)
		{
			objects.Add(go);
		}

		internal static long nextSerial()
		{
			return ++lastSerial;
		}

		/// <summary>Takes a tree out of the scene: it gets no messages, is not found and survives loads.</summary>
		public static void MakeAsset(GameObject go)
		{
			go.isAsset = true;
			objects.Remove(go);
			foreach (Transform child in go.transform.children)
				MakeAsset(child.gameObject);
		}

		internal static void queueLoad(string name)
		{
			queuedScene = name;
		}

		/// <summary>Destroys the objects not kept, lets SceneBuilder build the scene without messages, then wakes the new components in creation order.</summary>
		public static void LoadScene(string name)
		{
			queuedScene = null;
			foreach (GameObject go in objects.ToArray())
				if (!go.destroyed && (object)go.transform.parent == null && !go.keptOnLoad)
					destroyNow(go);
			CurrentScene = name;
			building = true;
			try
			{
				if (SceneBuilder != null)
					SceneBuilder(name);
			}
			finally
			{
				building = false;
			}
			var fresh = new List<Component>();
			foreach (GameObject go in objects)
				fresh.AddRange(go.components.FindAll(c => !c.awoken));
			fresh.Sort((a, b) => a.serial.CompareTo(b.serial));
			foreach (Component c in fresh)
				if (!c.awoken && !c.destroyed)
					wakeComponent(c);
			flushDestroyed();
		}

		/// <summary>One frame of 1/60 s: Start, physics per 0.02 s of game time, Update, due Invokes, LateUpdate, OnPreCull to the scripts beside an enabled Camera, then a queued scene load.</summary>
		public static void Frame()
		{
			inFrame = true;
			Time.advance();
			startNewComponents();
			float frameDelta = Time.deltaTime;
			fixedTimeLeft += frameDelta;
			while (fixedTimeLeft >= Time.fixedDeltaTime - 1e-6)
			{
				fixedTimeLeft -= Time.fixedDeltaTime;
				Time.deltaTime = Time.fixedDeltaTime;
				Physics.Simulate(Time.fixedDeltaTime);
			}
			Time.deltaTime = frameDelta;
			callAll("Update");
			runInvokes();
			callAll("LateUpdate");
			foreach (MonoBehaviour m in runningScripts(true))
				if (m.camera != null && m.camera.enabled)
					send(m, "OnPreCull");
			flushDestroyed();
			Input.endFrame();
			inFrame = false;
			if (queuedScene != null)
				LoadScene(queuedScene);
		}

		/// <summary>Runs seconds * 60 frames, stopping early once Application.Quit was called.</summary>
		public static void Run(float seconds)
		{
			int frames = (int)Math.Round(seconds * 60);
			for (int i = 0; i < frames && !QuitRequested; i++)
				Frame();
		}

		/// <summary>Calls method on each component of go that has it, private ones too.</summary>
		public static void Send(GameObject go, string method, object arg = null)
		{
			send(go, method, arg);
			if (!inFrame)
				flushDestroyed();
		}

		/// <summary>Calls method on every component of every active object.</summary>
		public static void Broadcast(string method, params object[] args)
		{
			object arg = args.Length > 0 ? args[0] : null;
			foreach (GameObject go in objects.ToArray())
				if (go.activeInHierarchy)
					send(go, method, arg);
			if (!inFrame)
				flushDestroyed();
		}

		/// <summary>Tests: forgets every object, the clock, the queues and the cached prefs and resources.</summary>
		public static void Reset()
		{
			foreach (GameObject go in objects)
			{
				go.destroyed = true;
				foreach (Component c in go.components)
					c.destroyed = true;
			}
			objects.Clear();
			pendingDestroy.Clear();
			invokes.Clear();
			queuedScene = null;
			CurrentScene = null;
			QuitRequested = false;
			building = false;
			fixedTimeLeft = 0;
			Time.reset();
			Input.reset();
			PlayerPrefs.forget();
			Resources.forget();
		}

		static void send(GameObject go, string method, object arg)
		{
			foreach (Component c in go.components.ToArray())
				send(c, method, arg);
		}

		/// <summary>Calls the method named so on c, with arg when it takes one parameter; prints an exception as Unity's console does.</summary>
		internal static void send(Component c, string method, object arg = null)
		{
			MethodInfo[] found = findMethods(c.GetType(), method);
			MethodInfo none = found[0], one = found[1];
			MethodInfo m = arg != null && one != null && one.GetParameters()[0].ParameterType.IsInstanceOfType(arg) ? one : none ?? one;
			if (m == null)
				return;
			object[] args = null;
			if (m == one)
			{
				Type type = one.GetParameters()[0].ParameterType;
				args = new[] { arg ?? (type.IsValueType ? Activator.CreateInstance(type) : null) };
			}
			try
			{
				m.Invoke(c, args);
			}
			catch (Exception e)
			{
				report(e is TargetInvocationException ? e.InnerException : e);
			}
		}

		/// <summary>The exception and the first lines of its stack, without the reflection frames.</summary>
		static void report(Exception e)
		{
			var lines = new List<string>();
			foreach (string line in (e.StackTrace ?? "").Split('\n'))
				if (lines.Count < 3 && !line.Contains("System.Reflection") && !line.Contains("InvokeStub_"))
					lines.Add(line.TrimEnd());
			Debug.LogError(e.GetType().Name + ": " + e.Message + "\n" + string.Join("\n", lines));
		}

		/// <summary>The first method of that name without parameters and the first with one, searched from the type up through its bases.</summary>
		static MethodInfo[] findMethods(Type type, string method)
		{
			string key = type.FullName + ":" + method;
			MethodInfo[] found;
			if (methodCache.TryGetValue(key, out found))
				return found;
			found = new MethodInfo[2];
			for (Type t = type; t != null && t != typeof(Object); t = t.BaseType)
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					int count = m.GetParameters().Length;
					if (m.Name == method && count < 2 && found[count] == null && !m.IsGenericMethodDefinition)
						found[count] = m;
				}
			methodCache[key] = found;
			return found;
		}

		/// <summary>Awake on the first activation, then OnEnable when enabled; nothing while building or for prefabs.</summary>
		internal static void wakeComponent(Component c)
		{
			GameObject go = c.gameObject;
			if (building || go.isAsset || !go.activeInHierarchy)
				return;
			if (!c.awoken)
			{
				c.awoken = true;
				send(c, "Awake");
			}
			if (awakeAndEnabled(c) && go.activeInHierarchy && !c.destroyed)
				send(c, "OnEnable");
		}

		static bool awakeAndEnabled(Component c)
		{
			return c.awoken && c is Behaviour && ((Behaviour)c).enabled;
		}

		internal static void wake(GameObject go)
		{
			if (!go.activeInHierarchy)
				return;
			foreach (Component c in go.components.ToArray())
				wakeComponent(c);
			foreach (Transform child in go.transform.children.ToArray())
				wake(child.gameObject);
		}

		internal static void activationChanged(GameObject go, bool wasActive)
		{
			if (building || go.isAsset || wasActive)
				return;
			wake(go);
		}

		internal static void destroyLater(Object o)
		{
			if (o is GameObject || o is Component)
				pendingDestroy.Add(o);
			else
				o.destroyed = true;
		}

		static void flushDestroyed()
		{
			while (pendingDestroy.Count > 0)
			{
				Object[] batch = pendingDestroy.ToArray();
				pendingDestroy.Clear();
				foreach (Object o in batch)
					destroyNow(o);
			}
		}

		static void destroyNow(Object o)
		{
			if (o.destroyed)
				return;
			var go = o as GameObject;
			if (go != null)
			{
				Transform parent = go.transform.parent;
				if ((object)parent != null)
					parent.children.Remove(go.transform);
				destroyTree(go);
				return;
			}
			var c = (Component)o;
			if (c is Transform)
				return;
			c.gameObject.components.Remove(c);
			c.destroyed = true;
		}

		static void destroyTree(GameObject go)
		{
			foreach (Component c in go.components)
				c.destroyed = true;
			go.destroyed = true;
			objects.Remove(go);
			foreach (Transform child in go.transform.children.ToArray())
				destroyTree(child.gameObject);
		}

		/// <summary>Start, once, for each enabled script on an active object that has not started; repeated for scripts those Starts create.</summary>
		static void startNewComponents()
		{
			bool startedAny = true;
			while (startedAny)
			{
				startedAny = false;
				foreach (MonoBehaviour m in runningScripts(false))
					if (!m.destroyed && m.enabled && m.gameObject.activeInHierarchy)
					{
						m.started = true;
						startedAny = true;
						send(m, "Start");
					}
			}
		}

		static List<MonoBehaviour> runningScripts(bool started)
		{
			var list = new List<MonoBehaviour>();
			foreach (GameObject go in objects)
				if (go.activeInHierarchy)
					foreach (Component c in go.components)
						if (c is MonoBehaviour && c.awoken && c.started == started && ((MonoBehaviour)c).enabled)
							list.Add((MonoBehaviour)c);
			return list;
		}

		static void callAll(string method)
		{
			foreach (MonoBehaviour m in runningScripts(true))
				if (!m.destroyed && m.enabled && m.gameObject.activeInHierarchy)
					send(m, method);
		}

		static void runInvokes()
		{
			while (true)
			{
				Invocation next = null;
				foreach (Invocation i in invokes)
					if (i.due <= Time.time && (next == null || i.due < next.due))
						next = i;
				if (next == null)
					return;
				invokes.Remove(next);
				if (next.target)
					send(next.target, next.method);
			}
		}
	}
}
