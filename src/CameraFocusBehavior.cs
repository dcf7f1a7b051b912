/*
 * Renders this camera into the RawImage's texture and scales size and tint by the focus
 * CameraControl sends, so the lane at focus 0 shows at base size in plain white.
 */
using UnityEngine;
using UnityEngine.UI;

public class CameraFocusBehavior : MonoBehaviour {

	private Camera cam;
	private float focus;

	public RawImage renderLane;
	public float viewHeight = 8, scaleFactor = 1f;

	void Start () {
		cam = GetComponent<Camera>();
		cam.targetTexture = renderLane.texture as RenderTexture;
	}

	void Update () {
		// Example: viewHeight 8, scaleFactor 1, focus 4 gives size 10.
		cam.orthographicSize = viewHeight + (focus / 2f) * scaleFactor;
		if (focus == 0) {
			renderLane.color = Color.white;
		} else if (focus > 0) {
			// Positive focus fades alpha only (4 gives 0.5); negative focus scales every channel,
			// alpha included (-4 gives 0.5 each).
			renderLane.color = new Color(1, 1, 1, 2f / focus);
		} else if (focus < 0) {
			renderLane.color = Color.white * (2f / -focus);
		}
	}

	void OnPreRender () {
	}

	void SetFocus(float f) {
		focus = f;
	}
}
