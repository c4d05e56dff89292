// Stand-in for UnityEngine's Input: state the host sets; key and button presses last one frame.
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Input
	{
		public static Touch[] touches = new Touch[0];
		public static Vector3 acceleration;
		public static Vector3 mousePosition;
		public static Dictionary<string, float> axes = new Dictionary<string, float>();
		/// <summary>Keys held down; the host keeps them until it removes them.</summary>
		public static HashSet<KeyCode> keysHeld = new HashSet<KeyCode>();
		/// <summary>Keys and buttons pressed or released this frame; cleared at the end of each frame.</summary>
		public static HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
		public static HashSet<KeyCode> keysUp = new HashSet<KeyCode>();
		public static HashSet<string> buttonsUp = new HashSet<string>();

		public static float GetAxis(string axisName)
		{
			float value;
			return axes.TryGetValue(axisName, out value) ? value : 0;
		}

		public static bool GetKey(KeyCode key)
		{
			return keysHeld.Contains(key);
		}

		public static bool GetKeyDown(KeyCode key)
		{
			return keysDown.Contains(key);
		}

		public static bool GetKeyUp(KeyCode key)
		{
			return keysUp.Contains(key);
		}

		public static bool GetButtonUp(string buttonName)
		{
			return buttonsUp.Contains(buttonName);
		}

		internal static void endFrame()
		{
			keysDown.Clear();
			keysUp.Clear();
			buttonsUp.Clear();
		}

		internal static void reset()
		{
			endFrame();
			keysHeld.Clear();
			axes.Clear();
			touches = new Touch[0];
			acceleration = new Vector3(0, 0, 0);
			mousePosition = new Vector3(0, 0, 0);
		}
	}

	public struct Touch
	{
		public int fingerId;
		public Vector2 position;
		public TouchPhase phase;
	}

	public enum TouchPhase
	{
		Began,
		Moved,
		Stationary,
		Ended,
		Canceled
	}

	/// <summary>The keys the game and the host use, numbered as Unity numbers them.</summary>
	public enum KeyCode
	{
		None = 0,
		Backspace = 8,
		Return = 13,
		Escape = 27,
		Space = 32,
		A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z
	}
}
