/*
 * Shared tuning values; levelSpeed stays 0 until Init sets it to 4, which MainLoader does at boot.
 */
using UnityEngine;

public static class UniversalParameters {

	/// <summary>
	/// Lanes and columns sit levelUnit × 2 = 4 units apart.
	/// </summary>
	public const float levelUnit = 2f;
	public const float levelWidth = 3f;
	public const float levelHeight = 3f;

	public const float zCollisionLimit = 0.5f;

	public static float levelSpeed;

	public static void Init () {
		levelSpeed = 4;
	}
}
