/*
 * Keeps one music object alive across scene loads and destroys later copies; loading scene 1
 * starts the main-menu clip unless it is already playing, and loading scene 2 stops playback.
 */
using UnityEngine;

public class MusicSingleton : MonoBehaviour
{
public static MusicSingleton instance;
public AudioClip musicMainMenu;

public virtual void Awake() {
if (instance != null && instance!=this)
Destroy(gameObject);
else {
instance = this;
DontDestroyOnLoad(gameObject);
}
}

public virtual void OnLevelWasLoaded(int level) {
if (level==1){
if (audio.clip == musicMainMenu && audio.isPlaying){
}
else{
audio.Stop();
audio.clip= musicMainMenu;
audio.enabled= true;
audio.Play();
}
}
else{
if (level==2){
audio.Stop();
}
else{
if (level==3){
}
}
}
}

public static MusicSingleton GetInstance() {
return instance;
}

}
