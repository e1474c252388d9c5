using UnityEngine;

public class Centre_Thing : MonoBehaviour
{
	Vector3 he;
	Vector3 she1;
	Vector3 she;
	float cx;
	string just_theme;
	// Use this for initialization
	void Start ()
	{
		DontDestroyOnLoad (this.gameObject);
	}

	/// <summary>
	/// Theme-tagged objects grow to full scale while inside this trigger; any object leaving
	/// shrinks to 0.8, highlighting the centred theme.
	/// </summary>
	public void OnTriggerEnter (Collider ting)
	{
		if (ting.tag == "Theme") {
			she1 = ting.transform.position;
			she = ting.transform.position;
			cx = she.x - she1.x;
			just_theme = ting.name;
			Debug.Log(ting.name);
			iTween.ScaleTo (ting.collider.gameObject, iTween.Hash ("x", 1, "y", 1, "easeType", "easeInOutSine" , "loopType", "none", "delay",0f));

		}
	}

	public void OnTriggerExit (Collider ting1)
	{
		he = ting1.transform.position;
		just_theme = ting1.name;
		Debug.Log(ting1.name);
		iTween.ScaleTo (ting1.gameObject, iTween.Hash ("x", 0.8f, "y", 0.8f, "easeType", "easeInOutSine" , "loopType", "none", "delay", 0f));
	}
}
