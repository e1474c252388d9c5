/*
 * Keeps an editor-assigned list of reel sprites and runs AssignReelSprites each time the component
 * is enabled.
 */
using UnityEngine;
using System.Collections.Generic;

public class PrefabScript : MonoBehaviour {
	
	public List<Sprite> allReelSprites;
	
	void OnEnable()
	{
		AssignReelSprites();
	}
	
	void AssignReelSprites()
	{
		for (int i = 0; i <= allReelSprites.Count;i++)
		{
		}
	}
}
