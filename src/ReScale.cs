/*
 * At start, clamps the object's x scale between the min and max fields, applies it to x and y with
 * z at 1, then restores the parent.
 */
using UnityEngine;

public class ReScale : MonoBehaviour {
	
	Transform myParent;
	[HideInInspector]
	public float myMaxScale;
	[HideInInspector]
	public float myMinScale;
	void Start () {

		myParent = transform.parent;
		// Detaching keeps the world transform, so the local scale read next is the world scale
		// rather than the scale relative to the parent.
		transform.parent = null;
		 
		float scale = transform.localScale.x;
		if(scale > myMaxScale)
		{
			scale = myMaxScale;
		}
		else if( scale < myMinScale)
		{
			scale = myMinScale;
		}
		transform.localScale = new Vector3(scale,scale,1);

		transform.parent = myParent;
		   
	}
	 
	// Update is called once per frame
	void Update () {
	
	}
}
