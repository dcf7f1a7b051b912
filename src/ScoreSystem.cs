/*
 * Init adds one LevelStats per level ID, so LevelDatabase.Load must run first; repeated IDs
 * overwrite.
 */
using UnityEngine;
using System.Collections;

public static class ScoreSystem {
	public static void Init () {
		foreach(LevelDatabase.Level level in LevelDatabase.levels){
			levels[level.ID] = new LevelStats();
		}
	}

	public static Hashtable levels = new Hashtable();
	private class LevelStats {
		private float bestCompletion;
		private int bestTries;
	}
}
