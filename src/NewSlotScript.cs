using UnityEngine;

/// <summary>
/// Empty behaviour with no effect on play.
/// </summary>
public class NewSlotScript : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
