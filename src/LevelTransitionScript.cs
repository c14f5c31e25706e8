/*
 * Runs the intro, victory and defeat screens with immediate-mode GUI and pauses play through
 * Time.timeScale. Start counts the Gem-tagged objects once as the level total and freezes time
 * until the intro button is pressed. Update then tracks remaining, collected and stolen gems and
 * the elapsed time, and disables the two ghosts as gems run out. levelCompleted and levelDefeat
 * are public flags; while either is true, OnGUI keeps time frozen and draws its screen, whose
 * button loads the next level, the menu or the current level again.
 */
using UnityEngine;

public class LevelTransitionScript : MonoBehaviour {

	private float elapsedTime;
	public bool levelCompleted;
	public bool levelDefeat;

	string currentLevelName;
    /// <summary>
    /// Compared with the loaded scene name to pick the intro and end texts; a scene with any other
    /// name shows only the background and the button.
    /// </summary>
    string level01Name = "MansionRaid_Level01_Welcome";
    string level02Name = "MansionRaid_Level02_LivingQuarters";

    /// <summary>
    /// The end-screen button loads this after every level except level 2, which goes to homeName.
    /// </summary>
    string nextLevelName = "MansionRaid_Level02_LivingQuarters";
	string homeName = "MansionRaid_MainMenu";
	string level01End = "Floor 1 Completed";
	string level02End = "Floor 2 Completed";

    public bool levelStart = true;

    string level01FlavorTextTitle = "Floor 1 Welcome";
    string level01FlavorTextQuote = "Welcome to Morley Manor... \nI haven't had a guest in ages...";

    string level02FlavorTextTitle = "Floor 2 Living Quarters";
    string level02FlavorTextQuote = "Our guest has survived my hospitality...\nNo matter she will not have what is mine...";

    public Texture2D backgroundImageTex;
    public Texture2D backgroundImageLv2Tex;
    public Texture2D backgroundEndImageTex;
    public Texture2D backgroundGameOverImageTex;
    public Texture2D starTex;
    public Texture2D blankStarTex;
    public Texture2D resumeButtonTex;
    public Texture2D restartButtonTex;

    public AudioClip startGameSound;
    public AudioClip quitGameSound;

    public Font specialFont;

    GUIStyle mobileStyle;
    GUIStyle mobileEndStyle;
    GUIStyle mobileLevelTitleStyle;
    /// <summary>
    /// Makes the start sound play only on the first Update.
    /// </summary>
    private bool playStartGameSound;

	int gemsCollected;
	int gemsStolen;
	int gemsTotal;
	int gemsRemaining;
	int playerRatingValue;

	public GameObject player;
	PlayerAttributesScript playerAttributesData;

	public GameObject Ghost1;
	public GameObject Ghost2;
	
	// Use this for initialization
	void Start () {
		levelCompleted = false;
		levelDefeat = false;
        levelStart = true;

		currentLevelName = Application.loadedLevelName;

        mobileLevelTitleStyle = new GUIStyle();
        mobileLevelTitleStyle.fontSize = 128;
        mobileLevelTitleStyle.normal.textColor = Color.white;
        mobileLevelTitleStyle.font = specialFont;

        mobileStyle = new GUIStyle();
		mobileStyle.fontSize = 48;
		mobileStyle.normal.textColor = Color.white;
        mobileStyle.font = specialFont;

        mobileEndStyle = new GUIStyle();
        mobileEndStyle.fontSize = 52;
        mobileEndStyle.normal.textColor = Color.white;
        mobileEndStyle.font = specialFont;

        playStartGameSound = true;

		playerAttributesData = player.GetComponent<PlayerAttributesScript>();

		// Counted once here; Update recounts the tag each frame, so the gap between the two is how
		// many gems are gone.
		GameObject[] gameObjects = GameObject.FindGameObjectsWithTag("Gem");
		gemsTotal = gameObjects.Length;

        // Paused until the intro button sets the scale back to 1. Update still runs meanwhile, but
        // Time.deltaTime is 0, so elapsedTime does not grow during the intro.
        Time.timeScale = 0;
	}
	
	// Update is called once per frame
	void Update () {
        if (playStartGameSound && levelStart) {
            audio.clip = startGameSound;
            audio.Play();
            playStartGameSound = false;
        }

        // Stats stop updating once the level is completed, so the end screen shows the values from
        // the last frame before it.
        if (!levelCompleted) {
            playerAttributesData = player.GetComponent<PlayerAttributesScript>();

            GameObject[] gameObjects = GameObject.FindGameObjectsWithTag("Gem");


            gemsRemaining = gameObjects.Length;
            gemsCollected = playerAttributesData.GemCounter;
            gemsStolen = playerAttributesData.GemsStolen;

            elapsedTime += Time.deltaTime;

            // Example with 30 gems: Ghost1 is disabled at 19 or fewer remaining (below 19.8),
            // Ghost2 at 9 or fewer (below 9.9).
            if(gemsRemaining < gemsTotal * 0.66f){
				Ghost1.SetActive(false);
			}

			if(gemsRemaining < gemsTotal * 0.33f){
				Ghost2.SetActive(false);
			}
        }
	}

	void OnGUI(){

        int centerx = (Screen.width / 2) - 256;
        int centery = (Screen.height / 2);

        // Drawn on every OnGUI call while levelStart is true, on top of the paused scene.
        if (levelStart) {
            if (currentLevelName == level01Name) {
                int distance = 540;

                GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), backgroundImageTex, ScaleMode.StretchToFill, true);
                GUI.Label(new Rect(Screen.width / 2 - distance - 100, Screen.height / 2 - 400, Screen.width / 2 + 400, Screen.height / 2 + 400), level01FlavorTextTitle, mobileLevelTitleStyle);
                GUI.Label(new Rect(Screen.width / 2 - distance, Screen.height / 2 - 200, Screen.width / 2 + 400, Screen.height / 2 + 400), level01FlavorTextQuote, mobileStyle);
            }

            if (currentLevelName == level02Name) {
                int distance = 540;

                GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), backgroundImageLv2Tex, ScaleMode.StretchToFill, true);
                GUI.Label(new Rect(Screen.width / 2 - distance - 100, Screen.height / 2 - 400, Screen.width / 2 + 400, Screen.height / 2 + 400), level02FlavorTextTitle, mobileLevelTitleStyle);
                GUI.Label(new Rect(Screen.width / 2 - distance, Screen.height / 2 - 200, Screen.width / 2 + 400, Screen.height / 2 + 400), level02FlavorTextQuote, mobileStyle);
            }

            if (GUI.Button(new Rect(centerx, centery, resumeButtonTex.width, resumeButtonTex.height), resumeButtonTex)) {
                levelStart = false;
                Time.timeScale = 1;
            }
        }

		// Time is set to 0 again on every GUI pass, so the game stays frozen behind the end
		// screen.
		if(levelCompleted) {
			Time.timeScale = 0;
            int distance = 740;

			// Float division of collected by total; for example, 12 of 30 gives 0.4, which falls
			// in the third band, so three stars are shown.
			float rating = ((float)gemsCollected / gemsTotal);
			
			if(rating <= 0.2f)
				playerRatingValue = 1;
			else if(rating <= 0.33f && rating >0.2f)
				playerRatingValue = 2;
			else if(rating <= 0.66f && rating >0.33f)
				playerRatingValue = 3;
			else if(rating <= 0.85f && rating >0.66f)
				playerRatingValue = 4;
			else if(rating <= 1.0f && rating >= 0.85f)
				playerRatingValue = 5;

            GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), backgroundEndImageTex, ScaleMode.StretchToFill, true);
            if (currentLevelName == level01Name) {
                GUI.Label(new Rect(Screen.width / 2 - distance - 100, Screen.height / 2 - 400, Screen.width / 2 + 400, Screen.height / 2 + 400), level01End, mobileLevelTitleStyle);
            }
            else if (currentLevelName == level02Name) {
                GUI.Label(new Rect(Screen.width / 2 - distance - 100, Screen.height / 2 - 400, Screen.width / 2 + 400, Screen.height / 2 + 400), level02End, mobileLevelTitleStyle);
            }

			GUI.Label(new Rect(Screen.width/2 - distance, Screen.height/2 - 200, Screen.width/2 + 400, Screen.height/2 + 400), "Just think of the treasure...", mobileEndStyle);
			GUI.Label(new Rect(Screen.width/2 - distance, Screen.height/2 - 100, Screen.width/2 + 400, Screen.height/2 + 400), "You raided " + gemsCollected + " Gems", mobileEndStyle);
			GUI.Label(new Rect(Screen.width/2 - distance, Screen.height/2, Screen.width/2 + 400, Screen.height/2 + 400), "Ghosts stole " + gemsStolen + " Gems", mobileEndStyle);
			GUI.Label(new Rect(Screen.width/2 - distance, Screen.height/2 + 100, Screen.width/2 + 800, Screen.height/2 + 400), "You missed " + gemsRemaining + " Gems", mobileEndStyle);
			GUI.Label(new Rect(Screen.width/2 - distance, Screen.height/2 + 200, Screen.width/2 + 400, Screen.height/2 + 400), "Escaped Floor in " + (int)elapsedTime + " seconds" , mobileEndStyle);

            
            // Five blank stars are drawn first, then playerRatingValue filled stars at the same
            // positions 128 pixels apart, so the filled ones cover the blanks from the left.
            int spacing = 128;
			for(int i = 0; i < 5; i++){
                GUI.Label(new Rect(Screen.width/2 + (-distance) + (spacing*i), Screen.height/2 + 300, blankStarTex.width + (spacing*i), blankStarTex.height), blankStarTex);
			}

            spacing = 128;
			for(int i = 0; i < playerRatingValue; i++){
                GUI.Label(new Rect(Screen.width / 2 + (-distance) + (spacing * i), Screen.height / 2 + 300, starTex.width+(spacing*i), starTex.height), starTex);
			}
            
			// Level 2 returns to the main menu; every other level loads nextLevelName.
			if (GUI.Button(new Rect(centerx + 512, centery + 256, resumeButtonTex.width, resumeButtonTex.height), resumeButtonTex)) {
				if(currentLevelName == level02Name){
					Application.LoadLevel(homeName);
				}
				else{
					Application.LoadLevel(nextLevelName);
			    }
			}
		}
        
        // Reloading the current scene runs Start again, which resets all flags and pauses on the
        // intro.
        if (levelDefeat) {
            Time.timeScale = 0;
            int distance = 540;

            GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), backgroundGameOverImageTex, ScaleMode.StretchToFill, true);
            GUI.Label(new Rect(Screen.width / 2 - distance, Screen.height / 2 - 300, Screen.width / 2 + 400, Screen.height / 2 + 400), "Sarah's Journal - Defeat", mobileLevelTitleStyle);
            GUI.Label(new Rect(Screen.width / 2, Screen.height / 2, Screen.width / 2 + 400, Screen.height / 2 + 400), "The ghosts showed me the door...", mobileEndStyle);
            if (GUI.Button(new Rect(centerx + 512, centery + 256, resumeButtonTex.width, resumeButtonTex.height), resumeButtonTex)) {
                levelDefeat = false;
                Application.LoadLevel(currentLevelName);
            }
        }
	
	}

}
