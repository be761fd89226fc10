/*
 * At start, activates Play Games with debug logging, then requests sign-in and logs the outcome.
 */
using UnityEngine;
using GooglePlayGames;

public class GoogleServicesInit : MonoBehaviour {
	
	void Start () {

		PlayGamesPlatform.DebugLogEnabled = true;
		// Activation comes first so that the following Social.localUser call goes through Play
		// Games.
		PlayGamesPlatform.Activate();
		
		
		Social.localUser.Authenticate ((bool success) => {
			if(success) {
				Debug.Log ("GoogleServices - Authenticate is a success");
			} else {
				Debug.Log ("GoogleServices - Authenticate is a FAIL");
			}
		});
	
	}

}
