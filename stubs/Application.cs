// Stand-in for UnityEngine's Application: the data folder, links and quitting.
using System;
using System.IO;

namespace UnityEngine
{
	public static class Application
	{
		/// <summary>The folder in UNITY_PERSISTENT_DATA_PATH, else "persistent" under the current directory; made on first use.</summary>
		public static string persistentDataPath
		{
			get
			{
				string path = Environment.GetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH");
				if (string.IsNullOrEmpty(path))
					path = Path.Combine(Directory.GetCurrentDirectory(), "persistent");
				Directory.CreateDirectory(path);
				return path;
			}
		}

		public static void OpenURL(string url)
		{
			Console.WriteLine("OpenURL: " + url);
		}

		public static void Quit()
		{
			Console.WriteLine("Application.Quit");
			Engine.QuitRequested = true;
		}
	}
}
