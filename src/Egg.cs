/*
 * One pickable egg in the bonus round. It holds its assigned number, with -1 meaning none, and
 * shows that number on its label on request. Each enable clears the label, resets the number and
 * re-enables the collider so the egg can be tapped again.
 */
using UnityEngine;

public class Egg : MonoBehaviour {

    public int GeneratedNo;
    public tk2dTextMesh lblDisplayNo;
	// Use this for initialization
	void Start () {
        GeneratedNo = 0;
        gameObject.tag = "Egg";
        // The final value is -1, so an egg counts as unnumbered until the listener assigns a
        // number.
        GeneratedNo = -1;
	}
	
	// Update is called once per frame
	void Update () {
	
	}
    void OnEnable()
    {
        
        lblDisplayNo.text = string.Empty;
        GeneratedNo = -1;
        collider.enabled = true; 
    }
    public void DisplayEggNumber()
    {
        lblDisplayNo.text = string.Empty + GeneratedNo; 
    }
}
