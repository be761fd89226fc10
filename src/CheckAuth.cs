/*
 * At start, shows exactly one of the two buttons, depending on whether the active social
 * platform's local user is already signed in.
 */
using UnityEngine;

public class CheckAuth : MonoBehaviour {

	public GameObject signoutButton;
	public GameObject signInButton;

	void Start () {
		if(Social.Active.localUser.authenticated)
		{
			signoutButton.SetActive(true);
			signInButton.SetActive(false);
		}
		else
		{
			signoutButton.SetActive(false);
			signInButton.SetActive(true);
		}
	
	}
}
