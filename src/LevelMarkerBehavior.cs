/*
 * A clickable level-map star: Start finds the level matching levelID and tints three star sprites
 * from its sector color, hovering shows the level name in the label, and a click selects the level
 * and loads the Space Run scene.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelMarkerBehavior : MonoBehaviour {

	public string levelID;

	private Transform backStar, frontStar, shineStar;

	private LevelDatabase.Level levelInfo;

	private Text levelNameLabel;

	void Start () {
		foreach (Text txt in FindObjectsOfType<Text>()) {
			if (txt.name == "Level Name Label") {
				levelNameLabel = txt;
				break;
			}
		}
		backStar = transform.FindChild("star_0");
		frontStar = transform.FindChild("star_2");
		shineStar = transform.FindChild("star_1");
		foreach (LevelDatabase.Level level in LevelDatabase.levels) {
			if (level.ID == levelID) {
				levelInfo = level;
				backStar.GetComponent<SpriteRenderer>().color = level.sector.color;
				// Alpha works out to 1 + 1 − 1.5 = 0.5 here and 1 + 2 − 2.75 = 0.25 for the shine
				// star.
				frontStar.GetComponent<SpriteRenderer>().color = level.sector.color + Color.gray - new Color(0,0,0,1.5f);
				shineStar.GetComponent<SpriteRenderer>().color = level.sector.color + Color.gray*2 - new Color(0,0,0,2.75f);
				Debug.Log(shineStar.GetComponent<SpriteRenderer>().color);
				break;
			}
		}
	}
	
	void FixedUpdate () {
		// Degrees per second: back 1, front -90, shine 45.
		backStar.Rotate(Vector3.forward, Time.fixedDeltaTime);
		frontStar.Rotate(Vector3.forward, -Time.fixedDeltaTime*90f);
		shineStar.Rotate(Vector3.forward, Time.fixedDeltaTime*45f);
	}

	void OnMouseDown() {
		// Sets LevelDatabase.current, which LevelLoader reads to build the run.
		LevelDatabase.Choose(levelID);
		Application.LoadLevel("Space Run");
	}

	void OnMouseEnter() {
		if (levelNameLabel != null) {
			levelNameLabel.text = levelInfo.name;
		}
	}
	void OnMouseExit() {
		if (levelNameLabel != null) {
			levelNameLabel.text = string.Empty;
		}
	}
}
