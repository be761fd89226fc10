/*
 * Stretches the GUITexture on the object named fadeScene over the screen, then lerps it toward
 * clear each frame until alpha drops to 0.02 and hides it; repeated EndScene calls darken it and
 * load scene 0 at alpha 0.95.
 */
using UnityEngine;

public class Fade : MonoBehaviour
{
private GUITexture gui_Texture;
public float fadeSpeed;
private bool sceneStarting;

public Fade () {
fadeSpeed = 1.5f;
sceneStarting = true;
}

public virtual void Awake() {
gui_Texture = GameObject.Find("fadeScene").GetComponent<GUITexture>();
gui_Texture.pixelInset= new Rect(0,0,Screen.width,Screen.height);
}

public virtual void Update() {
if (sceneStarting)
StartScene();
}

public virtual void FadeToClear() {
gui_Texture.color = Color.Lerp(gui_Texture.color, Color.clear, fadeSpeed * Time.deltaTime);
}

public virtual void FadeToBlack() {
gui_Texture.color = Color.Lerp(gui_Texture.color, Color.black, fadeSpeed * Time.deltaTime);
}

public virtual void StartScene() {
FadeToClear();
// Each Lerp step closes only a fraction fadeSpeed*deltaTime of the gap, so this cutoff ends the
// fade.
if (gui_Texture.color.a > 0.02f) return;
gui_Texture.color = Color.clear;
gui_Texture.enabled = false;
sceneStarting = false;
}

public virtual void EndScene() {
gui_Texture.enabled = true;
FadeToBlack();
if (gui_Texture.color.a >= 0.95f) Application.LoadLevel(0);
}

}
