// The example's scenes and prefabs, built in code as their files would hold them: just the objects
// and components that each scene's scripts look up, with serialized fields set through Host.Set.
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public static class Scenes {
	public static void Register() {
		var snowball = Host.Prefab("Snowball", "Untagged");
		snowball.AddComponent<Rigidbody2D>().gravityScale = 0;
		snowball.AddComponent<BoxCollider2D>().size = new Vector2(0.5f, 0.5f);
		snowball.AddComponent<SnowballThrow>();
		var characters = new[] { Character("Penguin", snowball), Character("Snowman", snowball) };
		var ghost = Host.Prefab("Ghost", "Enemy");
		ghost.AddComponent<BoxCollider2D>().isTrigger = true;
		ghost.AddComponent<GhostFollow>();
		var enemy = Host.Prefab("Enemy", "Enemy");
		enemy.AddComponent<Rigidbody2D>();
		enemy.AddComponent<BoxCollider2D>();
		enemy.AddComponent<Enemy>();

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
			var doors = new[] { Door("DoorTR", 12, 0), Door("DoorBL", -20, 0), Door("DoorTL", -12, 0), Door("DoorBR", 20, 0) };
			foreach (var door in doors) door.SetActive(false);
			Host.Set(Make("DoorHandler", 0, 0).AddComponent<DoorHandler>(), "mainDoors", doors);
		});
		Host.AddScene("TopRightScene", () => {
			Level(0, 0, 40);
			var spawner = Spawner(enemy, 0);
			var exit = Door("Exit", 3, 0);
			exit.SetActive(false);
			var timer = Make("Timer", 0, 8);
			timer.AddComponent<Text>().text = "10";
			var handler = timer.AddComponent<Level1Handler>();
			Host.Set(handler, "door", exit);
			Host.Set(handler, "spawner", spawner);
		});
		Host.AddScene("BottomLeftScene", () => {
			Level(0, -35, 12);
			// Row tops at -35.5: platforms that meet each other and the start's ground in turn, two
			// grounds that take turns, then the exit's ground.
			Ground("RightPlatform", 16, -36, 16).AddComponent<MovingGround>();
			Ground("LeftPlatform", 34, -36, 16).AddComponent<MovingGround>();
			var grounds = new[] { Ground("ToggleLeft", 51, -36, 6), Ground("ToggleRight", 57, -36, 6) };
			Host.Set(Make("ToggleGround", 54, -36).AddComponent<ToggleGround>(), "grounds", grounds);
			Ground("ExitGround", 66, -36, 12);
			Door("Exit", 66, -35);
		});
		Host.AddScene("TopLeftScene", () => {
			Level(0, -65, 40);
			Spawner(enemy, -65);
			Host.Set(Make("LevelHandler", 0, -65).AddComponent<LevelHandler>(), "door", Door("Exit", -10, -65));
		});
		Host.AddScene("BottomRightScene", () => {
			Level(0, 5, 60);
			var boss = Make("Boss", 30, 0, "Boss");
			var box = boss.AddComponent<BoxCollider2D>();
			box.size = new Vector2(16, 16);
			box.isTrigger = true;
			boss.AddComponent<SpriteRenderer>();
			boss.AddComponent<GhostCircle>();
			Host.Set(boss.AddComponent<SpawnGhosts>(), "ghost", ghost);
			Host.Set(Make("LevelHandler", 0, 5).AddComponent<LevelHandler>(), "door", Door("Exit", 3, 5));
		});
		Host.AddScene("EndScene", () => Level(0, 5, 20));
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
		var camera = Make("Camera", x, y);
		camera.transform.position = new Vector3(x, y, -10);
		camera.AddComponent<CameraFollow>();
		camera.AddComponent<AudioListener>();
		Ground("Ground", x, y - 1, groundWidth);
		Ground("LowerBand", x, y - 20, 400).AddComponent<LowerBand>();
	}

	// Spawn points on the row y, and past them the walls that remove enemies.
	static GameObject Spawner(GameObject enemy, float y) {
		var spawner = Make("EnemySpawner", 0, y);
		var spawn = spawner.AddComponent<EnemySpawner>();
		Host.Set(spawn, "enemies", new[] { enemy });
		Host.Set(spawn, "leftPos", Make("LeftPos", -18, y + 2).transform);
		Host.Set(spawn, "rightPos", Make("RightPos", 18, y + 2).transform);
		foreach (var x in new[] { -21, 21 }) {
			var wall = Make("Wall", x, y + 5);
			var box = wall.AddComponent<BoxCollider2D>();
			box.size = new Vector2(1, 20);
			box.isTrigger = true;
			wall.AddComponent<VerticalEnemyDestroy>();
		}
		return spawner;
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
