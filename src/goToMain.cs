/*
 * Hides the object named splashLogo2 at start; ToggleLogo shows it and hides splashLogo, and
 * DisplayMain loads the scene named by goToScene, which defaults to main.
 */
using UnityEngine;

public class goToMain : MonoBehaviour
{
public GameObject visibleLogo;
public GameObject logoToHide;
public string goToScene;

public goToMain () {
goToScene= "main";
}

public virtual void Start() {
visibleLogo = GameObject.Find("splashLogo2");
NGUITools.SetActive(visibleLogo, false);
logoToHide = GameObject.Find("splashLogo");
}

public virtual void DisplayMain() {
Application.LoadLevel(goToScene);
}

public virtual void ToggleLogo() {
NGUITools.SetActive(visibleLogo, true);
NGUITools.SetActive(logoToHide, false);
}

}
