/*
 * On press down, signs out through Play Games and swaps to the sign-in button at once. The cast
 * requires Play Games to be the active platform.
 */
using UnityEngine;
using GooglePlayGames;

public class GS_SignOut : MonoBehaviour {

	public GameObject signoutButton;
	public GameObject signInButton;


	void OnPress(bool pressed) 
	{
		if(pressed)
		{
			((PlayGamesPlatform)Social.Active).SignOut();

			if(signoutButton)
				if(signoutButton.activeSelf)
				{
					signoutButton.SetActive(false);
					signInButton.SetActive(true);
				}
		}
	}

}
