/*
 * Checks the game through the stub engine: each test gets a fresh scene from Play.Build, drives it
 * with Play.Frame and Play.Set, then reads positions, the score text, the requested level and
 * captured console output. The stub's state is static, so the constructor resets it before every
 * test.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class GameTests {
	private StringWriter output = new();
	private Setup setup;
	private Player player;
	private UnityEngine.UI.Text board;

	/// <summary>
	/// xUnit builds one instance per test, so this reset keeps tests apart.
	/// </summary>
	public GameTests() {
		GameObject.scene.Clear();
		Time.time = 0;
		Time.timeScale = 1;
		Application.loadedLevel = null;
		Console.SetOut(output);
		(setup, player, board) = Play.Build();
	}

	/// <summary>
	/// The prefab is out of the scene list, so only spawned monsters count.
	/// </summary>
	private GameObject[] Monsters() => GameObject.scene.Where(o => o.CompareTag("Monster")).ToArray();

	[Fact]
	public void PlayerMovesByEachKeyAndFallsToTheGround() {
		Play.Frame(KeyCode.W, KeyCode.D);
		Assert.Equal("(0.02, 0.60, 0.02)", player.transform.position.ToString());
		Play.Frame(KeyCode.UpArrow, KeyCode.RightArrow);
		Play.Frame(KeyCode.S, KeyCode.A);
		Play.Frame(KeyCode.S, KeyCode.DownArrow, KeyCode.LeftArrow);
		Assert.Equal("(0.00, 0.00, -0.02)", player.transform.position.ToString());
		Assert.Null(Application.loadedLevel);
	}

	[Fact]
	public void NothingMovesOrScoresWhilePaused() {
		// Frame's deltaTime becomes 0, so Time.time never advances.
		Time.timeScale = 0;
		Play.Frame(KeyCode.W);
		Assert.Equal("(0.00, 1.00, 0.00)", player.transform.position.ToString());
		Assert.Null(board.text);
	}

	[Fact]
	public void PlayerDiesOnlyOnTouchingAMonsterWhenItCan() {
		Play.Frame();
		// Standing on a monster puts it inside the stub's 2-unit reach, so the next Move reports a
		// hit.
		player.transform.position = Monsters()[0].transform.position;
		Play.Set(player, "m_playerCanDie", false);
		Play.Frame();
		Assert.Null(Application.loadedLevel);
		Play.Set(player, "m_playerCanDie", true);
		Play.Frame();
		Assert.Equal("GameOver", Application.loadedLevel);
		Play.Set(player, "m_gameOverSceneName", "");
		Assert.Throws<UnityEngine.Assertions.AssertionException>(() => Play.Frame());
	}

	[Fact]
	public void PlayerKeepsAControllerAlreadySet() {
		var other = new GameObject().AddComponent<CharacterController>();
		Play.Set(player, "m_controller", other);
		player.SendMessage("OnValidate");
		Play.Frame(KeyCode.W);
		Assert.Equal(0.02f, other.transform.position.z);
	}

	[Fact]
	public void SetupSpawnsMonstersAwayFromTheCenter() {
		Play.Set(setup, "m_spawningCenterAnchor", new Transform { position = new Vector3(300, 0, 0) });
		Play.Send("Start");
		Play.Frame();
		Play.Frame();
		Assert.Equal(2, Monsters().Length);
		// Expects one spawn per frame once time is far along: 2 + 100 = 102.
		Time.time = 500;
		for (int i = 0; i < 100; i++) { Play.Frame(); }
		Assert.Equal(102, Monsters().Length);
		foreach (var o in Monsters()) {
			var p = o.transform.position;
			Assert.Equal("Monster", o.name);
			Assert.Equal(1.5f, p.y);
			// Expects each offset from the anchor at x 300 to be 50 to 100 units either way on x
			// and z.
			Assert.All(new[] { p.x - 300, p.z }, v => Assert.True(Math.Abs(v) is >= 50 and <= 100));
		}
	}

	[Fact]
	public void SetupKeepsTheScore() {
		Play.Frame();
		Play.Frame();
		Assert.Equal("Score: 2", board.text);
		Assert.EndsWith("1\n2\n", output.ToString());
	}

	[Fact]
	public void SetupDrawsItsFieldAroundTheAnchor() {
		setup.SendMessage("OnDrawGizmos");
		Play.Set(setup, "m_spawningCenterAnchor", new Transform { position = new Vector3(300, 0, 0) });
		setup.SendMessage("OnDrawGizmos");
		var cube = " sized (200.00, 1.50, 200.00) in RGBA(1, 0, 0, 1)\n";
		Assert.Equal("Wire cube (0.00, 0.00, 0.00)" + cube + "Wire cube (300.00, 0.00, 0.00)" + cube, output.ToString());
	}
}
