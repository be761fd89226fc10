using UnityEngine;

public class destroySplat : MonoBehaviour {

	private GameObject thisGameObject;
	private float life; //time at which the splat is removed
	
	void Awake () {
		thisGameObject = gameObject;
	}
	// Use this for initialization
	void Start () {
		// Set once in Start, so the splat lasts about one second.
		life = Time.time + 1.0f;
	}
	
	// Update is called once per frame
	void Update () {
		if (life<=Time.time) {
			Destroy(thisGameObject);
		}
	}
}
