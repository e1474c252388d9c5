using UnityEngine;
using System.Collections;

/// <summary>
/// Every 0.2 seconds toggles the sprite between fully transparent and opaque white, restarting
/// itself by name until the object is disabled.
/// </summary>
public class BlinkLineEffect : MonoBehaviour
{
    /// <summary>
    /// Each line's own, so lines that win together blink side by side.
    /// </summary>
    public bool isBlink=false;

	// Use this for initialization
	void Start () {

        StartCoroutine("BlinkLine");
	}
	
	// Update is called once per frame
	void Update () {
	

	}
    IEnumerator BlinkLine()
    {
        yield return new WaitForSeconds(0.2f);
        if (!isBlink)
        {
            isBlink = true;
            gameObject.GetComponent<SpriteRenderer>().color = new Color(1.0f, 1.0f, 1.0f, 0.0f);
            StartCoroutine("BlinkLine");
        }
        else
        {
            isBlink = false;
            gameObject.GetComponent<SpriteRenderer>().color = new Color(1.0f, 1.0f, 1.0f, 1.0f);
            StartCoroutine("BlinkLine");
        }
    }
}
