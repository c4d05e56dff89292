// Stand-in for UnityEngine's Resources: assets are files under the output's Resources folder, typed by extension.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public static class Resources
	{
		static Dictionary<string, Object> loaded = new Dictionary<string, Object>();

		public static Object Load(string path)
		{
			return Load(path, typeof(Object));
		}

		/// <summary>path.txt gives a TextAsset, path.prefab an empty GameObject prefab, path.png a Texture2D; nothing found, or another type asked, gives null.</summary>
		public static Object Load(string path, Type systemTypeInstance)
		{
			Object asset;
			if (!loaded.TryGetValue(path, out asset))
			{
				asset = read(path);
				if ((object)asset != null)
					loaded[path] = asset;
			}
			return systemTypeInstance.IsInstanceOfType(asset) ? asset : null;
		}

		static Object read(string path)
		{
			string file = Path.Combine(AppContext.BaseDirectory, "Resources", path);
			string name = Path.GetFileName(path);
			if (File.Exists(file + ".txt"))
				return new TextAsset(File.ReadAllText(file + ".txt")) { name = name };
			if (File.Exists(file + ".prefab"))
			{
				var prefab = new GameObject(name);
				Engine.MakeAsset(prefab);
				return prefab;
			}
			if (File.Exists(file + ".png"))
				return new Texture2D(2, 2) { name = name };
			return null;
		}

		internal static void forget()
		{
			loaded.Clear();
		}
	}
}
