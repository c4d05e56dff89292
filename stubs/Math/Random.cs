// Stand-in for UnityEngine's Random: numbers from one shared generator that tests may reseed.
namespace UnityEngine
{
	public static class Random
	{
		private static System.Random generator = new System.Random();

		/// <summary>Restarts the generator from that seed.</summary>
		public static void InitState(int newSeed)
		{
			generator = new System.Random(newSeed);
		}

		/// <summary>A float from min to max.</summary>
		public static float Range(float min, float max)
		{
			return min + (max - min) * (float)generator.NextDouble();
		}

		/// <summary>An int from min up to, not including, max; min when max is not above it.</summary>
		public static int Range(int min, int max)
		{
			return max <= min ? min : generator.Next(min, max);
		}
	}
}
