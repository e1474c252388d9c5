/*
 * A trigger zone that survives scene loads and tweens objects as they pass through it. Objects
 * tagged "Theme" grow to full scale when they enter. Any object that leaves shrinks back to 0.8,
 * and the zone records that object's name.
 */
using UnityEngine;

public class Centre_Thing : MonoBehaviour
{
	Vector3 exitPosition;
	Vector3 enterStartPosition;
	Vector3 enterPosition;
	float offsetX;
	string lastTheme;
	// Use this for initialization
	void Start ()
	{
		DontDestroyOnLoad (this.gameObject);
	}

	public void OnTriggerEnter (Collider other)
	{
		if (other.tag == "Theme") {
			enterStartPosition = other.transform.position;
			enterPosition = other.transform.position;
			// Both positions were just read from the same transform, so offsetX comes out as 0
			// here.
			offsetX = enterPosition.x - enterStartPosition.x;
			lastTheme = other.name;
			Debug.Log(other.name);
			iTween.ScaleTo (other.collider.gameObject, iTween.Hash ("x", 1, "y", 1, "easeType", "easeInOutSine" , "loopType", "none", "delay",0f));

		}
	}

	/// <summary>
	/// There is no tag check on exit, so every collider that leaves the zone is shrunk to 0.8.
	/// </summary>
	public void OnTriggerExit (Collider other)
	{
		exitPosition = other.transform.position;
		lastTheme = other.name;
		Debug.Log(other.name);
		iTween.ScaleTo (other.gameObject, iTween.Hash ("x", 0.8f, "y", 0.8f, "easeType", "easeInOutSine" , "loopType", "none", "delay", 0f));
	}
}
