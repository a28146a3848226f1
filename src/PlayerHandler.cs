/*
 * Holds the game's shared state in static fields that survive scene loads, and keeps one
 * persistent instance that spawns the chosen character. Awake keeps the first instance and
 * destroys any later copy. On every loaded scene except PlayerSelect, the prefab at CharIndex is
 * instantiated.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class PlayerHandler : MonoBehaviour {

	public static PlayerHandler instance;

    public static int levelsComplete = 0;
    public static bool isAlive = false;         // If Alive or not

    public static Vector3 prevDoorLocation = new Vector3(0, 0, 0);
    public static Vector3 sceneEnterLocation = new Vector3(0, 0, 0);

    // Level 1 Handler
    public static bool level1Complete = false;

    // Level 2 Handler
    public static bool level2Complete = false;

    // Level 3 Handler
    public static int level3Enemies = 9;
    public static bool level3Complete = false;

    // Level 4 Handler
    public static int bossHealth = 50;
    public static bool level4Complete = false;

    [SerializeField]
	private GameObject[] players;

	private int _charIndex;

	public int CharIndex {
		get {
			return _charIndex;
		} set {
			_charIndex = value;
		}
	}
		
	void Awake() {
		if (instance == null) {
            instance = this;
			// Surviving scene loads keeps the sceneLoaded handler subscribed.
			DontDestroyOnLoad (gameObject);
		}
		else {
            Destroy(gameObject);
		}
	}

	void OnEnable() {
		SceneManager.sceneLoaded += OnLevelFinishedLoading;
	}

	void OnDisable() {
		SceneManager.sceneLoaded -= OnLevelFinishedLoading;
	}

	private void OnLevelFinishedLoading(Scene scene , LoadSceneMode mode) {
		// CharIndex must be a valid index into players; PlayerSelectController sets it before
		// MainScene loads.
		if (scene.name != "PlayerSelect") {
			Instantiate (players [CharIndex]);
		}
	}
}
