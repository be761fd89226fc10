using UnityEngine;

public class DestroySpawnedObj : MonoBehaviour {
	
	//Variables declaration
	private GameObject thisGameObject;
	private float outOfSight = -12.0f;

	void Awake() {
		//Get this Instantiated Object Game Object
		thisGameObject = gameObject; 
	}
		
	void Update () {
		// Once x reaches -12 or less the object is destroyed.
		if (thisGameObject.transform.position.x <= outOfSight)
		{
			//If the game object gone out of the scene, destroy it
			Destroy(thisGameObject);

		}
	
	}
}
