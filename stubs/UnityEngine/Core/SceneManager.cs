// Stand-in for the Unity engine: SceneManager and Scene over the scene table that the host registers with the Player.
using System;

namespace UnityEngine.SceneManagement
{
	/// <summary>
	/// Routes scene queries and loads to the Player; GetSceneAt ignores its index, unlike Unity,
	/// and returns the active scene.
	/// </summary>
	public enum LoadSceneMode { Single = 0 }

	public struct Scene
	{
		internal int m_Index;
		public string name { get { return Player.SceneName(m_Index); } }
	}

	public static class SceneManager
	{
		public static Scene GetActiveScene() { return new Scene { m_Index = Player.s_ActiveScene }; }

		public static Scene GetSceneAt(int index) { return GetActiveScene(); }

		public static void LoadScene(string sceneName) { Player.RequestScene(Player.SceneIndex(sceneName), null); }

		public static AsyncOperation LoadSceneAsync(int sceneBuildIndex)
		{
			AsyncOperation op = new AsyncOperation();
			Player.RequestScene(sceneBuildIndex, op);
			return op;
		}

		public static AsyncOperation LoadSceneAsync(string sceneName) { return LoadSceneAsync(Player.SceneIndex(sceneName)); }

		public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode) { return LoadSceneAsync(sceneName); }
	}
}
