/*
 * A spinning pickup that removes itself and sends Collect when the ship overlaps it in the same
 * depth lane.
 */
using UnityEngine;

public class CollectableBehavior : MonoBehaviour {

	void Start () {
		GetComponent<Rigidbody2D>().angularVelocity = 180;
	}

	void OnTriggerStay2D(Collider2D other) {
		if (other.gameObject.CompareTag("Ship")) {
			// 2D triggers ignore z, so this gap test keeps lanes 4 units apart from touching.
			if (Mathf.Abs(other.transform.position.z - transform.position.z) <= UniversalParameters.zCollisionLimit) {
				Destroy(gameObject);
				other.gameObject.SendMessage("Collect");
			}
		}
	}

	void Update () {
	
	}
}
