using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using UnityEngine;

/// <summary>
/// The typed commands, one a line: what a user does to the game on the device.
/// </summary>
public static class Commands {
	/// <summary>
	/// True once OnApplicationQuit has been sent: the run is over.
	/// </summary>
	public static bool quit;

	static readonly int swipeFrames = 6;
	static readonly string usage = "commands: wait S | swipe DX DY | click NAME | send NAME METHOD [ARG] | key NAME | pause | quit | show";

	public static void Run(string line) {
		string[] words = line.Split(new char[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0) {
			return;
		}
		try {
			if (words[0] == "swipe" || words[0] == "click" || words[0] == "send") {
				// A touch reaches the game in a frame, after the Start of what has just been shown.
				Engine.Frame();
			}
			switch (words[0]) {
			case "wait":
				Engine.Run(number(words[1]));
				break;
			case "swipe":
				swipe(number(words[1]), number(words[2]));
				break;
			case "click":
				click(words[1]);
				break;
			case "send":
				send(words[1], words[2], words.Length > 3 ? words[3] : null);
				break;
			case "key":
				key((KeyCode)Enum.Parse(typeof(KeyCode), words[1], true));
				break;
			case "pause":
				// The app goes to the background and comes back; the game's handlers take no flag.
				Engine.Broadcast("OnApplicationPause", true);
				Engine.Broadcast("OnApplicationPause", false);
				break;
			case "quit":
				Engine.Broadcast("OnApplicationQuit");
				quit = true;
				break;
			case "show":
				show();
				break;
			default:
				Console.WriteLine(usage);
				break;
			}
		} catch (IndexOutOfRangeException) {
			Console.WriteLine(usage);
		} catch (FormatException) {
			Console.WriteLine(usage);
		} catch (InvalidCastException) {
			Console.WriteLine(usage);
		} catch (ArgumentException) {
			Console.WriteLine("no key " + words[1]);
		}
	}

	static float number(string word) {
		return float.Parse(word, CultureInfo.InvariantCulture);
	}

	/// <summary>
	/// The first shown object of that name; else, when hidden ones may do, the first of any.
	/// </summary>
	static GameObject find(string name, bool shownOnly) {
		foreach (GameObject go in Engine.AllObjects) {
			if (go.name == name && go.activeInHierarchy) {
				return go;
			}
		}
		GameObject found = shownOnly ? null : Engine.Find(name);
		if (found == null) {
			Console.WriteLine("no " + (shownOnly ? "shown " : "") + "object " + name);
		}
		return found;
	}

	/// <summary>
	/// A touch on the drag area (or the object that takes drags), moved by dx, dy pixels over a few
	/// frames, then lifted.
	/// </summary>
	static void swipe(float dx, float dy) {
		GameObject area = null, listener = null;
		foreach (GameObject go in Engine.AllObjects) {
			if (area == null && go.activeInHierarchy && go.GetComponent<DragDetector>() != null) {
				area = go;
			}
			if (listener == null && go.activeInHierarchy && go.GetComponent<UIEventListener>() != null && go.GetComponent<UIEventListener>().onDrag != null) {
				listener = go;
			}
		}
		// Without a DragDetector, the shown object that takes drags.
		area = area ?? listener;
		if (area == null) {
			Console.WriteLine("no drag area");
			return;
		}
		Vector3 start = new Vector3(Screen.width / 2f, Screen.height / 2f, 0);
		Input.mousePosition = start;
		Engine.Send(area, "OnPress", true);
		Engine.Frame();
		for (int i = 1; i <= swipeFrames; i++) {
			Input.mousePosition = start + new Vector3(dx * i / swipeFrames, dy * i / swipeFrames, 0);
			Engine.Send(area, "OnDrag", new Vector2(dx / swipeFrames, dy / swipeFrames));
			Engine.Frame();
		}
		Engine.Send(area, "OnPress", false);
		Engine.Frame();
	}

	/// <summary>
	/// A tap on a shown object: NGUI's OnClick to its listeners and scripts.
	/// </summary>
	static void click(string name) {
		GameObject go = find(name, true);
		if (go != null) {
			Engine.Send(go, "OnClick");
		}
	}

	/// <summary>
	/// A method called on the object's scripts, as a handler bound in the editor or a message from
	/// the Android side does; arg is converted to the method's parameter type.
	/// </summary>
	static void send(string name, string method, string arg) {
		if (method == "OnPurchaseSuccess") {
			// The stand-in Android side never reports a purchase: billing never pays.
			Console.WriteLine("no purchase: billing never pays");
			return;
		}
		GameObject go = find(name, false);
		if (go == null) {
			return;
		}
		object value = arg;
		foreach (Component c in go.GetComponents<Component>()) {
			foreach (MethodInfo m in c.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)) {
				if (arg != null && m.Name == method && m.GetParameters().Length == 1) {
					value = Convert.ChangeType(arg, m.GetParameters()[0].ParameterType, CultureInfo.InvariantCulture);
				}
			}
		}
		Engine.Send(go, method, value);
	}

	/// <summary>
	/// A key pressed in one frame and released in the next; the game reads the release.
	/// </summary>
	static void key(KeyCode code) {
		Engine.Frame();
		Input.keysUp.Add(code);
		Engine.Frame();
	}

	/// <summary>
	/// Each shown label's text, sprite's name and bar's value, with the object's path, then the
	/// shown panels.
	/// </summary>
	static void show() {
		Console.WriteLine("scene " + Engine.CurrentScene);
		List<string> panels = new List<string>();
		foreach (GameObject go in Engine.AllObjects) {
			if (!go.activeInHierarchy) {
				continue;
			}
			UILabel label = go.GetComponent<UILabel>();
			if (label != null && label.enabled) {
				Console.WriteLine("  " + path(go) + " \"" + label.text + "\"");
			}
			UISprite sprite = go.GetComponent<UISprite>();
			if (sprite != null && sprite.enabled) {
				Console.WriteLine("  " + path(go) + " [" + sprite.spriteName + "]");
			}
			UIProgressBar bar = go.GetComponent<UIProgressBar>();
			if (bar != null) {
				Console.WriteLine("  " + path(go) + " " + bar.value.ToString("0.00", CultureInfo.InvariantCulture));
			}
			if (go.GetComponent<UIPanel>() != null && showsChild(go.transform)) {
				panels.Add(path(go));
			}
		}
		Console.WriteLine("panels: " + string.Join(", ", panels));
	}

	/// <summary>
	/// A panel whose children are all hidden shows nothing, as before its tween plays.
	/// </summary>
	static bool showsChild(Transform panel) {
		bool shows = panel.childCount == 0;
		for (int i = 0; i < panel.childCount; i++) {
			shows = shows || panel.GetChild(i).gameObject.activeSelf;
		}
		return shows;
	}

	static string path(GameObject go) {
		Transform parent = go.transform.parent;
		return parent == null ? go.name : path(parent.gameObject) + "/" + go.name;
	}
}
