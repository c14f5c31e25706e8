/*
 * Main menu that checks the first touch each frame and, by the name of the collider it hits,
 * either loads the first level or switches between the main background and the how-to, credits and
 * controls pages, showing only the return button on those pages.
 */
using UnityEngine;

public class MenuGUIScript : MonoBehaviour {

	Vector2 pos;
	string colName;

	public GameObject myReturnButton;
	public GameObject myStartButton;
	public GameObject myHowToButton;
	public GameObject myControlsButton;
	public GameObject myCreditsButton;

	public Sprite backgroundHowToPlaySprite;
	public Sprite backgroundCreditsSprite;
	public Sprite backgroundControlsSprite;
	public Sprite backgroundMainMenuSprite;

	public AudioClip startGameSound;
	public AudioClip quitGameSound;

	private bool playStartGameSound;
	private bool playQuitGameSound;

	string level01Name = "MansionRaid_Level01_Welcome";

	float timeCount;
	float timeDelay = 1.0f;

	void Start () {
		timeCount = 0;

		// Resets the time scale, which persists across scene loads and is left at 0 by the level
		// end screen.
		Time.timeScale = 1;
	}

	void Update () {

		timeCount += Time.deltaTime;

		// Presses are ignored for the first timeDelay seconds after the scene starts, so a finger
		// still down from the tap that loaded the menu does not press a button here.
		if( timeCount > timeDelay){

			// Each check casts its own ray from the same first touch, so one tap can match only
			// the button under it.
			if(ButtonIsPressed("StartButton")){
				Application.LoadLevel(level01Name);
			}
			
			if(ButtonIsPressed("HowToPlayButton")){
				myReturnButton.SetActive(true);
				myStartButton.SetActive(false);
				myHowToButton.SetActive(false);
				myControlsButton.SetActive(false);
				myCreditsButton.SetActive(false);
				GetComponent<SpriteRenderer>().sprite = backgroundHowToPlaySprite;
			}
			
			if(ButtonIsPressed("CreditsButton")){
				myReturnButton.SetActive(true);
				myStartButton.SetActive(false);
				myHowToButton.SetActive(false);
				myControlsButton.SetActive(false);
				myCreditsButton.SetActive(false);
				GetComponent<SpriteRenderer>().sprite = backgroundCreditsSprite;
			}
			
			if(ButtonIsPressed("ReturnButton")){
				myReturnButton.SetActive(false);
				myStartButton.SetActive(true);
				myHowToButton.SetActive(true);
				myControlsButton.SetActive(true);
				myCreditsButton.SetActive(true);

				GetComponent<SpriteRenderer>().sprite = backgroundMainMenuSprite;
			}
			
			if(ButtonIsPressed("ControlsButton")){
				myReturnButton.SetActive(true);
				myStartButton.SetActive(false);
				myHowToButton.SetActive(false);
				myControlsButton.SetActive(false);
				myCreditsButton.SetActive(false);
				GetComponent<SpriteRenderer>().sprite = backgroundControlsSprite;
			}
		}

	}

	void OnGUI(){
	
	}

	/// <summary>
	/// Only touch 0 is tested; a zero-direction raycast checks just the collider under that point,
	/// and a hit on any other collider returns false.
	/// </summary>
	bool ButtonIsPressed(string buttonName) {

		//no touch, nothing pressed
		if(Input.touchCount == 0){
			return false;
		}

		pos = Camera.main.ScreenToWorldPoint(Input.GetTouch(0).position);
		RaycastHit2D hit = Physics2D.Raycast(pos, Vector2.zero);

		if (hit.collider != null) {
			Debug.Log ("I'm hitting " + hit.collider.name);
			colName = hit.collider.name;
			
			if(colName == buttonName){
				
				return true;
			}
		}
		return false;
	}

}
