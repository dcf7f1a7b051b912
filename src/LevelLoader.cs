/*
 * Spawns the ship and turns each command string of LevelDatabase.current's layout into
 * checkpoints, meteors and collectables. Rows map to y = row × 2, columns to x = (column − 1) × 4
 * and depth lanes to z = lane × 4, matching the ship's 4-unit lane spacing.
 */
using UnityEngine;
using System.Collections;

public class LevelLoader : MonoBehaviour {

	private static Hashtable prefabs;
	/// <summary>
	/// Keys are boxed floats matched against the parsed depth field, so only -1, 0 and 1 find a
	/// layer name.
	/// </summary>
	private static Hashtable layerTable = new Hashtable()
					{
						{ 1f, "Lower Lane" },
						{ 0f, "Middle Lane" },
						{ -1f, "Upper Lane" }
					};

	void Start () {
		prefabs = new Hashtable()
					{
						{ "SHIP", Resources.Load<GameObject>("Prefabs/Rust Ship") },
						{ "CHECKPOINT", Resources.Load<GameObject>("Prefabs/Checkpoint") },
						{ "METEOR", Resources.Load<GameObject>("Prefabs/Meteor") },
						{ "COLLECTABLE", Resources.Load<GameObject>("Prefabs/Piece") }
					};

		LevelDatabase.Level level = LevelDatabase.current;

		GameObject ship = Instantiate((GameObject)prefabs["SHIP"], Vector3.zero, Quaternion.identity) as GameObject;
		ship.name = "Player Ship";
		// The main camera trails this ship from here on.
		Camera.main.SendMessage("FollowShip", ship);

		foreach (string line in level.levelLayout) {
			string[] fieldList = line.Split(new char[] { ' ' });
			if (fieldList[0] == "START" || fieldList[0] == "END" || fieldList[0] == "CHECK") {
				GameObject check = Instantiate((GameObject)prefabs["CHECKPOINT"], new Vector3(0, float.Parse(fieldList[1]) * 2, 0), Quaternion.identity) as GameObject;
				if (fieldList[0] == "START") {
					// The start checkpoint becomes the ship's first respawn point.
					ship.SendMessage("RecordCheckpoint", check);
					check.SendMessage("SetStartPoint");
				}
				if (fieldList[0] == "END") {
					check.SendMessage("SetEndPoint");
				}
			}
			if (fieldList[0] == "ROCK") {
				// Example: "ROCK 2.0 4.0 -1.0" lands at (4, 8, -4) on the Upper Lane layer.
				GameObject rock = Instantiate((GameObject)prefabs["METEOR"], new Vector3((float.Parse(fieldList[1]) - 1f) * UniversalParameters.levelUnit * 2, float.Parse(fieldList[2]) * 2, float.Parse(fieldList[3]) * UniversalParameters.levelUnit * 2), Quaternion.identity) as GameObject;
				rock.layer = LayerMask.NameToLayer((string)layerTable[float.Parse(fieldList[3])]);
			}
			if (fieldList[0] == "TOKEN") {
				GameObject col = Instantiate((GameObject)prefabs["COLLECTABLE"], new Vector3((float.Parse(fieldList[1]) - 1f) * UniversalParameters.levelUnit * 2, float.Parse(fieldList[2]) * 2, float.Parse(fieldList[3]) * UniversalParameters.levelUnit * 2), Quaternion.identity) as GameObject;
				col.layer = LayerMask.NameToLayer((string)layerTable[float.Parse(fieldList[3])]);
			}
		}
	}
}
