// The start of the game. It does the engine's part that Unity and its editor assets do for these
// scripts, in the stand-in engine (stubs/UnityEngine): it names the layers, registers the prefabs
// and scenes that the scripts load, loads "Main" and turns a player's commands into frames.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

public class Game {

	public Game () {
		LayerMask.layerNames = new string[] { "Default", "Upper Lane", "Middle Lane", "Lower Lane" };
		Resources.AddPrefab("Screen Border", new GameObject("Screen Border"));
		GameObject ship = Body("Rust Ship");
		ship.tag = "Ship";
		ship.AddComponent<ShipBehavior>().hyperspeedMaterial = new Material();
		Resources.AddPrefab("Prefabs/Rust Ship", ship);
		GameObject checkpoint = new GameObject("Checkpoint");
		checkpoint.AddComponent<CheckpointBehavior>();
		for (int i = 0; i < 2; i++) {
			Child("line_" + i, checkpoint);
		}
		Resources.AddPrefab("Prefabs/Checkpoint", checkpoint);
		GameObject meteor = Body("Meteor");
		meteor.AddComponent<MeteorBehavior>();
		Resources.AddPrefab("Prefabs/Meteor", meteor);
		GameObject piece = Body("Piece");
		piece.AddComponent<CollectableBehavior>();
		Resources.AddPrefab("Prefabs/Piece", piece);

		Application.AddScene("Main", () => new GameObject("Main").AddComponent<MainLoader>());
		Application.AddScene("Level Map", BuildLevelMap);
		Application.AddScene("Space Run", BuildSpaceRun);
		Application.LoadLevel("Main");
		// Builds Main, starts MainLoader, which opens the Level Map, and starts the map's markers.
		for (int i = 0; i < 3; i++) {
			Application.RunFrame();
		}
	}

	static GameObject Body (string name) {
		GameObject body = new GameObject(name);
		body.AddComponent<Rigidbody2D>();
		body.AddComponent<SpriteRenderer>();
		body.AddComponent<CircleCollider2D>().isTrigger = true;
		return body;
	}

	static void Child (string name, GameObject parent) {
		GameObject child = new GameObject(name);
		child.AddComponent<SpriteRenderer>();
		child.transform.parent = parent.transform;
	}

	static void BuildLevelMap () {
		new GameObject("Level Name Label").AddComponent<Text>().text = string.Empty;
		foreach (LevelDatabase.Level level in LevelDatabase.levels) {
			GameObject marker = new GameObject("Marker " + level.ID);
			marker.AddComponent<LevelMarkerBehavior>().levelID = level.ID;
			for (int i = 0; i < 3; i++) {
				Child("star_" + i, marker);
			}
		}
	}

	static void BuildSpaceRun () {
		GameObject main = new GameObject("Main Camera") { tag = "MainCamera" };
		main.AddComponent<Camera>();
		CameraControl control = main.AddComponent<CameraControl>();
		control.topCam = LaneCamera("Upper Lane");
		control.midCam = LaneCamera("Middle Lane");
		control.lowCam = LaneCamera("Lower Lane");
		new GameObject("Level Loader").AddComponent<LevelLoader>();
	}

	static Camera LaneCamera (string lane) {
		RawImage image = new GameObject(lane + " Image").AddComponent<RawImage>();
		image.texture = new RenderTexture();
		GameObject cam = new GameObject(lane + " Camera");
		cam.AddComponent<CameraFocusBehavior>().renderLane = image;
		return cam.AddComponent<Camera>();
	}

	/// <summary>
	/// Runs one command of the player: hover, leave or click ID; left, right, up or down (that key
	/// held for one frame); wait SECONDS. Returns what the screen shows afterwards.
	/// </summary>
	public string Run (string command) {
		string[] words = command.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		string[] mouse = { "hover", "leave", "click" }, keys = { "left", "right", "down", "up" };
		float seconds = 0;
		if (words.Length == 2 && mouse.Contains(words[0])) {
			LevelMarkerBehavior marker = Object.FindObjectsOfType<LevelMarkerBehavior>().FirstOrDefault(m => m.levelID == words[1]);
			if (marker == null) return "no level marker " + words[1];
			marker.SendMessage(new string[] { "OnMouseEnter", "OnMouseExit", "OnMouseDown" }[Array.IndexOf(mouse, words[0])]);
		} else if (words.Length == 1 && keys.Contains(words[0])) {
			int key = Array.IndexOf(keys, words[0]);
			Input.SetAxis(key < 2 ? "Horizontal" : "Vertical", key % 2 == 0 ? -1 : 1);
		} else if (words.Length != 2 || words[0] != "wait" || !float.TryParse(words[1], out seconds)) {
			return "unknown command: " + command;
		}
		string scene = Application.loadedLevelName;
		int frames = Math.Max(1, (int)Math.Round(seconds / Time.fixedDeltaTime));
		for (int frame = 0; frame < frames; frame++) {
			Application.RunFrame();
			Input.SetAxis("Horizontal", 0);
			Input.SetAxis("Vertical", 0);
		}
		// A scene loaded at the end of the last frame shows once its objects have started.
		if (Application.loadedLevelName != scene) Application.RunFrame();
		return Status();
	}

	public string Status () {
		string scene = Application.loadedLevelName;
		Text label = Object.FindObjectsOfType<Text>().FirstOrDefault(t => t.name == "Level Name Label");
		ShipBehavior ship = Object.FindObjectsOfType<ShipBehavior>().FirstOrDefault();
		if (label != null) return string.Format("{0}: label \"{1}\"", scene, label.text);
		if (ship == null) return scene;
		return string.Format("{0}: ship {1} speed {2:0.0}, pieces {3}, meteors {4}, fov {5:0.0}", scene, ship.transform.position,
			ship.GetComponent<Rigidbody2D>().velocity.magnitude, Object.FindObjectsOfType<CollectableBehavior>().Length,
			Object.FindObjectsOfType<MeteorBehavior>().Length, Camera.main.fieldOfView);
	}
}

static class Program {

	static void Main () {
		Game game = new Game();
		Console.WriteLine(game.Status());
		for (string line; (line = Console.ReadLine()) != null; ) {
			Console.WriteLine(game.Run(line));
		}
	}
}
