/*
 * Keeps the most recently awakened Loader in a static field and loads scenes by name.
 */
using UnityEngine;

public class Loader : MonoBehaviour {

	public static Loader instance;

	void Awake () {
		instance = this;
	}

	public void LoadLevel(string levelName) {
		Application.LoadLevel(levelName);
	}
}
