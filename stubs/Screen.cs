// Stand-in for UnityEngine's Screen and SystemInfo: device values the host may set.
namespace UnityEngine
{
	public static class Screen
	{
		public static int width { get; set; } = 800;
		public static int height { get; set; } = 480;
		public static ScreenOrientation orientation { get; set; } = ScreenOrientation.LandscapeLeft;
	}

	public enum ScreenOrientation
	{
		Portrait,
		LandscapeLeft
	}

	public static class SystemInfo
	{
		public static int systemMemorySize { get; set; } = 1024;
	}
}
