// The start: does the engine's part. It plays the three scenes, sends what the animation events, NGUI's input and the
// physics would send, and prints what the scripts did, read from the objects.
using System;
using System.Linq;
using GooglePlayGames;
using UnityEngine;

// Runs the three scenes in order as one scripted session (splash, main menu, then level1) and
// prints a line after each step through Say. Time moves only when Engine.Frame or Engine.Play is
// called. Animation events and NGUI taps are sent as SendMessage calls, the saw hit as an
// OnCollisionEnter2D message, and a key press through Input.keysDown. A requested level is built
// only at the end of the next frame. So each load is followed by a frame before its objects are
// looked up, and references into a scene that has been unloaded must be fetched again.
Scenes.Register();
// LoadLevel only records the level as pending, and the next Frame builds the splash scene once
// that frame's own work is done.
Application.LoadLevel(0);
Engine.Frame();
GUITexture overlay = GameObject.Find("fadeScene").GetComponent<GUITexture>();
Fade fade = overlay.GetComponent<Fade>();
// The same reference is read again in the menu, so it reports on the player that the splash scene
// built.
AudioSource music = GameObject.Find("music").GetComponent<AudioSource>();
// Play rounds seconds over the fixed 0.02 s step, so one second is 50 frames.
Engine.Play(1);
// Drawn reports what was drawn in the last frame only, because Frame clears GUI.drawnColor before
// sending OnGUI.
Say("splash: overlay alpha " + overlay.color.a.ToString("0.00") + ", splash drawn at alpha " + Drawn());
GameObject.Find("splash").SendMessage("ToggleLogo");
Say("animation event ToggleLogo: splashLogo shows " + Shows("splashLogo") + ", splashLogo2 shows " + Shows("splashLogo2"));
Engine.Play(2);
Say("splash: overlay alpha " + overlay.color.a.ToString("0.00") + ", overlay on " + overlay.enabled + ", splash drawn at alpha " + Drawn());
// The implicit bool turns false once the old Fade component is destroyed, which happens when the
// scene it asked for replaces it.
while (fade)
{
	fade.EndScene();
	Engine.Frame();
}
Say("EndScene each frame: overlay alpha " + overlay.color.a.ToString("0.00") + ", then scene " + Application.loadedLevelName + " loaded again");
Engine.Frame();
// Engine.objects still holds an object whose Destroy time has not passed, because removal happens
// at the end of the frame that reaches that time.
Say("music players: " + Engine.objects.Count(o => o.name == "music") + " (the new copy destroyed)");
Engine.Play(2.5f);
Say("splash: drawn at alpha " + Drawn() + " (held)");
Engine.Play(2);
Say("splash: drawn at alpha " + Drawn() + " (fading out)");
GameObject.Find("splash").SendMessage("DisplayMain");
Engine.Frame();
Say("animation event DisplayMain: scene " + Application.loadedLevelName + " loaded");

// Both buttons are captured before the menu's first frame runs, because Find skips inactive
// objects and either may be hidden once the scripts start.
GameObject signIn = GameObject.Find("signIn");
GameObject signOut = GameObject.Find("signOut");
Engine.Play(1);
Say("menu: music plays " + music.clip.name + " " + music.isPlaying + ", " + SignInState());
// The angle is 2·acos(w) in degrees and reads only w, not the axis. A w of cos 100° prints 200,
// and because acos stops at 180°, turns past 360° wrap.
Say("menu: background offset " + GameObject.Find("background").GetComponent<Renderer>().material.mainTextureOffset.x.ToString("0.00") + ", saw turned about up by "
	+ (2 * Math.Acos(GameObject.Find("saw").transform.rotation.w) * 180 / Math.PI).ToString("0") + " degrees, overlay inset scaled to "
	+ GameObject.Find("overlay").GetComponent<GUITexture>().pixelInset.width);
Scenes.Tap(signOut);
Say("tap sign-out: " + SignInState());
Scenes.Tap(signIn);
Say("tap sign-in: " + SignInState());
Scenes.Tap(GameObject.Find("close"));
Say("tap close: popup shows " + Shows("popup") + ", play button shows " + Shows("play"));
// Play only becomes findable after the close tap shows it, since the scene builds it inactive.
Scenes.Tap(GameObject.Find("play"));
Engine.Frame();
Say("tap play: click plays " + GameObject.Find("play").GetComponent<AudioSource>().isPlaying + ", scene " + Application.loadedLevelName);
// One frame plus 25 more makes 0.52 s, just past the 0.5 s click clip.
Engine.Play(0.5f);
Say("after the click: scene " + Application.loadedLevelName + ", menu music plays " + music.isPlaying);

GameObject player = GameObject.Find("player");
GameManager manager = player.GetComponent<GameManager>();
GameObject saw2 = GameObject.Find("saw2");
Engine.Play(10);
Say("game, 10 s: HUD " + manager.runningScorelbl.text + ", saws gone off screen: " + string.Join(", ", new[] { "saw1", "swingSaw", "swing" }.Where(n => !Shows(n)))
	+ ", sawdust shows " + Shows("sawdust"));
// The stub's Rigidbody2D has no colliders, so the loop steps frames until saw2 reaches the
// player's x, and the hit is then sent by hand.
while (saw2.transform.position.x > player.transform.position.x)
	Engine.Frame();
player.SendMessage("OnCollisionEnter2D", new Collision2D { gameObject = saw2 });
Say("saw2 hits the player: HUD " + manager.runningScorelbl.text + ", cut plays " + manager.sawcut.isPlaying + ", explosion " + Shows("explosion(Clone)")
	+ ", player lifted to y " + player.transform.position.y + ", shown " + player.GetComponent<Renderer>().enabled);
// The cast holds only if a PlayGamesPlatform was activated in the menu, because Social.Active is
// static and survives scene loads.
Say("achievements reported: " + string.Join(", ", ((PlayGamesPlatform)Social.Active).progress.Select(p => p.Key + " " + p.Value + "%")));
Engine.Play(1.1f);
Say("game over: HUD shows " + manager.hudPanel.activeSelf + ", game-over panel shows " + manager.gameoverPanel.activeSelf + ", final " + manager.finalScorelbl.text
	+ ", best " + manager.bestScorelbl.text + ", saved Player Score " + PlayerPrefs.GetInt("Player Score") + ", leaderboard objects " + Engine.objects.Count(o => o.name == "leaderboard(Clone)")
	+ ", explosion shows " + Shows("explosion(Clone)"));
Engine.Play(0.6f);
Say("game-over sounds: gameplay music plays " + manager.gameplay_music.isPlaying + ", game-over music plays " + manager.gameover_audio.isPlaying);
// Frame clears keysDown at its end, so the press lasts exactly one frame.
Input.keysDown.Add(KeyCode.R);
Engine.Frame();
// The key-R reload destroyed the old player, so its GameManager is found again on the new one.
manager = GameObject.Find("player").GetComponent<GameManager>();
manager.SetScoreFromLB(500);
Engine.Frame();
Say("key R: scene " + Application.loadedLevelName + " loaded again, HUD " + manager.runningScorelbl.text + ", the leaderboard answers 500: best score " + manager.GetBestScore());

static void Say(string line)
{
	Console.WriteLine(line);
}

static string Drawn()
{
	return GUI.drawnColor == null ? "none" : GUI.drawnColor.Value.a.ToString("0.00");
}

static string SignInState()
{
	return "signed in " + Social.localUser.authenticated + ", sign-in button shows " + Shows("signIn") + ", sign-out button shows " + Shows("signOut");
}

// This is false both for a missing object and for an object that is inactive or under an inactive
// parent, since Find skips both.
static bool Shows(string name)
{
	return GameObject.Find(name) != null;
}
