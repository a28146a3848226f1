/*
 * Drives scenes through the Game, Host and Program helpers and checks player selection, walking,
 * jumping and the camera by inspecting the objects found in the scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using Object = UnityEngine.Object;

public class PlayerTests {
	/// <summary>
	/// xUnit creates a new instance for each test, so Reset runs before every test.
	/// </summary>
	public PlayerTests() { Game.Reset(); }

	[Fact]
	public void ClickingAButtonKeepsOneHandlerThatCreatesThatCharacterOnEveryLoadButPlayerSelect() {
		SceneManager.LoadScene("PlayerSelect");
		Host.Step();
		Assert.Empty(Object.FindObjectsOfType<Player>());
		// Clicking "1" must switch to MainScene and store index 1 in the handler.
		Program.Click("1");
		Host.Step();
		Assert.Equal("MainScene", SceneManager.GetActiveScene().name);
		Assert.Equal(1, PlayerHandler.instance.CharIndex);
		// Reloading MainScene checks that the handler stays a single instance and spawns exactly
		// one Snowman clone.
		SceneManager.LoadScene("MainScene");
		Host.Step();
		Assert.Equal("Snowman(Clone)", Assert.Single(Object.FindObjectsOfType<Player>()).name);
		Assert.Single(Object.FindObjectsOfType<PlayerHandler>());
	}

	[Fact]
	public void WalkingMovesThePlayerSetsWalkAndFacesTheWayItGoes() {
		var player = Game.Enter("MainScene");
		var anim = player.GetComponent<Animator>();
		var sr = player.GetComponent<SpriteRenderer>();
		Host.Press("left");
		Host.Run(0.5f);
		Assert.Equal(-2.5f, player.transform.position.x, 3);
		Assert.True(anim.GetBool("Walk"));
		Assert.True(sr.flipX);
		Host.Release("left");
		Host.Step();
		Assert.False(anim.GetBool("Walk"));
		// Releasing clears Walk but keeps flipX, so the player still faces its last direction.
		Assert.True(sr.flipX);
		Program.Play("right");
		Assert.Equal(2.4f, player.transform.position.x, 3);
		Assert.False(sr.flipX);
	}

	[Fact]
	public void SpaceJumpsOnceUntilGroundAndASecondTimeInTheAirOnlyAfterLevel1() {
		var player = Game.Enter("MainScene");
		Program.Play("space");
		Assert.True(player.transform.position.y > 2);
		// This press comes before landing, so no jump is expected and y returns to 0.
		Program.Play("space");
		Assert.Equal(0, player.transform.position.y, 3);
		Program.Play("space");
		Assert.True(player.transform.position.y > 2);
		Program.Play();

		// Once level1Complete is set, the second press in the air must jump again and the third
		// must not.
		PlayerHandler.level1Complete = true;
		Program.Play("space");
		Program.Play("space");
		Assert.True(player.transform.position.y > 2);
		Program.Play("space");
		Assert.Equal(0, player.transform.position.y, 3);
	}

	[Fact]
	public void CameraFollowsThePlayerOnXAndYKeepsItsZAndOnlyTheFirstAudioListenerStays() {
		var kept = new GameObject("Listener");
		kept.AddComponent<AudioListener>();
		// This listener survives the load, so the test expects only it to remain.
		Object.DontDestroyOnLoad(kept);
		var player = Game.Enter("MainScene");
		Program.Play("right", "space");
		var camera = Object.FindObjectsOfType<CameraFollow>()[0].transform.position;
		Assert.Equal(player.transform.position.x, camera.x);
		Assert.Equal(player.transform.position.y, camera.y);
		Assert.Equal(-10, camera.z);
		Assert.Same(kept.GetComponent<AudioListener>(), Assert.Single(Object.FindObjectsOfType<AudioListener>()));
	}
}
