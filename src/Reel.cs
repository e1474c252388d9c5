/*
 * Runs one column of the slot machine. It spawns symbol prefabs as children, hands each one its
 * speed and exit point, and spawns a replacement at the top when one is removed. On stop, it slows
 * down frame by frame before snapping the symbols into fixed rows. InitializeObjects must run
 * before any spin, because it sets the spawn and exit points that every new symbol uses.
 */
using UnityEngine;
using System.Collections.Generic;

public class Reel : MonoBehaviour {
	
	public Transform[] reelObjects;
	public float reelSpeed;
	public int currentReelNumber;
	public bool isStop;
	public List<GameObject> objectList = new List<GameObject>();
	
	Vector3 destroyPosition;
	Vector3 initPosition;
	float objectSpace;
	float stopSpeed;
	
	int objectNo;
	string imgPath;
	
	List<int> reelObjectIndexList;
	
	void Awake()
	{
		objectSpace = 2.7f;/// k value here changes distance between reals here
		stopSpeed = 0.25f;
		createList();
	}
	
	void createList()
	{
		if(reelObjectIndexList == null)
			reelObjectIndexList = new List<int>();

		reelObjectIndexList.Clear();

		for(int i = 0 ; i < reelObjects.Length; i++)
			reelObjectIndexList.Add(i);
		
		// Example: with 13 prefabs, the list holds 0 to 12 once and 0 to 9 twice more, 33 entries
		// in all, so the last three indices appear only once.
		for(int i = 0; i < (reelObjects.Length - 3) ; i++)
		{
			reelObjectIndexList.Add(i);
			reelObjectIndexList.Add(i);
		}
	}
	
	void InitVariables()
	{
		initPosition = transform.position;
		// With the reel at y 0, symbols spawn at 2.7 and are given -8.1 as their exit point.
		initPosition.y += objectSpace;
		initPosition.z = transform.position.z;
		
		destroyPosition = transform.position;
		destroyPosition.y -= (objectSpace*3);
	}
	
	void Update () {
		
		// Example: from speed 1 with isStop set, three frames give 0.75, 0.5 and 0.25; at 0.25 the
		// second check snaps the symbols, plays the stop sound and clears isStop.
		if(isStop && reelSpeed >= stopSpeed)
		{
			if(reelSpeed >= stopSpeed)
				reelSpeed -= stopSpeed;
			
			StopReel();
		}
		
		if(reelSpeed <= stopSpeed && isStop)
		{
			AdjustReelObjectPosition();
			SoundManager.instance.PlayStopReelSound();
			isStop= false;
		}
	}
	
	public void InitializeObjects()
	{
		InitVariables();
		
		imgPath = "Theme"+GLOBAL.selectedTheme+"/ReelObjects/";
		
		Vector3 objectPosition;
		objectPosition = initPosition;
		
		for(int i = 0 ; i < 4; i++)
		{
			CreateObject(objectPosition,false);
			objectPosition.y -= objectSpace;
		}
	}
	
	public void GenerateObjectWhenDestroyObject(GameObject obj)
	{
		objectList.Remove(obj);
		// The replacement starts moving at the spawn point, so the reel keeps the same number of
		// symbols.
		CreateObject(initPosition,true);
	}
	
	void CreateObject(Vector3 objPosition,bool isMoving)
	{
		objectNo = getObjectNumberForReel();
		
		GameObject newPrefab = (GameObject)Instantiate(reelObjects[objectNo].gameObject,objPosition,Quaternion.identity);
		newPrefab.transform.parent = transform;
		
		
		newPrefab.transform.GetComponent<ReelObject>().isSpin = isMoving;
		newPrefab.transform.GetComponent<ReelObject>().objectSpeed = reelSpeed;
		newPrefab.transform.GetComponent<ReelObject>().objectType = objectNo;
		newPrefab.transform.GetComponent<ReelObject>().objDestroyPosition = destroyPosition;
		
		objectList.Add(newPrefab);
		Debug.Log("Objectlist.count value ="+ objectList.Count);
	}
	
	int getObjectNumberForReel()
	{
		while(true)
		{
			int objectNo = 0;
			
			// Random.Range(0,5) gives 0 to 4, so two draws in five use every prefab and three in
			// five leave out the last three.
			if(Random.Range(0,5)>2)
				objectNo = Random.Range(0,reelObjects.Length);
			else
				objectNo = Random.Range(0,(reelObjects.Length-3));
			
			if(objectNo == 9 && (currentReelNumber == 1 || currentReelNumber == 5)){  		//symbol 9 is kept off the first and last reels
				continue;
			}
			
			// Any index of 9 or more is rejected while the reel already holds one of that type, so
			// each appears at most once; the loop redraws until a pick passes.
			if(objectNo >= 9)
			{
				if(IsReelContainsPower(objectNo))continue;
			}
			
			return objectNo;
		}
	}
	
	bool IsReelContainsPower(int objectNo)
	{
		foreach(GameObject obj in objectList)
		{
			if(obj.GetComponent<ReelObject>().objectType == objectNo)return true;
		}
		return false;
	}
	
	public void SpinReel()
	{
		for(int i =0; i< transform.childCount;i++)
		{
			transform.GetChild(i).transform.GetComponent<ReelObject>().objectSpeed = reelSpeed;
			transform.GetChild(i).transform.GetComponent<ReelObject>().isSpin = true;
		}
	}
	
	public void StopReel()
	{
		for(int i =0; i< transform.childCount;i++)
		{
			transform.GetChild(i).transform.GetComponent<ReelObject>().objectSpeed = reelSpeed;
		}
	}
	
	void AdjustReelObjectPosition()
	{
		Vector3 objectPosition;
		objectPosition = initPosition;
		objectPosition.z = transform.position.z;
		// Symbols are placed upward in list order, starting two spacings below the reel origin, so
		// the first in the list ends up lowest.
		objectPosition.y -= (objectSpace*3);
		
		foreach(GameObject prefab in objectList)
		{
			prefab.transform.position = objectPosition;
			prefab.transform.GetComponent<ReelObject>().isSpin = false;
			objectPosition.y += objectSpace;
		}
		
	}
}
