/*
 * Flies up at constant speed and shifts among three side and three depth lanes through coroutines
 * sharing isStrafing. Destroy returns it to the last recorded checkpoint; Win speeds it away, then
 * loads the level map.
 */
using UnityEngine;
using System.Collections;

public class ShipBehavior : MonoBehaviour {

	public Material hyperspeedMaterial;
	private Rigidbody2D body;
	private float speed;
	private int xLane, zLane;
	private GameObject checkpoint;
	private bool isStrafing;

	void Start () {
		body = GetComponent<Rigidbody2D>();
		speed = UniversalParameters.levelSpeed;
		xLane = 0;
		zLane = 0;
		isStrafing = false;
		body.velocity = Vector2.up * speed;
	}
	
	void FixedUpdate () {
		float hAxis = Input.GetAxis ("Horizontal");
		float vAxis = Input.GetAxis ("Vertical");

		// Allows moves toward lane 0 or away from it only from lane 0, keeping xLane in -1..1.
		// SideMovement runs to its first yield here, so isStrafing is already true for the
		// vertical check.
		if (hAxis != 0 && !isStrafing && xLane * hAxis <= 0) {
			if (hAxis > 0) { StartCoroutine(SideMovement (xLane + 1)); }
			if (hAxis < 0) { StartCoroutine(SideMovement (xLane - 1)); }
		}

		// Up lowers zLane toward negative z, the upper lane; the sign test keeps zLane in -1..1.
		if (vAxis != 0 && !isStrafing && zLane * vAxis >= 0) {
			if (vAxis > 0) { StartCoroutine(ZMovement (zLane - 1)); }
			if (vAxis < 0) { StartCoroutine(ZMovement (zLane + 1)); }
		}

		GetComponent<SpriteRenderer>().sortingOrder = (int)(-transform.position.z);
	}

	void RecordCheckpoint(GameObject check) {
		checkpoint = check;
	}

	IEnumerator SideMovement(int destLane) {
		isStrafing = true;
		float x0 = transform.position.x;
		// Moves 8 units per second at speed 4 until 4 units are covered, then snaps to the exact
		// lane position to drop overshoot.
		while (Mathf.Abs(transform.position.x - x0) < UniversalParameters.levelUnit * 2) {
			if (xLane < destLane) transform.position += new Vector3(speed*2f*Time.fixedDeltaTime, 0, 0);
			else transform.position -= new Vector3(speed*2f*Time.fixedDeltaTime, 0, 0);
			yield return new WaitForFixedUpdate();
		}
		transform.position = new Vector3(destLane * UniversalParameters.levelUnit * 2, transform.position.y, transform.position.z);
		xLane = destLane;
		isStrafing = false;
	}

	IEnumerator ZMovement(int destLane) {
		isStrafing = true;
		float z0 = transform.position.z;
		while (Mathf.Abs(transform.position.z - z0) < UniversalParameters.levelUnit * 2) {
			if (zLane < destLane) transform.position += new Vector3(0, 0, speed*2f*Time.fixedDeltaTime);
			else transform.position -= new Vector3(0, 0, speed*2f*Time.fixedDeltaTime);
			yield return new WaitForFixedUpdate();
		}
		transform.position = new Vector3(transform.position.x, transform.position.y, destLane * UniversalParameters.levelUnit * 2);
		zLane = destLane;
		isStrafing = false;
	}

	void Collect() {
	}

	void Destroy() {
		xLane = 0;
		zLane = 0;
		isStrafing = false;
		// Stops any lane move in progress so it cannot overwrite the respawn position; velocity is
		// kept, so the run resumes from the checkpoint.
		StopAllCoroutines();
		// Needs a recorded checkpoint, which LevelLoader supplies from the start point.
		transform.position = checkpoint.transform.position;
	}

	IEnumerator Win() {
		Camera.main.SendMessage("Win");
		TrailRenderer trail = gameObject.AddComponent<TrailRenderer>();
		trail.startWidth = 1;
		trail.endWidth = 0;
		trail.time = 0.1f;
		trail.material = hyperspeedMaterial;
		// Blocks lane changes while speeding away.
		isStrafing = true;
		// From speed 4, growing 5% per step takes 52 steps to pass 50.
		while (body.velocity.magnitude < 50f) {
			body.velocity *= 1.05f;
			yield return new WaitForFixedUpdate();
		}
		Application.LoadLevel("Level Map");
	}
}
