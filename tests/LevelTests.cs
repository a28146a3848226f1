/*
 * Checks the hub and the first three levels through the example's scenes. The tests cover throws,
 * which hub door shows and where the player returns, level 1's countdown, enemy spawning, speed
 * and timing, level 2's moving and toggling grounds, level 3's kill counter, and restarts. Each
 * test starts from Game.Reset, enters through PlayerSelect and runs at 50 frames a second.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

public class LevelTests {
	public LevelTests() { Game.Reset(); }

	static string Scene() { return SceneManager.GetActiveScene().name; }

	[Fact]
	public void ReleasingFAfterLevel2ThrowsASnowballBesideThePlayerThatFliesItsRangeAndGoes() {
		var player = Game.Enter("MainScene");
		// Play holds f for 49 frames and releases it in the 50th, so any throw comes on release;
		// without level 2 done there is none.
		Program.Play("f");
		Assert.Null(Program.Find("Snowball(Clone)"));
		PlayerHandler.level2Complete = true;
		Program.Play("f");
		var ball = Program.Find("Snowball(Clone)");
		Assert.Equal(player.transform.position.x + 2, ball.position.x);
		Host.Run(0.4f);
		// Run(0.4) is 20 frames; the ball, which has no gravity, must pass 5 right of the player,
		// and 10 frames later it must be gone.
		Assert.True(ball.position.x > player.transform.position.x + 5);
		Host.Run(0.2f);
		Assert.False(ball);
	}

	[Fact]
	public void FacingLeftEachThrowStartsLeftOfThePlayerAndFliesLeft() {
		PlayerHandler.level2Complete = true;
		var player = Game.Enter("MainScene");
		Host.Press("left");
		Host.Step();
		Host.Release("left");
		for (int i = 0; i < 2; i++) {
			Program.Play("f");
			var ball = Program.Find("Snowball(Clone)");
			Assert.Equal(player.transform.position.x - 2, ball.position.x);
			Host.Run(0.2f);
			Assert.True(ball.position.x < player.transform.position.x - 2);
			// This lets the first ball expire, so that Find returns the second throw's ball rather
			// than the first.
			Host.Run(1);
		}
	}

	[Fact]
	public void TheHubDoorOfTheLevelDoneLeadsToTheNextLevelAndBackBesideIt() {
		PlayerHandler.level1Complete = true;
		Game.Enter("MainScene");
		// At the movementSpeed of 5, four seconds of left carry the player 20 to DoorBL at x -20.
		for (int i = 0; i < 4; i++) Program.Play("left");
		Assert.Equal("BottomLeftScene", Scene());
		SceneManager.LoadScene("MainScene");
		Host.Step();
		// The player is expected back at x -18, 2 right of DoorBL, compared as text to two
		// decimals.
		Assert.Equal(new Vector3(-18, 0, 0).ToString(), Object.FindObjectsOfType<Player>()[0].transform.position.ToString());
	}

	[Theory]
	[InlineData(false, false, false, "DoorTR")]
	[InlineData(true, false, false, "DoorBL")]
	[InlineData(true, true, false, "DoorTL")]
	[InlineData(true, true, true, "DoorBR")]
	public void TheHubShowsOnlyTheDoorOfTheFurthestLevelDone(bool level1, bool level2, bool level3, string door) {
		PlayerHandler.level1Complete = level1;
		PlayerHandler.level2Complete = level2;
		PlayerHandler.level3Complete = level3;
		Game.Enter("MainScene");
		// FindObjectsOfType skips inactive objects, so only the door that is shown is listed.
		Assert.Equal(new[] { door }, Object.FindObjectsOfType<Transform>().Where(t => t.CompareTag("Door")).Select(t => t.name));
	}

	[Fact]
	public void Level1CountsDownEachSecondThenShowsTheExitStopsTheSpawnerAndTheExitSetsLevel1Complete() {
		var player = Game.Enter("TopRightScene");
		player.gameObject.SetActive(false);
		var timer = Object.FindObjectsOfType<Text>()[0];
		// The timer text starts at "10" and drops by one each second of 50 frames.
		Host.Run(1);
		Assert.Equal("9", timer.text);
		Assert.Null(Program.Find("Exit"));
		Host.Run(9);
		Assert.Equal("0", timer.text);
		Assert.NotNull(Program.Find("Exit"));
		// Nine more seconds let earlier enemies reach a wall, so finding none shows that the
		// spawner has stopped.
		Host.Run(9);
		Assert.Null(Program.Find("Enemy(Clone)"));
		player.gameObject.SetActive(true);
		Program.Play("right");
		Assert.True(PlayerHandler.level1Complete);
		Assert.Equal("MainScene", Scene());
	}

	[Fact]
	public void EnemiesComeFromASpawnPointMirroredFromTheRightKeepTheirSpeedFallAndGoAtTheWall() {
		Game.Enter("TopLeftScene").gameObject.SetActive(false);
		var enemy = Game.WaitFor("Enemy(Clone)");
		bool right = enemy.position.x > 0;
		// Spawn points are 2 above the row at -65. An enemy coming from the right faces left, with
		// localScale.x -1 and a negative speed.
		Assert.Equal(new Vector3(right ? 18 : -18, -63, 0).ToString(), enemy.position.ToString());
		Assert.Equal(right ? -1 : 1, enemy.localScale.x);
		float speed = enemy.GetComponent<Enemy>().speed;
		Assert.InRange(right ? -speed : speed, 5, 9);
		Host.Run(1);
		// After 1 s the enemy has dropped the 2 onto the ground, whose top is -65.5, so its 1-high
		// box rests at -65. Its x is expected to have moved by exactly its speed.
		Assert.Equal(-65, enemy.position.y, 3);
		Assert.Equal((right ? 18 : -18) + speed, enemy.position.x, 3);
		Host.Run(8);
		// Even at the minimum speed of 5, the 38 to the far wall takes 7.6 s, so the enemy is gone
		// within 9 s.
		Assert.False(enemy);
	}

	[Theory]
	[InlineData(0, 5, 6)]
	[InlineData(1, 6, 5)]
	[InlineData(2, 7, 4)]
	[InlineData(3, 8, 3)]
	public void EnemiesComeFasterAndSoonerAsLevelsAreDone(int levelsDone, int minSpeed, int maxWait) {
		PlayerHandler.level1Complete = levelsDone >= 1;
		PlayerHandler.level2Complete = levelsDone >= 2;
		PlayerHandler.level3Complete = levelsDone >= 3;
		Game.Enter("TopLeftScene").gameObject.SetActive(false);
		var waits = new List<int>();
		var speeds = new List<float>();
		var seen = new HashSet<Enemy>();
		for (int frame = 1, last = 0; frame <= 3000; frame++) {
			Host.Step();
			foreach (var enemy in Object.FindObjectsOfType<Enemy>().Where(seen.Add)) {
				waits.Add(frame - last);
				last = frame;
				speeds.Add(Math.Abs(enemy.speed));
			}
		}
		Assert.All(waits, wait => Assert.InRange(wait, 150, maxWait * 50));
		Assert.All(speeds, speed => Assert.InRange(speed, minSpeed, 9));
		Assert.Equal(minSpeed, speeds.Min());
	}

	[Fact]
	public void NoEnemyComesFromASpawnPointWithin5OfThePlayer() {
		var player = Game.Enter("TopLeftScene");
		player.gameObject.SetActive(false);
		// At -13 the player is 5 from the left spawn point at -18, so every enemy is expected to
		// come from 18.
		player.transform.position = new Vector3(-13, -65, 0);
		var seen = new HashSet<Enemy>();
		var sides = new HashSet<float>();
		for (int i = 0; i < 3000; i++) {
			Host.Step();
			foreach (var enemy in Object.FindObjectsOfType<Enemy>().Where(seen.Add)) sides.Add(enemy.transform.position.x);
		}
		Assert.Equal(new float[] { 18 }, sides);
	}

	[Fact]
	public void Level2PlatformsMoveToAndFroWithinTheirWidthGroundsSwapOneAtATimeAndTheExitSetsLevel2Complete() {
		var player = Game.Enter("BottomLeftScene");
		Transform right = Program.Find("RightPlatform"), left = Program.Find("LeftPlatform");
		// Game.Enter already ran one frame, so each platform has started to move away from where
		// it was built.
		Assert.True(right.position.x > 16 && left.position.x < 34);
		var xs = new List<float>[] { new List<float>(), new List<float>() };
		var swaps = new List<int>();
		string was = null;
		for (int frame = 0; frame < 1000; frame++) {
			Host.Step();
			xs[0].Add(right.position.x);
			xs[1].Add(left.position.x);
			var shown = Object.FindObjectsOfType<Transform>().Where(t => t.name.StartsWith("Toggle") && t.name != "ToggleGround").ToArray();
			Assert.Single(shown);
			if (was != null && was != shown[0].name) swaps.Add(frame);
			was = shown[0].name;
		}
		// Each platform swings 5 either side of the x it was built at: 16 gives 11 to 21, and 34
		// gives 29 to 39.
		Assert.Equal(new[] { 11f, 21f, 29f, 39f }, new[] { xs[0].Min(), xs[0].Max(), xs[1].Min(), xs[1].Max() });
		Assert.True(swaps.Count >= 4);
		// Swaps come 150 or 200 frames apart, that is, 3 or 4 s.
		Assert.All(swaps.Zip(swaps.Skip(1), (a, b) => b - a), gap => Assert.Contains(gap, new[] { 150, 200 }));
		player.transform.position = new Vector3(66, -35, 0);
		// Run(0.1) is 5 frames: enough to touch the exit and then carry out the pending load of
		// the hub.
		Host.Run(0.1f);
		Assert.True(PlayerHandler.level2Complete);
		Assert.Equal("MainScene", Scene());
	}

	[Fact]
	public void Level3CountsSnowballKillsDownFrom9AndThenShowsTheExitBackToTheHub() {
		PlayerHandler.level2Complete = true;
		var player = Game.Enter("TopLeftScene");
		Assert.Null(Program.Find("Exit"));
		// Beside the left spawn point, facing right: enemies come from the right only.
		player.transform.position = new Vector3(-14, -65, 0);
		Program.Play("f");
		// Play throws once a second. Each loop is bounded, so a kill that never comes fails an
		// assert instead of looping forever.
		for (int i = 0; i < 200 && PlayerHandler.level3Enemies == 9; i++) Program.Play("f");
		Assert.Equal(8, PlayerHandler.level3Enemies);
		Assert.Null(Program.Find("Exit"));
		for (int i = 0; i < 400 && !PlayerHandler.level3Complete; i++) Program.Play("f");
		Assert.Equal(0, PlayerHandler.level3Enemies);
		Assert.NotNull(Program.Find("Exit"));
		Program.Play("right");
		Assert.Equal("MainScene", Scene());
	}

	[Fact]
	public void AnEnemysTouchOrAFallOnTheLowerBandRestartsTheLevelWithItsCounterResetAndTheBandDestroysEnemies() {
		var player = Game.Enter("TopLeftScene");
		PlayerHandler.level3Enemies = 4;
		var enemy = Game.WaitFor("Enemy(Clone)");
		// At x 30, past the walls at ±21, the enemy drops 14 to touch the LowerBand at -85, which
		// takes about 1.7 s under gravity of 9.81.
		enemy.position = new Vector3(30, -70, 0);
		Host.Run(2);
		Assert.False(enemy);
		// The test expects an enemy lost to the band to leave the counter at 4.
		Assert.Equal(4, PlayerHandler.level3Enemies);
		player.transform.position = new Vector3(30, -70, 0);
		Host.Run(2);
		Assert.False(player);
		// The player's own fall restarts the level and puts the counter back at 9.
		Assert.Equal(9, PlayerHandler.level3Enemies);

		player = Object.FindObjectsOfType<Player>()[0];
		PlayerHandler.level3Enemies = 4;
		player.transform.position = Game.WaitFor("Enemy(Clone)").position;
		Host.Run(0.04f);
		Assert.False(player);
		Assert.Equal("TopLeftScene", Scene());
		Assert.Equal(9, PlayerHandler.level3Enemies);
	}
}
