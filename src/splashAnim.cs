/*
 * Start runs the FadeSplash coroutine to completion, then loads the scene named main; meanwhile
 * OnGUI draws the splash texture with alpha taken from fader, which ramps up, holds at 1 for 1.5
 * seconds, then ramps down.
 */
using UnityEngine;
using System.Collections;

public class splashAnim : MonoBehaviour
{
public Texture2D tex;
public float faderSpeed;
private float fader;
private Texture2D splash;

public virtual IEnumerator Start() {
yield return StartCoroutine(FadeSplash(tex));
splash = null;
Application.LoadLevel("main");
}

public virtual IEnumerator FadeSplash( Texture2D pSplash ) {
fader = 0;
splash = pSplash;
while( fader < 1 )
{
yield return null;
fader += Time.deltaTime * faderSpeed;
}

fader = 1;

yield return new WaitForSeconds(1.5f);

while( fader > 0 )
{
yield return null;
fader -= Time.deltaTime * faderSpeed;
}

fader = 0;
}

public virtual void OnGUI() {
if (splash!=null){
GUI.color = new Color(1, 1, 1, fader);
GUI.DrawTexture(new Rect(Screen.width/8, Screen.height/4, 700, 263), splash);
GUI.color = new Color(1, 1, 1, 1);
}
}

}
