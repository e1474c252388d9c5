/*
 * Moves an object at startup either into a screen corner or beside another object's collider.
 * Start reads the screen size and this object's box collider size, checking 2D before 3D, turns
 * the collider into a trigger and chooses a placement from objectPosition. Corner placements
 * happen at once, while side placements wait one second through Invoke before reading
 * targetObject's position. Without a box collider, nothing is placed.
 */
using UnityEngine;

public class PlaceObject : MonoBehaviour {

	public enum OBJECT_POSITION {
		/// <summary>
		/// Values start at 1. BELOW_SIDE has no branch in Start, so it only logs the "specify
		/// position" message.
		/// </summary>
		BOTTOM_LEFT = 1,
		BOTTOM_RIGHT,
		TOP_LEFT,
		TOP_RIGHT,
		RIGHT_SIDE,
		LEFT_SIDE,
		BELOW_SIDE,
		ABOVE_SIDE
	};

	private Vector3 position;
	public OBJECT_POSITION objectPosition = OBJECT_POSITION.BOTTOM_LEFT;

	private float screenWidth;
	private float screenHeight;
	
	private float colliderXSize;
	private float colliderYSize;

	public GameObject targetObject;
	private Vector3 targetPosition;
	
	void Start() {

		screenWidth = Screen.width;
		screenHeight = Screen.height;

		if (GetComponent<BoxCollider2D>() != null) {
			colliderXSize = GetComponent<BoxCollider2D>().size.x;
			colliderYSize = GetComponent<BoxCollider2D>().size.y;
			GetComponent<BoxCollider2D>().isTrigger = true;
		} else if (GetComponent<BoxCollider>() != null) {
			colliderXSize = GetComponent<BoxCollider>().size.x;
			colliderYSize = GetComponent<BoxCollider>().size.y;
			GetComponent<BoxCollider>().isTrigger = true;
		} else {
			Debug.Log ("no collider attached in " + transform.name);
			return;
		}

		// The screen-space depth of the current position is kept, so converting a screen corner
		// back to world space keeps the object at the same distance from the camera.
		position = Camera.main.WorldToScreenPoint (transform.position);
		
		if (objectPosition == OBJECT_POSITION.BOTTOM_LEFT) {
			placeAtBottomLeft();
		} else if (objectPosition == OBJECT_POSITION.BOTTOM_RIGHT) {
			placeAtBottomRight();
		} else if (objectPosition == OBJECT_POSITION.TOP_LEFT) {
			placeAtTopLeft();
		} else if (objectPosition == OBJECT_POSITION.TOP_RIGHT) {
			placeAtTopRight();
		} else if (objectPosition == OBJECT_POSITION.RIGHT_SIDE) {
			placeAtRightSide();
		} else if (objectPosition == OBJECT_POSITION.ABOVE_SIDE) {
			placeAtAboveSide();
		} else if (objectPosition == OBJECT_POSITION.LEFT_SIDE) {
			placeAtLeftSide();
		} else {
			Debug.Log ("specify position for " + transform.name);
		}
	}

	private void placeAtTopLeft() {
		
		// Screen point (0, screenHeight) is the top-left corner. Moving right and down by half the
		// collider size puts the collider's edges on the screen edges; e.g. a 2 by 1 collider's
		// centre ends 1 unit right of and 0.5 below the corner.
		transform.position = Camera.main.ScreenToWorldPoint (new Vector3 (0, screenHeight, position.z));
		transform.position = new Vector3 (transform.position.x + (colliderXSize/2), transform.position.y - (colliderYSize/2), transform.position.z);

	}

	private void placeAtTopRight() {
		
		transform.position = Camera.main.ScreenToWorldPoint (new Vector3 (screenWidth, screenHeight, position.z));
		transform.position = new Vector3 (transform.position.x - (colliderXSize/2), transform.position.y - (colliderYSize/2), transform.position.z);
	}
		
	private void placeAtBottomLeft() {
		
		// Bottom-left uses screen point (0, 0), so both offsets are positive.
		transform.position = Camera.main.ScreenToWorldPoint (new Vector3 (0, 0, position.z));
		transform.position = new Vector3 (transform.position.x + (colliderXSize/2), transform.position.y + (colliderYSize/2), transform.position.z);
	}
		
	private void placeAtBottomRight() {
		
		transform.position = Camera.main.ScreenToWorldPoint (new Vector3 (screenWidth, 0, position.z));
		transform.position = new Vector3 (transform.position.x - (colliderXSize/2), transform.position.y + (colliderYSize/2), transform.position.z);
	}

	private void placeAtRightSide() {
		if (targetObject != null) {
			// Placement runs one second later and reads the target's position at that time, not at
			// Start; the string must match the method name placeAtRightSide_Late.
			Invoke ("placeAtRightSide_Late", 1);
		}else {
			Debug.Log ("specify target object for "+transform.name);
		}
	}

	private void placeAtRightSide_Late() {
		float targetObjectX = 0;
		float targetObjectY = 0;

		// A target without a box collider counts as zero size, so the object ends up offset from
		// the target's centre only by its own half width.
		if (targetObject.GetComponent<BoxCollider2D>() != null) {
			targetObjectX = targetObject.GetComponent<BoxCollider2D>().size.x;
			targetObjectY = targetObject.GetComponent<BoxCollider2D>().size.y;
		} else if (targetObject.GetComponent<BoxCollider>() != null) {
			targetObjectX = targetObject.GetComponent<BoxCollider>().size.x;
			targetObjectY = targetObject.GetComponent<BoxCollider>().size.y;
		} else {
			Debug.Log ("target object of "+transform.name+"Dont have collider");
		}

		// Right side: x is target x plus target half width plus own half width. E.g. a target at 2
		// with width 4 and an own width of 2 gives 5. y matches the target and z is set to 0.
		targetPosition = new Vector3 (targetObject.transform.position.x + (targetObjectX / 2) + (colliderXSize / 2), targetObject.transform.position.y, 0);
		transform.position = targetPosition;
	}


	private void placeAtLeftSide() {
		if (targetObject != null) {
						Invoke ("placeAtLeftSide_Late", 1);
				} else {
						Debug.Log ("specify target object for " + transform.name);
				}
	}
	
	private void placeAtLeftSide_Late() {
				float targetObjectX = 0;
				float targetObjectY = 0;
		
				if (targetObject.GetComponent<BoxCollider2D> () != null) {
						targetObjectX = targetObject.GetComponent<BoxCollider2D> ().size.x;
						targetObjectY = targetObject.GetComponent<BoxCollider2D> ().size.y;
				} else if (targetObject.GetComponent<BoxCollider> () != null) {
						targetObjectX = targetObject.GetComponent<BoxCollider> ().size.x;
						targetObjectY = targetObject.GetComponent<BoxCollider> ().size.y;
				} else {
						Debug.Log ("target object of " + transform.name + "Dont have collider");
				}
		
				// Left side mirrors the right by subtracting both half widths: a target at 2 with
				// width 4 and an own width of 2 gives -1.
				targetPosition = new Vector3 (targetObject.transform.position.x - (targetObjectX / 2) - (colliderXSize / 2), targetObject.transform.position.y, 0);
				transform.position = targetPosition;
		}
	
	
	private void placeAtAboveSide() {
		if (targetObject != null) {
						Invoke ("placeAtAboveSide_Late", 1);
				} else {
						Debug.Log ("specify target object for " + transform.name);
				}
	}
	
	private void placeAtAboveSide_Late() {
				float targetObjectX = 0;
				float targetObjectY = 0;
		
				if (targetObject.GetComponent<BoxCollider2D> () != null) {
						targetObjectX = targetObject.GetComponent<BoxCollider2D> ().size.x;
						targetObjectY = targetObject.GetComponent<BoxCollider2D> ().size.y;
				} else if (targetObject.GetComponent<BoxCollider> () != null) {
						targetObjectX = targetObject.GetComponent<BoxCollider> ().size.x;
						targetObjectY = targetObject.GetComponent<BoxCollider> ().size.y;
				} else {
						Debug.Log ("target object of " + transform.name + "Dont have collider");
				}
		
				// Above: x matches the target and y adds both half heights, so the two colliders
				// meet edge to edge.
				targetPosition = new Vector3 (targetObject.transform.position.x, targetObject.transform.position.y + (targetObjectY / 2) + (colliderYSize / 2), 0);
				transform.position = targetPosition;
		}
}
