// The start: builds the scene and fills its fields as the editor would, then plays it as the engine.
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public static class Play {
	/// <summary>
	/// Writes a non-public instance field by reflection, as the editor fills serialized fields; a
	/// name with no such field on the runtime type makes GetField return null and the call throw.
	/// </summary>
	public static void Set(object target, string field, object value) =>
		target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(target, value);

	public static (Setup, Player, Text) Build() {
		var prefab = new GameObject { tag = "Monster" }.AddComponent<Monster>();
		// The prefab leaves the scene list, so Send never reaches it and tag counts skip it.
		GameObject.scene.Remove(prefab.gameObject);
		var setup = new GameObject().AddComponent<Setup>();
		var board = new Text();
		Set(setup, "m_monsterPrefab", prefab);
		Set(setup, "scoreBoard", board);
		var body = new GameObject();
		body.AddComponent<CharacterController>();
		var player = body.AddComponent<Player>();
		// Sent by hand, as the editor does on adding a component, with the controller already on
		// the object.
		player.SendMessage("Reset");
		Set(player, "m_gameOverSceneName", "GameOver");
		player.transform.position = new Vector3(0, 1, 0);
		return (setup, player, board);
	}

	public static void Send(string message) {
		// Iterates a copy, since handlers may create objects and grow the list mid-loop.
		foreach (var o in GameObject.scene.ToArray()) o.SendMessage(message);
	}

	public static void Frame(params KeyCode[] keys) {
		Input.held = keys.ToHashSet();
		// At timeScale 1 each frame is 0.02 s; at 0, time stands still.
		Time.deltaTime = 0.02f * Time.timeScale;
		Time.time += Time.deltaTime;
		Send("Update");
	}

	public static void Main() {
		var (setup, player, board) = Build();
		setup.SendMessage("OnDrawGizmos");
		// Taken before Start, so objects made from Start on print after the first frame.
		int seen = GameObject.scene.Count;
		Send("Start");
		string line;
		while (Application.loadedLevel == null && (line = Console.ReadLine()) != null) {
			var words = line.Split(' ');
			Frame(Enum.GetValues<KeyCode>().Where(k => words.Contains(k.ToString())).ToArray());
			foreach (var o in GameObject.scene.Skip(seen)) Console.WriteLine($"{o.name} at {o.transform.position}");
			seen = GameObject.scene.Count;
			Console.WriteLine($"{board.text}, player at {player.transform.position}");
		}
	}
}
