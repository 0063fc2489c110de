// Stand-in for Unity's SceneManager: plain, for running the scripts outside the engine. LoadScene is carried
// out by the frame loop at the end of the current frame (or the start of the next one), as Unity loads it in the
// next frame: the old scene's objects are destroyed, the name set, and EngineHost.SceneLoading lets the host build it.
namespace UnityEngine.SceneManagement
{
	public struct Scene
	{
		public string name { get; internal set; }
	}

	public static class SceneManager
	{
		static string active = "";

		public static Scene GetActiveScene() { return new Scene { name = active }; }
		public static void LoadScene(string sceneName) { EngineHost.RequestScene(sceneName); }

		// Host only: the name of the scene the host built first.
		public static void SetActiveSceneName(string sceneName) { active = sceneName ?? ""; }
	}
}
