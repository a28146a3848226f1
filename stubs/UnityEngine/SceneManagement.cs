// Stand-in for the Unity engine: scene loading. Host carries a load out at the start of the next frame.
using System;

namespace UnityEngine.SceneManagement {
	public struct Scene {
		public string name { get; internal set; }
	}

	public enum LoadSceneMode { Single, Additive }

	public static class SceneManager {
		public static event Action<Scene, LoadSceneMode> sceneLoaded;

		public static Scene GetActiveScene() { return new Scene { name = Host.activeScene }; }
		public static void LoadScene(string sceneName) { Host.LoadScene(sceneName); }

		internal static void Loaded(string name) { sceneLoaded?.Invoke(new Scene { name = name }, LoadSceneMode.Single); }
		internal static void Clear() { sceneLoaded = null; }
	}
}
