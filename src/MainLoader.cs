/*
 * Keeps a screen border across scenes, sets shared parameters and loads the level database, then
 * opens the level map.
 */
using UnityEngine;

public class MainLoader : MonoBehaviour {
	void Start () {
		GameObject border = Instantiate(Resources.Load("Screen Border")) as GameObject;
        DontDestroyOnLoad(border);

		UniversalParameters.Init();
		LevelDatabase.Load();

		Application.LoadLevel("Level Map");
	}
}
