/*
 * xUnit tests that each rebuild the world from scratch through Load, drive frames, taps and
 * messages the way the program does, and assert on object state. Engine, Application, PlayerPrefs,
 * Social, Screen and the game's singleton are all static, so every test starts with a reset and
 * tests never run in parallel. Times are counted in 0.02 s frames, so Play(1) is 50 frames and
 * Play(0.1f) is 5. Float assertions that pass a precision compare after rounding to that many
 * decimals.
 */
using System;
using System.IO;
using GooglePlayGames;
using UnityEngine;
using Xunit;

// The engine's state is static: tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests
{
	// Builds a scene as the start does; its scripts' Start comes with the next frame.
	static void Load(int level)
	{
		Engine.Reset();
		// Engine.Reset does not touch this static field, so it is cleared here so that one test's
		// music object cannot carry into the next.
		MusicSingleton.instance = null;
		Scenes.Register();
		Application.LoadLevel(level);
		Engine.Frame();
	}

	static GameObject Find(string name)
	{
		return GameObject.Find(name);
	}

	static void Hit(GameObject saw)
	{
		Find("player").SendMessage("OnCollisionEnter2D", new Collision2D { gameObject = saw });
	}

	// Plays until the HUD shows the score; at most the frames the last achievement takes.
	static void PlayTo(UILabel hud, int score)
	{
		// The loop stops only on an exact match of the text, so a score that skips the value runs
		// on to the 80000-frame cap (1600 s), and the caller's next assertion then fails.
		for (int frame = 0; frame < 80000 && hud.text != score.ToString(); frame++)
			Engine.Frame();
	}

	[Fact]
	public void FadeClearsAtStartAndEndSceneFadesToBlackThenLoadsSplash()
	{
		Load(0);
		GUITexture overlay = Find("fadeScene").GetComponent<GUITexture>();
		Assert.Equal(1f, overlay.color.a);
		// 150 frames: by then the overlay must be fully clear and switched off.
		Engine.Play(3);
		Assert.Equal(0f, overlay.color.a);
		Assert.False(overlay.enabled);
		Fade fade = overlay.GetComponent<Fade>();
		// The cap of 150 frames bounds the wait. The loop ends once the reload destroys the old
		// Fade, and the fadeScene found afterwards belongs to the new splash scene.
		for (int frame = 0; frame < 150 && fade; frame++)
		{
			fade.EndScene();
			Engine.Frame();
		}
		Assert.True(overlay.enabled && overlay.color.a >= 0.95f);
		Assert.False(fade);
		Assert.NotNull(Find("fadeScene"));
	}

	[Fact]
	public void GoToMainHidesTheSecondLogoSwapsThemAndLoadsMain()
	{
		Load(0);
		// This is the frame in which the splash scripts' Start runs, so the second logo is already
		// hidden when checked.
		Engine.Frame();
		Assert.Null(Find("splashLogo2"));
		Find("splash").SendMessage("ToggleLogo");
		Assert.NotNull(Find("splashLogo2"));
		Assert.Null(Find("splashLogo"));
		Find("splash").SendMessage("DisplayMain");
		Engine.Frame();
		Assert.Equal("main", Application.loadedLevelName);
	}

	[Fact]
	public void SplashAnimFadesInHoldsFadesOutThenLoadsMain()
	{
		Load(0);
		// The drawn alpha is checked at 1 s (about 0.5, to one decimal), 3 s (1), 4.5 s (between
		// 0.4 and 0.6) and 5.7 s, by which point main has loaded.
		Engine.Play(1);
		Assert.Equal(0.5f, GUI.drawnColor.Value.a, 1);
		Engine.Play(2);
		Assert.Equal(1f, GUI.drawnColor.Value.a);
		Engine.Play(1.5f);
		Assert.InRange(GUI.drawnColor.Value.a, 0.4f, 0.6f);
		Engine.Play(1.2f);
		Assert.Equal("main", Application.loadedLevelName);
	}

	[Fact]
	public void MusicSingletonKeepsOnePlayerAndSwapsTheMusicByScene()
	{
		Load(0);
		AudioSource music = Find("music").GetComponent<AudioSource>();
		Application.LoadLevel(1);
		Engine.Play(1);
		Assert.True(music.isPlaying);
		Assert.Equal("menu", music.clip.name);
		Application.LoadLevel(1);
		Engine.Frame();
		// A time past 0.9 s after the reload shows the menu music was left running rather than
		// restarted.
		Assert.True(music.time > 0.9f);
		Application.LoadLevel(2);
		Engine.Frame();
		Assert.False(music.isPlaying);
		Application.LoadLevel(0);
		// Five frames are enough for the returning splash scene to get rid of its new music copy,
		// leaving the first one as the only player.
		Engine.Play(0.1f);
		Assert.Same(music.gameObject, Find("music"));
		Assert.Single(Engine.objects, o => o.name == "music");
	}

	[Fact]
	public void BackgroundScrollKeepsTheOffsetUnderOne()
	{
		Load(1);
		Engine.Play(6);
		Assert.Equal(0.204f, Find("background").GetComponent<Renderer>().material.mainTextureOffset.x, 3);
	}

	[Fact]
	public void GUIAspectRatioScaleScalesTheInset()
	{
		// Screen is static and Reset does not restore it, so the size is set explicitly before the
		// scene's Awake scales the inset.
		Screen.width = 1024;
		Screen.height = 768;
		Load(1);
		Rect inset = Find("overlay").GetComponent<GUITexture>().pixelInset;
		Assert.Equal(40f, inset.x, 3);
		Assert.Equal(20f, inset.y, 3);
		Assert.Equal(819.2f, inset.width, 3);
		Assert.Equal(614.4f, inset.height, 3);
	}

	[Fact]
	public void SawRotationTurnsAboutTheUpAxis()
	{
		Load(1);
		Engine.Play(1);
		Quaternion rotation = Find("saw").transform.rotation;
		// After one second, y = sin 100° and w = cos 100° describe a 200° turn about the up axis,
		// because a quaternion stores half the angle.
		Assert.Equal(Math.Sin(100 * Math.PI / 180), rotation.y, 3);
		Assert.Equal(Math.Cos(100 * Math.PI / 180), rotation.w, 3);
	}

	[Fact]
	public void SawsSpinMoveLeftAndHoldTheirHeight()
	{
		Load(2);
		Engine.Frame();
		foreach (string name in new[] { "saw1", "swingSaw" })
		{
			Transform saw = Find(name).transform;
			float x = saw.position.x, y = saw.position.y;
			// Each saw is lifted by 1. After one second it must be back within 0.1 of its old
			// height, have moved left by more than 0.3 and be spinning.
			saw.position = new Vector3(x, y + 1, 0);
			Engine.Play(1);
			Assert.True(saw.position.x < x - 0.3f);
			Assert.InRange(saw.position.y, y - 0.1f, y + 0.1f);
			Assert.True(saw.rigidbody2D.angularVelocity > 0);
		}
	}

	[Fact]
	public void ButtonSoundPlaysOnItsTriggerAndLoadsItsLevel()
	{
		Load(1);
		GameObject play = Find("close").GetComponent<Close_GPservices>().playButton;
		play.SetActive(true);
		Button_Sound sound = play.GetComponent<Button_Sound>();
		// PlaySound creates the "NGUI Sound" object on first use, so while it is missing no sound
		// has been played.
		play.SendMessage("OnHover", true);
		Assert.Null(Find("NGUI Sound"));
		sound.trigger = Button_Sound.Trigger.OnMouseOver;
		play.SendMessage("OnHover", false);
		Assert.Null(Find("NGUI Sound"));
		play.SendMessage("OnHover", true);
		Assert.True(Find("NGUI Sound").GetComponent<AudioSource>().isPlaying);
		sound.trigger = Button_Sound.Trigger.OnClick;
		play.SendMessage("OnPress", true);
		Assert.False(sound.audio.isPlaying);
		// With an empty level name the click still plays its sound but loads nothing, so the level
		// stays at 1.
		sound.levelName = "";
		play.SendMessage("OnClick");
		Assert.True(sound.audio.isPlaying);
		Engine.Play(1);
		Assert.Equal(1, Application.loadedLevel);
		sound.levelName = "level1";
		play.SendMessage("OnClick");
		// The load lands between 0.4 s and 0.6 s after the click, which brackets the 0.5 s click
		// clip.
		Engine.Play(0.4f);
		Assert.Equal(1, Application.loadedLevel);
		Engine.Play(0.2f);
		Assert.Equal(2, Application.loadedLevel);
	}

	[Fact]
	public void GoogleServicesInitActivatesPlayGamesAndSignsIn()
	{
		Load(1);
		TextWriter console = Console.Out;
		StringWriter log = new StringWriter();
		// The console is redirected for one frame only and restored before the assertions, so a
		// failure cannot leave it captured.
		Console.SetOut(log);
		Engine.Frame();
		Console.SetOut(console);
		Assert.True(((PlayGamesPlatform)Social.Active).authenticated);
		Assert.Contains("Authenticate is a success", log.ToString());
	}

	[Fact]
	public void CheckAuthShowsTheButtonForTheSignInState()
	{
		Load(1);
		Engine.Frame();
		Assert.NotNull(Find("signOut"));
		Assert.Null(Find("signIn"));
		Load(1);
		// Hidden before its Start runs, googleServices never activates Play Games, so Social stays
		// on Local and nobody is signed in.
		Find("googleServices").SetActive(false);
		Engine.Frame();
		Assert.Null(Find("signOut"));
		Assert.NotNull(Find("signIn"));
	}

	[Fact]
	public void SignOutAndSignInSwapTheButtons()
	{
		Load(1);
		GameObject signIn = Find("signIn"), signOut = Find("signOut");
		Engine.Frame();
		Scenes.Tap(signOut);
		Assert.False(Social.localUser.authenticated);
		Assert.True(signIn.activeSelf && !signOut.activeSelf);
		Scenes.Tap(signIn);
		Assert.True(Social.localUser.authenticated);
		Assert.True(signOut.activeSelf && !signIn.activeSelf);
		Scenes.Tap(signOut);
		// With its own object reference cleared, GS_SignIn still signs in, but the visible buttons
		// are no longer swapped.
		signIn.GetComponent<GS_SignIn>().signInButton = null;
		Scenes.Tap(signIn);
		Assert.True(Social.localUser.authenticated);
		Assert.True(signIn.activeSelf && !signOut.activeSelf);
		Load(1);
		Find("googleServices").SetActive(false);
		Engine.Frame();
		// Local's Authenticate answers false, so tapping sign-in leaves the buttons as they were.
		Scenes.Tap(Find("signIn"));
		Assert.NotNull(Find("signIn"));
		Assert.Null(Find("signOut"));
	}

	[Fact]
	public void CloseGPservicesClosesOnlyAShowingPopup()
	{
		Load(1);
		Close_GPservices close = Find("close").GetComponent<Close_GPservices>();
		Scenes.Tap(close.gameObject);
		Assert.False(close.popUpPanel.activeSelf);
		Assert.True(close.playButton.activeSelf);
		// The popup is already closed, so a second tap must not show the play button again.
		close.playButton.SetActive(false);
		Scenes.Tap(close.gameObject);
		Assert.False(close.playButton.activeSelf);
	}

	[Fact]
	public void GameManagerScoresEndsTheRunAndKeepsTheBest()
	{
		Load(2);
		GameObject player = Find("player");
		GameManager manager = player.GetComponent<GameManager>();
		// 500 frames bring the HUD to 34. After the hit the player is moved to y 10.1 and hidden,
		// and the panels switch between 0.9 s and 1.1 s later, with 37 as the final and best
		// score.
		Engine.Play(10);
		Assert.Equal("34", manager.runningScorelbl.text);
		Hit(Find("saw2"));
		Assert.True(manager.sawcut.isPlaying);
		Assert.NotNull(Find("explosion(Clone)"));
		Assert.Equal(10.1f, player.transform.position.y, 3);
		Assert.False(player.GetComponent<Renderer>().enabled);
		Engine.Play(0.9f);
		Assert.False(manager.gameoverPanel.activeSelf);
		Engine.Play(0.2f);
		Assert.True(manager.gameoverPanel.activeSelf && !manager.hudPanel.activeSelf);
		Assert.Equal("37", manager.finalScorelbl.text);
		Assert.Equal("37", manager.bestScorelbl.text);
		Assert.Equal(37, PlayerPrefs.GetInt("Player Score"));
		Engine.Play(0.6f);
		Assert.Single(Engine.objects, o => o.name == "leaderboard(Clone)");
		Assert.False(manager.gameplay_music.isPlaying);
		Assert.True(manager.gameover_audio.isPlaying);
	}

	[Fact]
	public void GameManagerKeepsTheHigherBestScoreAndRestartsOnlyAfterGameOver()
	{
		Load(2);
		// The stored best of 100 is set before any Start runs, because Load's only frame ends with
		// the scene build.
		PlayerPrefs.SetInt("Player Score", 100);
		GameObject player = Find("player");
		Engine.Play(1);
		// Pressing R before game over must leave the player in place. After game over the same key
		// reloads the scene, which destroys the old player.
		Input.keysDown.Add(KeyCode.R);
		Engine.Frame();
		Assert.True(player);
		Hit(Find("saw2"));
		Engine.Play(1.1f);
		GameManager manager = player.GetComponent<GameManager>();
		Assert.Equal("100", manager.bestScorelbl.text);
		Assert.Equal(100, PlayerPrefs.GetInt("Player Score"));
		Input.keysDown.Add(KeyCode.R);
		Engine.Frame();
		Assert.False(player);
		manager = Find("player").GetComponent<GameManager>();
		manager.SetScoreFromLB(500);
		Engine.Frame();
		Assert.Equal(500, manager.GetBestScore());
	}

	[Fact]
	public void GameManagerReportsEachAchievementAtItsScore()
	{
		Load(2);
		// Activating after Load replaces the Local platform. The platform records progress whether
		// or not anyone is signed in.
		PlayGamesPlatform platform = PlayGamesPlatform.Activate();
		UILabel score = Find("player").GetComponent<GameManager>().runningScorelbl;
		int level = 0;
		foreach (int threshold in new[] { 150, 400, 1000, 2500, 5000 })
		{
			string id = "ACHIEVEMENT_ID_" + ++level;
			// Each achievement must be missing at threshold − 1 and reported at 100 % by threshold
			// + 1, with ids numbered from 1 in threshold order.
			PlayTo(score, threshold - 1);
			Assert.False(platform.progress.ContainsKey(id));
			PlayTo(score, threshold + 1);
			Assert.Equal(100.0, platform.progress[id]);
		}
	}

	[Fact]
	public void SawsOffScreenGoWithTheSwingSawsParent()
	{
		Load(2);
		GameObject saw = Find("saw1"), swing = Find("swing"), swingSaw = Find("swingSaw");
		// 7.4 s and then 8.2 s bracket the moment saw1 and the swing leave, together with the
		// swing's child saw.
		Engine.Play(7.4f);
		Assert.True(saw);
		Assert.True(swing);
		Engine.Play(0.8f);
		Assert.False(saw);
		Assert.False(swing);
		Assert.False(swingSaw);
	}

	[Fact]
	public void SawdustGoesAfterThreeSecondsAndTheSplatAfterOne()
	{
		Load(2);
		GameObject sawdust = Find("sawdust");
		// The sawdust must last until 2.9 s and be gone by 3.1 s. The splat from the hit at 2.9 s
		// must still exist 0.9 s later and be gone after 1.1 s.
		Engine.Play(2.9f);
		Assert.True(sawdust);
		Hit(Find("saw1"));
		GameObject splat = Find("explosion(Clone)");
		Engine.Play(0.2f);
		Assert.False(sawdust);
		Engine.Play(0.7f);
		Assert.True(splat);
		Engine.Play(0.2f);
		Assert.False(splat);
	}
}
