/*
 * Keeps the main camera and three lane cameras trailing the ship that FollowShip registers, and
 * each frame gives every lane camera a focus from the ship's depth. Win stops the following and
 * widens Camera.main's view.
 */
using UnityEngine;
using System.Collections;

public class CameraControl : MonoBehaviour {

	private Transform toFollow;
	private Camera mainCam;
	public Camera topCam, midCam, lowCam;
	public float viewHeight = 8, zDistance = 6;

	void Start () {
		mainCam = GetComponent<Camera>();
		mainCam.orthographicSize = viewHeight;
	}

	void Update () {
		if (toFollow != null) {
			// x is pinned at 0, so sideways lane changes never move the view.
			transform.position = new Vector3(0, toFollow.position.y, toFollow.position.z - zDistance);
			topCam.transform.position = this.transform.position;
			midCam.transform.position = this.transform.position;
			lowCam.transform.position = this.transform.position;
		}
		// pz is the ship's depth negated; each lane camera gets a focus offset by the spacing
		// between depth lanes.
		float pz = (toFollow != null) ? -toFollow.position.z : 0;
		mainCam.depth = -pz;
		// Example: ship in the lower lane at z 4 gives pz -4, so low gets 0, mid -4, top -8.
		midCam.SendMessage("SetFocus", pz);
		topCam.SendMessage("SetFocus", pz - UniversalParameters.levelUnit * 2);
		lowCam.SendMessage("SetFocus", pz + UniversalParameters.levelUnit * 2);
	}

	void FollowShip(GameObject ship) {
		toFollow = ship.transform;
	}

	IEnumerator Win() {
		toFollow = null;
		while (true) {
			// Grows by 0.5% every physics step with no upper bound.
			Camera.main.fieldOfView *= 1.005f;
			yield return new WaitForFixedUpdate();
		}
	}

}
