/*
 * On press down, starts sign-in. The buttons are swapped inside the callback, so nothing changes
 * on failure or when the sign-in button is missing or already hidden.
 */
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
				// Swaps the buttons only once the sign-in succeeded.
				if(success && signInButton)
					if(signInButton.activeSelf)
					{
						signInButton.SetActive(false);
						signoutButton.SetActive(true);
					}
			});
		}
	}

}
