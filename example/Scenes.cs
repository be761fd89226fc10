// What the scene files would hold: each scene's objects, with the names, tags, components and field values the scripts look up.
// Art is a blank placeholder: an empty Texture2D, an AudioClip with only a length.
using UnityEngine;

/// <summary>
/// Builds each scene's objects in code and registers them, so their order is the index that
/// LoadLevel(int) uses: splash 0, main 1, level1 2. The builders run inside Engine.Load, which
/// sends OnLevelWasLoaded afterwards. AddComponent on an active object runs Awake at once, so
/// fields assigned after it are not yet set in Awake. They are set by Start, which comes with the
/// next frame.
/// </summary>
public static class Scenes
{
	public static void Register()
	{
		Engine.scenes.Add(("splash", Splash));
		Engine.scenes.Add(("main", Menu));
		Engine.scenes.Add(("level1", Level1));
	}

	// What NGUI sends for a tap on a button: press, release, click.
	public static void Tap(GameObject button)
	{
		// SendMessage reaches every live MonoBehaviour on the button, so signIn's GS_SignIn and
		// CheckAuth both receive the tap. A hidden button ignores it, because Live needs the
		// object active in the hierarchy.
		button.SendMessage("OnPress", true);
		button.SendMessage("OnPress", false);
		button.SendMessage("OnClick");
	}

	static void Splash()
	{
		GameObject fade = new GameObject("fadeScene");
		// The overlay starts fully black (alpha 1), which is what the fade tests expect before the
		// first frame.
		fade.AddComponent<GUITexture>().color = Color.black;
		fade.AddComponent<Fade>();
		GameObject logos = new GameObject("splash");
		// The logos are children of splash, so removing splash removes them too, and Find treats
		// them as hidden while splash is inactive.
		new GameObject("splashLogo").transform.parent = logos.transform;
		new GameObject("splashLogo2").transform.parent = logos.transform;
		logos.AddComponent<goToMain>();
		splashAnim anim = new GameObject("splashAnim").AddComponent<splashAnim>();
		anim.tex = new Texture2D();
		anim.faderSpeed = 0.5f;
		GameObject music = new GameObject("music");
		music.AddComponent<AudioSource>();
		// A 600 s clip keeps the time-based AudioSource playing for the whole session.
		music.AddComponent<MusicSingleton>().musicMainMenu = new AudioClip { name = "menu", length = 600 };
	}

	static void Menu()
	{
		GameObject background = new GameObject("background");
		background.AddComponent<Renderer>();
		background.AddComponent<backgroundScroll>();
		new GameObject("saw").AddComponent<sawRotation_mm>();
		GameObject overlay = new GameObject("overlay");
		// At 1024×768 the tests expect every inset value scaled by 0.4: 100 becomes 40 and 2048
		// becomes 819.2.
		overlay.AddComponent<GUITexture>().pixelInset = new Rect(100, 50, 2048, 1536);
		overlay.AddComponent<GUIAspectRatioScale>();
		new GameObject("googleServices").AddComponent<GoogleServicesInit>();
		GameObject signIn = new GameObject("signIn");
		GameObject signOut = new GameObject("signOut");
		// signIn and signOut each hold the scripts that switch the pair, and all of them point at
		// the same two objects.
		GS_SignIn inButton = signIn.AddComponent<GS_SignIn>();
		inButton.signInButton = signIn;
		inButton.signoutButton = signOut;
		CheckAuth check = signIn.AddComponent<CheckAuth>();
		check.signInButton = signIn;
		check.signoutButton = signOut;
		GS_SignOut outButton = signOut.AddComponent<GS_SignOut>();
		outButton.signInButton = signIn;
		outButton.signoutButton = signOut;
		GameObject popup = new GameObject("popup");
		GameObject play = new GameObject("play");
		Close_GPservices close = new GameObject("close").AddComponent<Close_GPservices>();
		close.popUpPanel = popup;
		close.playButton = play;
		AudioClip click = new AudioClip { name = "click", length = 0.5f };
		play.AddComponent<AudioSource>().clip = click;
		Button_Sound sound = play.AddComponent<Button_Sound>();
		sound.audioClip = click;
		sound.levelName = "level1";
		// It is hidden after its components are added, so their Awake has already run.
		play.SetActive(false);
	}

	static void Level1()
	{
		GameObject player = new GameObject("player");
		player.AddComponent<Rigidbody2D>();
		player.AddComponent<Renderer>();
		GameManager manager = player.AddComponent<GameManager>();
		// The player carries four AudioSources. GetComponent<AudioSource> returns only the first
		// one (sawcut), so each source is kept in its own field.
		manager.sawcut = Sound(player, 1);
		manager.gameplay_music = Sound(player, 600);
		manager.gameover_audio = Sound(player, 600);
		manager.gameover_sfx = Sound(player, 1);
		manager.hudPanel = new GameObject("hud");
		manager.runningScorelbl = Label("runningScore", manager.hudPanel);
		manager.gameoverPanel = new GameObject("gameover");
		manager.finalScorelbl = Label("finalScore", manager.gameoverPanel);
		manager.bestScorelbl = Label("bestScore", manager.gameoverPanel);
		// The prefab is inactive, so destroySplat's Awake does not run here. Instantiate clones it
		// as an active "explosion(Clone)" and gives back a Transform, because the original passed
		// in is a Transform.
		manager.explosionPrefab = Prefab("explosion").AddComponent<destroySplat>().transform;
		manager.theLeaderboard = Prefab("leaderboard");
		manager.getScoreFromLB = Prefab("scoreFromLB");
		// saw1 starts at x 8. The tests find it present after 7.4 s and gone by 8.2 s.
		GameObject saw1 = Saw("saw1", 8, 2);
		saw1.AddComponent<sawMovement>();
		saw1.AddComponent<DestroySpawnedObj>();
		GameObject swingSaw = Saw("swingSaw", 10, 3);
		// swingSaw sits under swing, and Remove takes children with their parent, so destroying
		// swing removes swingSaw too.
		swingSaw.transform.parent = new GameObject("swing").transform;
		swingSaw.AddComponent<saw_rotation>();
		swingSaw.AddComponent<DestroySwingSaw>();
		// saw2 starts far right at x 720 and height 0, so it reaches the player only late in the
		// run.
		GameObject saw2 = Saw("saw2", 720, 0);
		saw2.AddComponent<sawMovement>();
		saw2.AddComponent<DestroySpawnedObj>();
		new GameObject("sawdust").AddComponent<destroySawdust>();
	}

	static AudioSource Sound(GameObject owner, float length)
	{
		AudioSource source = owner.AddComponent<AudioSource>();
		source.clip = new AudioClip { length = length };
		return source;
	}

	static UILabel Label(string name, GameObject panel)
	{
		GameObject label = new GameObject(name);
		label.transform.parent = panel.transform;
		return label.AddComponent<UILabel>();
	}

	static GameObject Prefab(string name)
	{
		GameObject prefab = new GameObject(name);
		// The constructor has added only a Transform, so no Awake runs before the object is
		// hidden.
		prefab.SetActive(false);
		return prefab;
	}

	static GameObject Saw(string name, float x, float y)
	{
		// Every saw shares the "saw" tag.
		GameObject saw = new GameObject(name) { tag = "saw" };
		saw.transform.position = new Vector3(x, y, 0);
		saw.AddComponent<Rigidbody2D>();
		return saw;
	}
}
