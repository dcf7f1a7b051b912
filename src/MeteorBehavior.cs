/*
 * Obstacle with a random start angle and slow spin that sends Destroy to the ship when they
 * overlap in the same depth lane.
 */
using UnityEngine;

public class MeteorBehavior : MonoBehaviour {

	void Start ()
    {
        transform.Rotate(Vector3.back, Random.Range(0, 360));
        GetComponent<Rigidbody2D>().angularVelocity = Random.Range(-1f, 1f);
        // Sorting order follows z, e.g. -4 for upper-lane meteors.
        GetComponent<SpriteRenderer>().sortingOrder = (int)transform.position.z;
	}

	void OnTriggerStay2D(Collider2D other) {
		if (other.gameObject.CompareTag("Ship")) {
			if (Mathf.Abs(other.transform.position.z - transform.position.z) <= UniversalParameters.zCollisionLimit) {
				other.gameObject.SendMessage("Destroy");
			}
		}
	}

	void Update () {
	
	}
}
