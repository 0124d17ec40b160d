// Stand-in for the Unity engine: SceneManager and Scene over the scene table that the host registers with the Player.
using System;

namespace UnityEngine.SceneManagement
{
	public enum LoadSceneMode { Single = 0, Additive = 1 }

	public struct Scene
	{
		internal int m_Index;
		public int buildIndex { get { return m_Index; } }
		public string name { get { return Player.SceneName(m_Index); } }
		public bool isLoaded { get { return m_Index == Player.s_ActiveScene; } }
		public bool IsValid() { return m_Index >= 0; }
	}

	public static class SceneManager
	{
		public static int sceneCount { get { return Player.s_ActiveScene >= 0 ? 1 : 0; } }
		public static int sceneCountInBuildSettings { get { return Player.s_Scenes.Count; } }

		public static Scene GetActiveScene() { return new Scene { m_Index = Player.s_ActiveScene }; }

		public static Scene GetSceneAt(int index) { return GetActiveScene(); }

		public static void LoadScene(int sceneBuildIndex) { Player.RequestScene(sceneBuildIndex, null); }

		public static void LoadScene(string sceneName) { Player.RequestScene(Player.SceneIndex(sceneName), null); }

		public static void LoadScene(int sceneBuildIndex, LoadSceneMode mode) { LoadScene(sceneBuildIndex); }

		public static void LoadScene(string sceneName, LoadSceneMode mode) { LoadScene(sceneName); }

		public static AsyncOperation LoadSceneAsync(int sceneBuildIndex)
		{
			AsyncOperation op = new AsyncOperation();
			Player.RequestScene(sceneBuildIndex, op);
			return op;
		}

		public static AsyncOperation LoadSceneAsync(string sceneName) { return LoadSceneAsync(Player.SceneIndex(sceneName)); }

		public static AsyncOperation LoadSceneAsync(int sceneBuildIndex, LoadSceneMode mode) { return LoadSceneAsync(sceneBuildIndex); }

		public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode) { return LoadSceneAsync(sceneName); }
	}
}
