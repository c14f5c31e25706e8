using UnityEngine;

/// <summary>
/// Help screen: a touch on the return button brings back the main menu buttons and background, and
/// control goes back to MenuGUIScript.
/// </summary>
public class HowToPlayScript : MonoBehaviour {

	
	public GameObject myReturnButton;
	public GameObject myStartButton;
	public GameObject myHowToButton;
	public GameObject myQuitButton;
	
	private Vector2 pos; 
	private string colName;
	
	//sounds
	public AudioClip startGameSound;
	public AudioClip quitGameSound;
	
	public Sprite backgroundMainMenuSprite;

	
	//NAMES OF LEVEL FILES
	private string level01Name = "MansionRaid_Level01_Welcome"; 

	// Use this for initialization
	void Start () 
	{
	}
	
	// Update is called once per frame
	void Update () 
	{
		if(ButtonIsPressed("ReturnButton"))
		{
			myReturnButton.SetActive(false);
			myStartButton.SetActive(true);
			myHowToButton.SetActive(true);
			myQuitButton.SetActive(true);
			
			//set the background back to the main menu one
			GetComponent<SpriteRenderer>().sprite = backgroundMainMenuSprite;
			
			//re enable menuGUIscript, disable this script
			(GetComponent("MenuGUIScript") as MonoBehaviour).enabled = true;
			(GetComponent("HowToPlayScript") as MonoBehaviour).enabled = false;
		}
	}
	
	void OnGUI()
	{
		
	}
		
	private bool ButtonIsPressed(string buttonName)
	{			
		//no touch, nothing pressed
		if (Input.touchCount == 0)
		{
			return false;
		}
		
		// Only the first touch counts, checked with a zero-length ray that finds the collider
		// under that point.
		pos = Camera.main.ScreenToWorldPoint(Input.GetTouch(0).position);
		
		RaycastHit2D hit;
		hit = Physics2D.Raycast(pos, Vector2.zero);
			
		if (hit.collider != null)
		{
			Debug.Log("I'm hitting "+hit.collider.name);
			colName = hit.collider.name;	

			// Buttons are matched by collider name, so the return button's collider must be named
			// "ReturnButton".
			if (colName == buttonName)
			{			
				return true;
			}
		}
		return false;
	}
	
}
