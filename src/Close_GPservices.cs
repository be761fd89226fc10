/*
 * On press down, closes the pop-up panel and shows the play button, but only while the panel is
 * open.
 */
using UnityEngine;

public class Close_GPservices : MonoBehaviour {

	public GameObject popUpPanel;
	public GameObject playButton;

	void OnPress(bool pressed)
	{
		if(pressed)
			if(popUpPanel.activeSelf == true)
			{
				popUpPanel.SetActive(false);
				playButton.SetActive(true);
			}
	}



}
