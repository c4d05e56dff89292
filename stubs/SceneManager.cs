// Stand-in for UnityEngine.SceneManagement (Unity 5.3): scene loads go through the Engine's queue.
namespace UnityEngine.SceneManagement
{
	public static class SceneManager
	{
		/// <summary>Queues the load; the Engine performs it at the end of the frame.</summary>
		public static void LoadScene(string sceneName)
		{
			Engine.queueLoad(sceneName);
		}

		public static Scene GetActiveScene()
		{
			return new Scene { name = Engine.CurrentScene };
		}
	}

	public struct Scene
	{
		public string name { get; internal set; }
	}
}
