using UnityEngine;

/// <summary>
/// Draws the gem meter: a bar scaled between 0.8 and 6.8 on x, whose sprite changes with the share
/// of gems collected, plus a count label.
/// </summary>
public class GemCounterScript : MonoBehaviour {
	
	//our player
	public GameObject MyPlayer;
	//get a reference to the attributes of the player
	private PlayerAttributesScript MyPlayerAttributes;
	
	//cap for gem map in each level
	private int MaximumGemsInLevel;
	
	//our bar mirror "grows" with this variable
	private float GemMeterScalePercentage = 6.8f;
	private float GemMeterScaleMax = 6.8f;
	private float GemMeterScaleMin = 0.8f; 
	private float GemMeterScaleRange;
	private float GemMeterScaleAdjusted;
	
	//textures
	public Texture2D gemTextureToDisplay;
	
	private GameObject[] gemsInLevelArray;
	
    private GUIStyle mobileStyle;
    public Font specialFont;

    public Sprite goodGemBarTex;
    public Sprite weakenedGemBarTex;
    public Sprite criticalGemBarTex;

	// Use this for initialization
	void Start () 
	{
        //setup the goal score mobile style
        mobileStyle = new GUIStyle();
        mobileStyle.fontSize = 28;
        mobileStyle.normal.textColor = Color.black;
        mobileStyle.font = specialFont; 

		//Get a reference to the player's attribute script
		MyPlayerAttributes = MyPlayer.GetComponent<PlayerAttributesScript>();
		
		//find the numbers for the gem bar meter range
		GemMeterScaleRange = GemMeterScaleMax - GemMeterScaleMin;
		
		//find the total number of gems in this scene
		gemsInLevelArray = GameObject.FindGameObjectsWithTag("Gem");
		MaximumGemsInLevel = gemsInLevelArray.Length;
	}
	
	// Update is called once per frame
	void Update () 
	{
		//Get current gem counter, each frame
		gemsInLevelArray = GameObject.FindGameObjectsWithTag("Gem");
		// The total is the gems still lying in the scene plus those collected, so it stays fixed
		// as gems are picked up. With 3 held and 7 left it is 10.
		MaximumGemsInLevel = gemsInLevelArray.Length + MyPlayerAttributes.GemCounter;
		
		//get our sprite renderer
		SpriteRenderer selectedSprite = gameObject.GetComponent<SpriteRenderer>();
		
		// If there are no gems at all this is 0/0, which gives NaN, and none of the threshold
		// branches below will match.
		GemMeterScalePercentage = (float)MyPlayerAttributes.GemCounter / MaximumGemsInLevel;
	
		//scale our bar
		GemMeterScaleAdjusted = GemMeterScaleMin + GemMeterScaleRange * GemMeterScalePercentage;
		Vector3 scale = transform.localScale;
		scale.x = GemMeterScaleAdjusted;

		//three different textures if we're hurt...
		if(GemMeterScalePercentage >= 0.50f)
		{
			selectedSprite.sprite = goodGemBarTex;
		}
		
		else if(GemMeterScalePercentage < 0.50f && GemMeterScalePercentage >= 0.20f)
		{
			selectedSprite.sprite = weakenedGemBarTex;
		}
		
		else if(GemMeterScalePercentage < 0.20f)
		{
			selectedSprite.sprite = criticalGemBarTex;
		}

		transform.localScale = scale;
	}
	void OnGUI() 
	{

		if(MyPlayerAttributes.isAttacked)
		{
			GUI.color = Color.red;
		}
		
		else
		{
			GUI.color = Color.white;
		}
		
		Vector2 pos = Camera.main.WorldToScreenPoint(transform.position);
				
		// WorldToScreenPoint measures y from the bottom, while GUI measures y from the top.
		pos.y = Screen.height - pos.y;
		
		GUI.Label(new Rect( //gui coordinates
		pos.x - gemTextureToDisplay.width/2, pos.y - gemTextureToDisplay.height/2, pos.x + gemTextureToDisplay.width, pos.y + 
				  gemTextureToDisplay.height),
		         gemTextureToDisplay);//displayed texture
				  
		GUI.Label(new Rect( //gui coordinates

		pos.x - gemTextureToDisplay.width/4 - 16, pos.y - gemTextureToDisplay.width/8, pos.x + gemTextureToDisplay.width, pos.y + 
				  gemTextureToDisplay.height),
		          " " + MyPlayerAttributes.GemCounter +
		          " / " + MaximumGemsInLevel + " ", mobileStyle);//displayed texture
	}
}
