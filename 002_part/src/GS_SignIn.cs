using UnityEngine;
using GooglePlayGames;

public class GS_SignIn : MonoBehaviour {

	public GameObject signoutButton;
	public GameObject signInButton;

	void OnPress(bool pressed) 
	{
		if(pressed)
		{
			Social.localUser.Authenticate ((bool success) => {

			});

			// Swaps the buttons right away, without waiting for the Authenticate result.
			if(signInButton)
				if(signInButton.activeSelf)
				{
					signInButton.SetActive(false);
					signoutButton.SetActive(true);
				}
		}
	}

}
