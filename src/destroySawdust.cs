using UnityEngine;

public class destroySawdust : MonoBehaviour {

	private GameObject thisGameObject;
	
	void Awake () {
		thisGameObject = gameObject;
	}
	
	// Update is called once per frame
	void Update () {
		// Delay is in seconds, so the object goes three seconds later.
		Destroy (thisGameObject, 3);
	}
}
