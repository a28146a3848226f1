// The example's scenes and prefabs, built in code as their files would hold them: just the objects
// and components that each scene's scripts look up, with serialized fields set through Host.Set.
using UnityEngine;
using UnityEngine.EventSystems;

public static class Scenes {
	public static void Register() {
		var snowball = Host.Prefab("Snowball", "Untagged");
		snowball.AddComponent<Rigidbody2D>().gravityScale = 0;
		snowball.AddComponent<BoxCollider2D>().size = new Vector2(0.5f, 0.5f);
		snowball.AddComponent<SnowballThrow>();
		var characters = new[] { Character("Penguin", snowball), Character("Snowman", snowball) };

		Host.AddScene("PlayerSelect", () => {
			Host.Set(Make("PlayerHandler", 0, 0).AddComponent<PlayerHandler>(), "players", characters);
			Make("PlayerSelectController", 0, 0).AddComponent<PlayerSelectController>();
			Make("EventSystem", 0, 0).AddComponent<EventSystem>();
			Make("0", -2, 0);
			Make("1", 2, 0);
		});
		Host.AddScene("MainScene", () => {
			Level(0, 0, 60);
			// In the order of the levels; right-hand doors right of the start, left-hand ones left of it.
			var doors = new[] { Door("DoorTR", 12, 0), Door("DoorBL", -16, 0), Door("DoorTL", -12, 0), Door("DoorBR", 16, 0) };
			foreach (var door in doors) door.SetActive(false);
			Host.Set(Make("DoorHandler", 0, 0).AddComponent<DoorHandler>(), "mainDoors", doors);
		});
	}

	static GameObject Character(string name, GameObject snowball) {
		var character = Host.Prefab(name, "Player");
		character.AddComponent<SpriteRenderer>();
		character.AddComponent<Animator>();
		character.AddComponent<Rigidbody2D>();
		character.AddComponent<BoxCollider2D>();
		var player = character.AddComponent<Player>();
		Host.Set(player, "jumpForce", 8f);
		Host.Set(player, "movementSpeed", 5f);
		Host.Set(player, "ball", snowball);
		return character;
	}

	// What every scene but PlayerSelect has: the camera, ground under the player's spot (x, y), and
	// a LowerBand below.
	static void Level(float x, float y, float groundWidth) {
		var camera = Make("Camera", x, y, "MainCamera");
		camera.transform.position = new Vector3(x, y, -10);
		camera.AddComponent<CameraFollow>();
		camera.AddComponent<AudioListener>();
		Ground("Ground", x, y - 1, groundWidth);
		Ground("LowerBand", x, y - 20, 400).AddComponent<LowerBand>();
	}

	static GameObject Ground(string name, float x, float y, float width) {
		var ground = Make(name, x, y, "Ground");
		ground.AddComponent<BoxCollider2D>().size = new Vector2(width, 1);
		return ground;
	}

	static GameObject Door(string name, float x, float y) {
		var door = Make(name, x, y, "Door");
		door.AddComponent<BoxCollider2D>().isTrigger = true;
		return door;
	}

	static GameObject Make(string name, float x, float y, string tag = "Untagged") {
		var go = new GameObject(name) { tag = tag };
		go.transform.position = new Vector3(x, y, 0);
		return go;
	}
}
