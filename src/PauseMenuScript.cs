/*
 * Runs a touch-driven pause menu. Each frame, Update checks whether the first touch lands on a
 * named button collider. Pausing or resuming swaps which buttons are visible and stops or replays
 * the background music; restart and home reload a level. The gameIsPaused flag then drives
 * Time.timeScale, which is only switched between exactly 0 and 1.
 */
using UnityEngine;

public class PauseMenuScript : MonoBehaviour {

	private Vector2 pos;
	private string colName;

	public GameObject myResumeButton;
	public GameObject myPauseButton;
	public GameObject myRestartButton;
	public GameObject myHomeButton;
	
	private bool gameIsPaused;
	
	private GameObject bgMusic;
	
	private string currentLevelName;
	
	private string mainMenuName = "MansionRaid_MainMenu";

	// Use this for initialization
	void Start () {
		currentLevelName = Application.loadedLevelName;
		bgMusic = GameObject.Find("BackgroundMusic");
	}
	
	// Update is called once per frame
	void Update () {
	
		// The pause flag guard means a touch held over several frames does not repeat the swap or
		// stop the music again.
		if(ButtonIsPressed("PauseButton") && !gameIsPaused)
		{
			myPauseButton.SetActive(false);
			myResumeButton.SetActive(true);
			myRestartButton.SetActive(true);
			myHomeButton.SetActive(true);
			
			gameIsPaused = true;
			bgMusic.GetComponent<AudioSource>().Stop();
		}
		
		if(ButtonIsPressed("ResumeButton") && gameIsPaused)
		{
			myPauseButton.SetActive(true);
			myResumeButton.SetActive(false);
			myRestartButton.SetActive(false);
			myHomeButton.SetActive(false);
			
			gameIsPaused = false;
			bgMusic.GetComponent<AudioSource>().Play();
		}
		
		// Restart and Home check no pause flag, so they act whenever their collider is touched.
		if(ButtonIsPressed("RestartButton"))
		{
			Application.LoadLevel (currentLevelName);
		}
		
		if(ButtonIsPressed("HomeButton"))
		{
			Application.LoadLevel (mainMenuName);
		}
		
		// Only a scale of exactly 1 or 0 is changed, so any other value is left alone. A scale of
		// 0 freezes anything driven by deltaTime while paused.
		if(Time.timeScale == 1)
		{
			if(gameIsPaused)
			{
				Time.timeScale = 0;
			}	
		}
		
		if(Time.timeScale == 0)
		{
			if(!gameIsPaused)
			{
				Time.timeScale = 1;
			}	
		}
	}
	
	void OnGUI()
	{
	}
	
	/// <summary>
	/// Converts the first touch to world space and casts a zero-length 2D ray there, so it hits
	/// whatever collider sits under that point. It returns true only when that collider's name
	/// matches exactly, and returns false with no touches. A held touch keeps returning true every
	/// frame.
	/// </summary>
	private bool ButtonIsPressed(string buttonName)
		{
			if (Input.touchCount == 0)
			{
				return false;
			}
			pos = Camera.main.ScreenToWorldPoint (Input.GetTouch(0).position) ;
				RaycastHit2D hit = Physics2D.Raycast(pos, Vector2.zero) ;
				if (hit.collider != null) {
					Debug.Log ("I'm hitting " + hit.collider.name) ;
					colName = hit.collider.name;
					if (colName == buttonName)
					{
						return true;
					}
				}
			return false;
		}
}
