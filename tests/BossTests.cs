/*
 * Checks the boss fight in BottomRightScene, entered with all three earlier levels marked done.
 * The tests cover snowball hits, restarts after touching the boss or a ghost, the boss's circling,
 * colour and slowing, and how often and along which paths ghosts come. Time moves through
 * Host.Step and Host.Run at 50 frames a second. The player is often moved by hand, or deactivated
 * so that nothing it touches changes the outcome.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using Object = UnityEngine.Object;

public class BossTests {
	readonly Player player;
	readonly Transform boss;

	/// <summary>
	/// Marking level 2 done lets the player throw, as the snowball tests in LevelTests show. The
	/// boss is looked up once and later tested with the engine's null check after it is destroyed.
	/// </summary>
	public BossTests() {
		Game.Reset();
		PlayerHandler.level1Complete = PlayerHandler.level2Complete = PlayerHandler.level3Complete = true;
		player = Game.Enter("BottomRightScene");
		boss = Program.Find("Boss");
	}

	[Fact]
	public void EachSnowballHitTakesOneHealthAndAt0TheBossGoesTheDoorShowsAndLeadsToTheEnd() {
		Assert.Null(Program.Find("Exit"));
		PlayerHandler.bossHealth = 2;
		for (int health = 1; health >= 0; health--) {
			Host.Press("f");
			Host.Step();
			// With the ball starting 2 right of the player, it is 7 from the boss's centre, inside
			// the 8.25 that a 16-wide box and a 0.5-wide ball reach. The player's 9 stays outside
			// the 8.5 its 1-wide box reaches, so it is not hit.
			player.transform.position = boss.position - new Vector3(9, 0, 0);
			Host.Release("f");
			Host.Run(0.04f);
			Assert.Equal(health, PlayerHandler.bossHealth);
		}
		Assert.False(boss);
		Assert.True(PlayerHandler.level4Complete);
		// Run(0.06) below is three frames: enough to touch the exit and then carry out the pending
		// load at the start of a later step.
		Host.Step();
		player.transform.position = Program.Find("Exit").position;
		Host.Run(0.06f);
		Assert.Equal("EndScene", SceneManager.GetActiveScene().name);
		Assert.NotNull(Program.Find("Penguin(Clone)"));
	}

	[Fact]
	public void TouchingTheBossOrAGhostRestartsTheFightAtFullHealth() {
		PlayerHandler.bossHealth = 7;
		player.transform.position = boss.position;
		Host.Run(0.04f);
		Assert.False(player);
		Assert.Equal(50, PlayerHandler.bossHealth);
		// The restart makes a new player, so the old reference compares as null and the next one
		// must be looked up again.
		var next = Object.FindObjectsOfType<Player>()[0];
		PlayerHandler.bossHealth = 7;
		next.transform.position = Game.WaitFor("Ghost(Clone)").position;
		Host.Run(0.04f);
		Assert.False(next);
		Assert.Equal(50, PlayerHandler.bossHealth);
	}

	[Fact]
	public void TheBossLapsInDeltaDegSecondsWithoutJumpsAndReddensAndSlowsAsItsHealthFalls() {
		player.gameObject.SetActive(false);
		var sr = boss.GetComponent<SpriteRenderer>();
		Func<float> angle = () => (float)(Math.Atan2(boss.position.y, boss.position.x) * 180 / Math.PI);
		float start = angle(), step = 0;
		var last = boss.position;
		for (int frame = 0; frame < 2100; frame++) {
			Host.Step();
			step = Math.Max(step, Math.Abs(boss.position.x - last.x) + Math.Abs(boss.position.y - last.y));
			last = boss.position;
			if (frame == 499) Assert.Equal(start + 90, angle(), 0);
		}
		// A lap of 40 seconds at full health is 2 pi 30 / 2000 a frame.
		Assert.InRange(step, 0.09f, 0.14f);
		Assert.Equal(1, sr.color.g, 3);

		PlayerHandler.bossHealth = 25;
		start = angle();
		// Run(27) is 1350 frames; 36 degrees in that time means a lap of 270 s at half health,
		// against 40 s at full health.
		Host.Run(27);
		Assert.Equal(start + 36, angle(), 0);
		Assert.Equal(1, sr.color.r);
		Assert.Equal(0.5f, sr.color.g, 3);
		Assert.Equal(0.5f, sr.color.b, 3);
	}

	[Fact]
	public void GhostsComeSoonerAsTheBossWeakens() {
		player.gameObject.SetActive(false);
		// Run(5) lets any earlier wait run out before counting starts. Waits are in frames, so
		// (35, 2, 4) allows 100 to 200 frames between ghosts, and the 100-frame minimum must
		// actually occur.
		foreach (var (health, min, max) in new[] { (50, 3, 4), (35, 2, 4), (25, 1, 4), (15, 1, 3), (5, 1, 1) }) {
			PlayerHandler.bossHealth = health;
			Host.Run(5);
			var seen = new HashSet<GhostFollow>(Object.FindObjectsOfType<GhostFollow>());
			var frames = new List<int>();
			for (int frame = 0; frame < 3000; frame++) {
				Host.Step();
				if (Object.FindObjectsOfType<GhostFollow>().Count(seen.Add) > 0) frames.Add(frame);
			}
			var waits = frames.Zip(frames.Skip(1), (a, b) => b - a).ToList();
			Assert.All(waits, wait => Assert.InRange(wait, min * 50, max * 50));
			Assert.Contains(min * 50, waits);
		}
	}

	[Fact]
	public void GhostsCrossFromWhereTheBossIsStraightOrThroughTheCentreToTheMirroredPoint() {
		player.gameObject.SetActive(false);
		var starts = new Dictionary<GhostFollow, (Vector3 at, int frame)>();
		var paths = new HashSet<string>();
		for (int frame = 0; frame < 3000; frame++) {
			Host.Step();
			foreach (var ghost in Object.FindObjectsOfType<GhostFollow>()) {
				var p = ghost.transform.position;
				if (!starts.TryGetValue(ghost, out var start)) {
					Assert.Equal(boss.position.ToString(), p.ToString());
					starts[ghost] = (p, frame);
					continue;
				}
				// Each path is judged once, 200 frames (4 s) after the ghost is first seen at the
				// boss.
				if (frame - start.frame != 200) continue;
				var s = start.at;
				// Straight ones go along the longer axis and are at the mirrored point after 4 seconds.
				if (p.y == s.y) {
					paths.Add("x");
					Assert.True(Math.Abs(s.x) >= Math.Abs(s.y));
					Assert.Equal(-s.x, p.x, 2);
				} else if (p.x == s.x) {
					paths.Add("y");
					Assert.True(Math.Abs(s.y) > Math.Abs(s.x));
					Assert.Equal(-s.y, p.y, 2);
				} else {
					paths.Add("diagonal");
					// A diagonal ghost has moved 12 toward the centre on x and stays on the line
					// through the origin and its starting point.
					Assert.Equal(s.x - Math.Sign(s.x) * 12, p.x, 2);
					Assert.Equal(s.y / s.x * p.x, p.y, 2);
				}
			}
		}
		Assert.Equal(3, paths.Count);
	}
}
