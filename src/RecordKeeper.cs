/*
 * All three static methods have empty bodies, so calling them does nothing.
 */
using UnityEngine;

public static class RecordKeeper {
	public static void UpdateLevels() {
	}
	public static void Save() {
		
	}
	public static void Load() {
	}
}
