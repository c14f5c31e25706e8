/*
 * Shows a code block's state through its sprite and, while it can be activated, draws its symbol
 * texture above it. Each frame Update refreshes the sprite from canBeActivated, blockIsCompleted
 * and myColorID. It plays the correct sound once each time symbolCorrect turns true, and picks the
 * symbol texture from mySymbolID, which OnGUI draws at the Symbol Point child.
 */
using UnityEngine;

public class CodeBlockScript : MonoBehaviour {
	//color ID:   0 - orange    1 - purple    2 - aqua
	public int myColorID;

	//symbol ID:  0 - M    1 - O    2 - R    3 - L    4 - E    5 - Y
	public int mySymbolID;
	public bool canBeActivated;
	public bool blockIsCompleted;
	public bool symbolCorrect;

	public Sprite orangeColorBlock;
	public Sprite purpleColorBlock;
	public Sprite aquaColorBlock;
	public Sprite deactivatedBlock;
	public Sprite completedBlock;

	public Texture2D symbolTexture_M;
	public Texture2D symbolTexture_O;
	public Texture2D symbolTexture_R;
	public Texture2D symbolTexture_L;
	public Texture2D symbolTexture_E;
	public Texture2D symbolTexture_Y;

	public Texture2D mySymbolTexture;

	public AudioClip codeBlockCorrect;
	private bool playCorrect = true;

	// Use this for initialization
	void Start () {
		canBeActivated = false;
		blockIsCompleted = false;
		// Sets the sprite right away so the block appears deactivated before the first Update.
		ChangeColorBlock();

	}
	
	// Update is called once per frame
	void Update () {
		ChangeColorBlock();
		if(!symbolCorrect)
		{
			// Re-arming whenever symbolCorrect is false means the sound plays once per change to
			// true, not every frame.
			playCorrect = true;
		}
		if(symbolCorrect && playCorrect)
		{
			audio.PlayOneShot(codeBlockCorrect);
			playCorrect = false;
		}
		// This runs after ChangeColorBlock, so a block completed this frame keeps its color sprite
		// until the next frame's refresh.
		if(blockIsCompleted)
		{
			canBeActivated = false;
		}
		if(canBeActivated)
		{
			ChangeSymbol();
		}

	}

	void ChangeColorBlock()
	{
		if(canBeActivated)
		{
			if(myColorID == 0)
			{
				GetComponent<SpriteRenderer>().sprite = orangeColorBlock;
			}
			else if(myColorID == 1)
			{
				GetComponent<SpriteRenderer>().sprite = purpleColorBlock;
			}
			else if(myColorID == 2)
			{
				GetComponent<SpriteRenderer>().sprite = aquaColorBlock;
			}
		}
		else if(blockIsCompleted)
		{
			GetComponent<SpriteRenderer>().sprite = completedBlock;
		}
		else
			GetComponent<SpriteRenderer>().sprite = deactivatedBlock;
	}

	/// <summary>
	/// IDs outside 0 to 5 leave the previous texture in place.
	/// </summary>
	void ChangeSymbol()
	{
		if(mySymbolID == 0)
		{
			mySymbolTexture = symbolTexture_M;
		}
		else if(mySymbolID ==1)
		{
			mySymbolTexture = symbolTexture_O;
		}
		else if(mySymbolID ==2)
		{
			mySymbolTexture = symbolTexture_R;
		}
		else if(mySymbolID ==3)
		{
			mySymbolTexture = symbolTexture_L;
		}
		else if(mySymbolID ==4)
		{
			mySymbolTexture = symbolTexture_E;
		}
		else if(mySymbolID ==5)
		{
			mySymbolTexture = symbolTexture_Y;
		}
	}

	void OnGUI() {
		Transform symbolPoint = transform.FindChild("Symbol Point");

		if(canBeActivated)
		{
			Vector2 codeblockPosition = Camera.main.WorldToScreenPoint (symbolPoint.position);
			// GUI y runs down from the top, so the screen y is subtracted from the screen height;
			// the label is shifted by half the texture's width on both axes.
			GUI.Label(new Rect(codeblockPosition.x - mySymbolTexture.width/2, Screen.height - codeblockPosition.y - mySymbolTexture.width/2,
			                   mySymbolTexture.width, mySymbolTexture.height), mySymbolTexture);
		}
	}
}
