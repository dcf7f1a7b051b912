/*
 * Both fade methods return null instead of an iterator that yields.
 */
using UnityEngine;
using System.Collections;

public static class UIEffects {

	static IEnumerator FadeIn() {
		return null;
	}

	static IEnumerator FadeOut() {
		return null;
	}
}
