using System.Collections;
using UnityEngine;
using GooglePlayGames;
// This script manages the main part of the game such as:
// -update the score and best score
// -check for achievemnts
// -initiate gameover scene

public class GameManager : MonoBehaviour {

	//PUBLIC AND PRIVATE VARIABLES DECLARATION
	//Booleans to check the state of game over and if player wants to restart again
	private bool gameOver;
	private bool restart;

	//Float variable for speed control of scoring
	private float Timer;
	/// <summary>
	/// Score points per second of play: after 10 seconds Timer is 34, so the score is 34.
	/// </summary>
	private float timerSpeed =  3.4f;

	//The explosion prefab that will be instantiated when the player rolls over and hit saws
	public Transform explosionPrefab;

	//This game object reference is to activate it when the game over event occured
	public GameObject gameoverPanel;

	//This game object reference is to activate it when playing
	public GameObject hudPanel;

	//The string variable for the final score display
	private string finalScore;
	
	//The integer variable for the running and the best score
	private int currentScore;
	private int bestScore;
	//Int for storing the score from leaderboard
	private int bestScoreFromLB;
	
	//The components references from the player handling the audio playing in the scene
	public AudioSource  sawcut;	
	public AudioSource  gameplay_music;
	public AudioSource  gameover_audio;
	public AudioSource  gameover_sfx;

	//The components references from the game over panel containing the UILabels
	public UILabel finalScorelbl;
	public UILabel bestScorelbl;
	public UILabel runningScorelbl;
	public GameObject theLeaderboard;
	public GameObject getScoreFromLB;

	//Boolean to check if the score has been reported
	private bool reportedScore;

	//Achievemts IDs from Google
	private string achievement1 = "ACHIEVEMENT_ID_1"; //gold Lv1
	private string achievement2 = "ACHIEVEMENT_ID_2"; //gold Lv2
	private string achievement3 = "ACHIEVEMENT_ID_3"; //gold Lv3
	private string achievement4 = "ACHIEVEMENT_ID_4"; //gold Lv4
	private string achievement5 = "ACHIEVEMENT_ID_5"; //gold Lv5

	//Integers variables for the acieving score of achievements
	private int achLevel1 = 150; 
	private int achLevel2 = 400; 
	private int achLevel3 = 1000;
	private int achLevel4 = 2500;
	private int achLevel5 = 5000;

	void Awake()
	{
	
	}

	//At the start of the scene reset all the needed variables and get the scores from player preferences
	void Start () 
	{
		gameOver = false;
		restart = false;
		currentScore = 0;
		Timer = 0f;

		// Runs with Timer at zero so the HUD label reads 0 from the first frame.
		UpdateScore();
	
		//deactivate the UI Panel for Game Over for preparation for activation when needed
		NGUITools.SetActive(gameoverPanel, false);
		//activate the HUD Panel while player is playing
		NGUITools.SetActive(hudPanel, true);
		//play the gameplay music
		gameplay_music.Play();

		//Set the best score at start.
		bestScore = PlayerPrefs.GetInt("Player Score");
		//Create the object which is ScoreFromLB to access the script callbacks
		Instantiate(getScoreFromLB, getScoreFromLB.transform.position, getScoreFromLB.transform.rotation);
		//If the score from LB is hihger than the local score,
		//best score will be equal to the score from leaderboards
		if(bestScoreFromLB >= bestScore)
			bestScore = bestScoreFromLB;
		
		//If the score is reported, this will be true
		reportedScore = false;

	}

	//In realtime take inputs from the the world
	void Update () 
	{
		//If hit key 'r' changes scene to level1 (level1 = menu scene)
		if(restart)
			if(Input.GetKeyDown(KeyCode.R))
				Application.LoadLevel("level1");

		//If gameover flag is true, the period of gameover will initiated
		if(gameOver)
		{
			//This is true to enable the 'press R to restart'
			restart= true;

			//Update the final score display from running score display
			finalScorelbl.text= finalScore;

			//Update the best score if the current score reached it
			if(currentScore >= bestScore)
				bestScore = currentScore;

			//Stops the gameplay music while the player is dead
			if(gameplay_music.isPlaying == true)
			{
				// Stopping the music makes this check false afterwards, so the delayed game-over
				// audio starts only once.
				gameplay_music.Stop();
				StartCoroutine(DelayGameOverAudio());
			}

			// Set only by GameOver and cleared here, so one leaderboard object is created per game
			// over.
			if(reportedScore == true){

				//Create the object which is theLeaderboard to access the script callbacks
				Instantiate(theLeaderboard, theLeaderboard.transform.position, theLeaderboard.transform.rotation);
				
				reportedScore = false;
			}

			//Update the best score
			bestScorelbl.text= bestScore.ToString();
			//Save the the current score via player preference
			PlayerPrefs.SetInt("Player Score", bestScore);
			
			
			//Restart counting using timer and current score when restarting
			currentScore = 0;
			// Zeroed on every game-over frame, after the best-score check; labels keep their text
			// because UpdateScore isn't called here.
			Timer =0;
		}
		//Else if player is still playing, do the running calculations
		else
		{
			Timer += Time.deltaTime * timerSpeed;
			
			// The label rounds Timer while currentScore truncates it: at 12.6 the label shows 13
			// and the score is 12.
			UpdateScore();
			
			CheckAchievements();

		}
	}

	//OnCollisionEnter2D with ths player
	void OnCollisionEnter2D (Collision2D col)
	{
		if(col.gameObject.tag == "saw")
		{
			sawcut.Play();
			//instantiate the explosion
			Vector3 explosionPos = transform.position + new Vector3(0f,0f, -3.8f);
			Instantiate (explosionPrefab, explosionPos, Quaternion.identity);
			
			//swap the player for half of their height
			Vector3 Move = new Vector3(0f, 10.1f,0f);
			gameObject.transform.position += Move;
			// Takes the body out of physics so it stays where it was moved.
			gameObject.rigidbody2D.isKinematic = true;
			ToggleVisibility();
			// Until GameOver runs, gameOver stays false and the score keeps rising, about 3.4
			// points in that second.
			Invoke("GameOver", 1.0f);
			
		}
	}

	//OnCollisionExit2D	
	void OnCollisionExit2D (Collision2D col)
	{
		if(col.gameObject.tag == "saw")
		{
			
		}
	}
	
	//Calls this function when the player is dead
	public void GameOver()
	{
		// gameOver is set before the final UpdateScore; Update then copies finalScore to the
		// game-over label on its next frame.
		gameover_sfx.Play();
		//deactivate hud panel
		NGUITools.SetActive(hudPanel, false);
		//activate the gameover panel
		NGUITools.SetActive(gameoverPanel, true);
		//boolean gameover will initiate to true
		gameOver = true;
		//Update the score one last time
		UpdateScore();
		//report the score
		reportedScore = true;
	}

	//UpdateScore Calculations
	public void UpdateScore()
	{
		//Convert the type of timer from float to int for precise scoring
		currentScore = (int)Timer; 
		//String the currentScore
		finalScore=currentScore.ToString();
		//Display the interger format of currentScore using ToString("f0");
		runningScorelbl.text = "" + Timer.ToString("f0");

	}

	//Toggle the every component renderer off so that the player will hide
	public void ToggleVisibility() 
	{

		// Also includes the player's own renderers; inactive children are skipped.
		Renderer[] theSprites = gameObject.GetComponentsInChildren<Renderer>();
		foreach (Renderer sprite in theSprites) {
			sprite.enabled = false;
	
	}

}
	//The Corutine Delay for Gameover Sound
	IEnumerator DelayGameOverAudio()
	{
		// Game-over music begins 0.6 s after the gameplay music stops.
		yield return new WaitForSeconds(.6f);
		gameover_audio.Play();

	}

	//Getter of the Best score
	public int GetBestScore()
	{
		return bestScore;
	}
	
	//Setter of Score from the Google Leaderboards
	public void SetScoreFromLB(long lbScore)
	{
		// Narrowed without a check; a leaderboard value above int.MaxValue wraps.
		bestScoreFromLB = (int)lbScore;
	}
	
	//Check if the game is over
	public bool IsGameOver()
	{
		return gameOver;
	}
	
	/// <summary>
	/// Runs every frame while alive and tests exact equality, so a threshold is reported on each
	/// frame the score sits on it, roughly 0.29 s at 3.4 points per second. Progress 100 marks a
	/// full unlock.
	/// </summary>
	public void CheckAchievements()
	{

		if (currentScore == achLevel1) 
		{
			// unlock achievement
			Social.ReportProgress(achievement1, 100.0, (bool success) => {
			});
			
		}

		if (currentScore == achLevel2) 
		{
			// unlock achievement
			Social.ReportProgress(achievement2, 100.0, (bool success) => {
			});
			
		}

		if (currentScore == achLevel3) 
		{
			// unlock achievement
			Social.ReportProgress(achievement3, 100.0, (bool success) => {
			});	
		}

		if (currentScore == achLevel4) 
		{
			// unlock achievement
			Social.ReportProgress(achievement4, 100.0, (bool success) => {
			});	
		}

		if (currentScore == achLevel5) 
		{
			// unlock achievement
			Social.ReportProgress(achievement5, 100.0, (bool success) => {
			});	
		}

	}

}
