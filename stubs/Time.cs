// Stand-in for UnityEngine's Time: a simulated clock that the Engine advances by 1/60 s of real time a frame.
namespace UnityEngine
{
	public static class Time
	{
		static double gameTime;
		static double realTime;

		/// <summary>Game time: follows timeScale.</summary>
		public static float time { get { return (float)gameTime; } }
		public static float deltaTime { get; internal set; }
		public static float timeScale { get; set; } = 1;
		public static float fixedDeltaTime { get; set; } = 0.02f;
		/// <summary>Real time: ignores timeScale.</summary>
		public static float realtimeSinceStartup { get { return (float)realTime; } }

		internal static void advance()
		{
			realTime += 1.0 / 60;
			deltaTime = timeScale / 60f;
			gameTime += deltaTime;
		}

		internal static void reset()
		{
			gameTime = 0;
			realTime = 0;
			deltaTime = 0;
			timeScale = 1;
		}
	}
}
