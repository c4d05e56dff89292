// Stand-in for UnityEngine's Input: state the host sets; key and button releases last one frame.
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Input
	{
		public static Touch[] touches = new Touch[0];
		public static Vector3 acceleration;
		public static Vector3 mousePosition;
		public static Dictionary<string, float> axes = new Dictionary<string, float>();
		/// <summary>Keys and buttons released this frame; cleared at the end of each frame.</summary>
		public static HashSet<KeyCode> keysUp = new HashSet<KeyCode>();
		public static HashSet<string> buttonsUp = new HashSet<string>();

		public static float GetAxis(string axisName)
		{
			float value;
			return axes.TryGetValue(axisName, out value) ? value : 0;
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
			keysUp.Clear();
			buttonsUp.Clear();
		}

		internal static void reset()
		{
			endFrame();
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
		Moved
	}

	/// <summary>The keys the game reads, numbered as Unity numbers them.</summary>
	public enum KeyCode
	{
		Escape = 27
	}
}
