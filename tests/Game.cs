using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using Object = UnityEngine.Object;

// The engine stand-in and PlayerHandler keep static state: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts from a fresh engine, fresh progress and the example's scenes.
static class Game {
	public static void Reset() {
		Host.Reset();
		Random.InitState(1);
		PlayerHandler.prevDoorLocation = new Vector3(0, 0, 0);
		PlayerHandler.level1Complete = PlayerHandler.level2Complete = false;
		PlayerHandler.level3Complete = PlayerHandler.level4Complete = false;
		PlayerHandler.level3Enemies = 9;
		PlayerHandler.bossHealth = 50;
		Scenes.Register();
	}

	// Picks the first character on PlayerSelect, then loads the scene; returns the player made there.
	public static Player Enter(string scene) {
		SceneManager.LoadScene("PlayerSelect");
		Host.Step();
		Program.Click("0");
		SceneManager.LoadScene(scene);
		Host.Step();
		return Object.FindObjectsOfType<Player>()[0];
	}

	// Plays frame by frame, up to 20 seconds, until an object of that name is there.
	public static Transform WaitFor(string name) {
		Transform found = null;
		for (int i = 0; i < 1000 && (found = Program.Find(name)) == null; i++) Host.Step();
		return found;
	}
}
