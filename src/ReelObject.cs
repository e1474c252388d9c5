using UnityEngine;

/// <summary>
/// A symbol on a reel. While spinning it moves down by objectSpeed each frame; at the destroy
/// position its reel makes a new symbol at the top and this one is destroyed.
/// </summary>
public class ReelObject : MonoBehaviour {

	public bool isSpin;
	public float objectSpeed;
	// The symbol's row in PointManager.objectPoints.
	public int objectType;
	public Vector3 objDestroyPosition;

	void Update () {
		if (!isSpin)
			return;

		transform.position -= new Vector3(0, objectSpeed, 0);
		if (transform.position.y <= objDestroyPosition.y)
		{
			transform.parent.GetComponent<Reel>().GenerateObjectWhenDestroyObject(gameObject);
			Destroy(gameObject);
		}
	}
}
