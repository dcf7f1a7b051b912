/*
 * Gives each checkpoint a horizontal trigger line; the ship crossing it records that checkpoint as
 * its respawn point or, at the end point, receives Win. LevelLoader marks the start and end points
 * through messages.
 */
using UnityEngine;

public class CheckpointBehavior : MonoBehaviour {

	private bool isStart, isEnd;

	void Start () {
		EdgeCollider2D col = gameObject.AddComponent<EdgeCollider2D>();
		col.isTrigger = true;
		// The line spans x -4.5 to 4.5, covering the ship's lane positions -4, 0 and 4.
		col.points = new Vector2[] {
			new Vector2(-4.5f, 0),
			new Vector2(4.5f, 0)
		};
	}

	void OnTriggerEnter2D(Collider2D other) {
		if (other.gameObject.CompareTag("Ship")) {
			if (isEnd) {
				other.gameObject.SendMessage("Win");
			} else {
				other.gameObject.SendMessage("RecordCheckpoint", this.gameObject);
			}
		}
	}

	void SetStartPoint(){
		isStart = true;
		gameObject.name = "START";
		foreach (Transform child in transform) {
			// Every direct child needs a SpriteRenderer, or this throws.
			child.GetComponent<SpriteRenderer>().color = Color.red + Color.gray;
		}
	}

	void SetEndPoint(){
		isEnd = true;
		gameObject.name = "END";
		foreach (Transform child in transform) {
			child.GetComponent<SpriteRenderer>().color = Color.green + Color.gray;
		}
	}
}
