/*
 * Drives an on-screen interact button: each frame it copies the object held by the player's
 * InteractScript, tints the button sprite by that object's color ID, and calls InteractWithObjects
 * when the button is touched or Space is held. A press clears canInteract and starts a cooldown,
 * so a held touch or key fires again only after codeBlockChangeDelay seconds. Using an artifact
 * hides it, unlocks code blocks of the same color and passes a symbol sprite and HUD slot position
 * to the player's attributes. Using an unlocked code block steps its symbol ID through 0 to 5.
 * Once manifestSwirl is set, Update spins the viewer sprite and shows the rune sprite at double
 * scale.
 */
using UnityEngine;

public class InteractButtonScript : MonoBehaviour {

	/// <summary>
	/// Recomputed every frame from whether an interactable object is in range.
	/// </summary>
	bool isActive;
	public bool UseTouchInteract = true;
		
	Vector2 pos;
	string colName;

	public GameObject MyPlayer; 
	public GameObject MyPlayerInteractCollider;
	/// <summary>
	/// Cached in Start from the two GameObjects set in the inspector; both must be assigned before
	/// Start runs.
	/// </summary>
	InteractScript MyPlayerInteractScript;
	PlayerAttributesScript MyPlayerAttributesScript;
		
	/// <summary>
	/// Copied from InteractScript every Update; InteractWithObjects sets it to null after a
	/// successful use.
	/// </summary>
	public GameObject CurrentInteractableObjectToUse;

	//Texture Rotation Assets
	public Sprite InactiveButton;
	public Sprite ActiveButton;
	public Sprite ButtonPressed;
	public Sprite symbolSpriteM;
	public Sprite symbolSpriteO;
	public Sprite symbolSpriteR;
	public Sprite symbolSpriteL;
	public Sprite symbolSpriteE;
	public Sprite symbolSpriteY;

	public Sprite ActiveOrange;
	public Sprite ActivePurple;
	public Sprite ActiveAqua;

	public Sprite symbolDemonicRuneTex;

	// Code Block Sound Assets
	public AudioClip codeBlockActivate;
	public AudioClip codeBlockInactive;

	// Code Block Counter
	float codeBlockChangeCounter;
	/// <summary>
	/// Seconds between accepted presses; with 0.5, holding the button or Space fires about twice a
	/// second.
	/// </summary>
	public float codeBlockChangeDelay = .5f;
	bool canInteract;
	bool startDelay;

	// Manifest Swirl Check
	public bool manifestSwirl;
	public float manifestSwirlTimeCounter;
	/// <summary>
	/// With 1.5, the rune sprite appears after 0.75 seconds and the swirl ends after 1.5 seconds.
	/// </summary>
	public float manifestSwirlTimeLimit = 1.5f;
	/// <summary>
	/// Set once and cleared nowhere in this class; from then on the button sprite no longer follows
	/// the object in range.
	/// </summary>
	bool demonicRuneSet;

	GameObject viewerSprite;
	GameObject artifactViewer;

	Animator anim;

	void Start () {

		MyPlayerAttributesScript = MyPlayer.GetComponent<PlayerAttributesScript>();
		MyPlayerInteractScript = MyPlayerInteractCollider.GetComponent<InteractScript>();

		codeBlockChangeCounter = 0;
		canInteract = true;
		startDelay = false;

		// Both objects are found by name and must exist in the scene, or the lookups below fail.
		viewerSprite = GameObject.Find ("ViewerSprite");
		anim = viewerSprite.GetComponent<Animator> ();

		artifactViewer = GameObject.Find ("HUD_ArtifactViewer");
	}

	void Update () {

		// This check runs before the counter advances, so the swirl ends on the frame after the
		// counter passes the limit.
		if(manifestSwirl && manifestSwirlTimeCounter >= manifestSwirlTimeLimit){
			manifestSwirl = false;
			anim.SetBool ("completed", true);
			anim.SetBool ("all", false);
			anim.SetBool ("none", false);
			artifactViewer.GetComponent<ArtifactViewerScript> ().enabled = false;
		}

		float speed = 10.0f;
		if(manifestSwirl){

			manifestSwirlTimeCounter += Time.deltaTime;

			// Half the limit; demonicRuneSet makes the sprite swap and the doubling of the scale
			// happen only once.
			if(manifestSwirlTimeCounter >= manifestSwirlTimeLimit * 0.5f ){

				if(!demonicRuneSet){
					GetComponent<SpriteRenderer>().sprite = symbolDemonicRuneTex;
					transform.localScale = new Vector3(transform.localScale.x * 2,transform.localScale.y * 2,transform.localScale.z);
					demonicRuneSet = true;
				}


				anim.SetBool ("Completed", true);
			}

			// 10 × 360 = 3600 degrees per second, that is ten full turns a second.
			viewerSprite.transform.Rotate (0, 0, speed * 360 * Time.deltaTime);
		}

		CurrentInteractableObjectToUse = MyPlayerInteractScript.CurrentInteractableObject;

		if(CurrentInteractableObjectToUse != null) {
			isActive = true;
		}
		else {
			isActive = false;
		}

		// Color IDs 0, 1 and 2 map to orange, purple and aqua; any other ID leaves the sprite from
		// the previous frame. Artifacts are matched by name, code blocks by tag.
		if(isActive && !demonicRuneSet){

			if(CurrentInteractableObjectToUse.name=="Artifact"){
				if(CurrentInteractableObjectToUse.GetComponent<ArtifactScript>().colorID == 0){
					GetComponent<SpriteRenderer>().sprite = ActiveOrange;
				}
				else if(CurrentInteractableObjectToUse.GetComponent<ArtifactScript>().colorID == 1){
					GetComponent<SpriteRenderer>().sprite = ActivePurple;
				}
				else if(CurrentInteractableObjectToUse.GetComponent<ArtifactScript>().colorID == 2){
					GetComponent<SpriteRenderer>().sprite = ActiveAqua;
				}
			}

			if(CurrentInteractableObjectToUse.tag=="CodeBlock"){
				if(CurrentInteractableObjectToUse.GetComponent<CodeBlockScript>().myColorID == 0){
					GetComponent<SpriteRenderer>().sprite = ActiveOrange;
				}
				else if(CurrentInteractableObjectToUse.GetComponent<CodeBlockScript>().myColorID == 1){
					GetComponent<SpriteRenderer>().sprite = ActivePurple;
				}
				else if(CurrentInteractableObjectToUse.GetComponent<CodeBlockScript>().myColorID == 2){
					GetComponent<SpriteRenderer>().sprite = ActiveAqua;
				}
			}
		}
		else if(!isActive && !demonicRuneSet){
			GetComponent<SpriteRenderer>().sprite = InactiveButton;
		}

		// The counter runs only while a press is pending; once it reaches the delay, or when no
		// press is pending, the gate reopens and the counter returns to 0.
		if(codeBlockChangeCounter < codeBlockChangeDelay && startDelay) {
			codeBlockChangeCounter += Time.deltaTime;
		}
		else{
			canInteract = true;
			startDelay = false;
			codeBlockChangeCounter = 0;
		}

		if (UseTouchInteract) {

			// A frame with no touch hits nothing, so the Space-key branch is checked instead.
			RaycastHit2D hit = new RaycastHit2D ();
			// Touch 0 is tried first; if it misses the button and a second finger is down, touch 1
			// is tried, so the button works while another finger is elsewhere on screen.
			if (Input.touchCount > 0) {
				pos = Camera.main.ScreenToWorldPoint (Input.GetTouch (0).position);
				hit = Physics2D.Raycast (pos, Vector2.zero);
			}
			if ((hit.collider == null || hit.collider.name != "InteractButton") && Input.touchCount > 1) {
				pos = Camera.main.ScreenToWorldPoint (Input.GetTouch (1).position);
				hit = Physics2D.Raycast (pos, Vector2.zero);
			}
			// A hit on any collider, even one that is not the button, skips the Space-key branch
			// for this frame.
			if (hit.collider != null) {
				Debug.Log ("I'm hitting " + hit.collider.name);
				colName = hit.collider.name;
				if (colName == "InteractButton") {

					if (canInteract) {
						startDelay = true;
						canInteract = false;
						InteractWithObjects();
					}
				}
			}
			else if(Input.GetKey(KeyCode.Space) && canInteract){
				// GetKey is true on every frame the key is held, so only the cooldown limits
				// repeats.
				Debug.Log("I'm hitting the interact key!");
				startDelay = true;
				canInteract = false;
				InteractWithObjects();

			}
		}	
	}

	/// <summary>
	/// Acts on the target in range; a press with nothing in range does nothing.
	/// </summary>
	void InteractWithObjects(){

		if(CurrentInteractableObjectToUse == null){
			return;
		}

		// Artifacts are recognised by name and code blocks by tag, so an object named "Artifact"
		// takes this branch whatever its tag.
		if(CurrentInteractableObjectToUse.name=="Artifact"){
			
			// Hide artifact
			CurrentInteractableObjectToUse.SetActive(false);

			// search for the code blocks matching this artifact's color and make them activatable
			GameObject[] gameObjects = GameObject.FindGameObjectsWithTag("CodeBlock");

			// Every object tagged CodeBlock must carry a CodeBlockScript; blocks whose color ID
			// matches the artifact's become activatable.
			for(int i = 0; i < gameObjects.Length; i++){
				
				if(gameObjects[i].GetComponent<CodeBlockScript>().myColorID == CurrentInteractableObjectToUse.GetComponent<ArtifactScript>().colorID){
					gameObjects[i].GetComponent<CodeBlockScript>().canBeActivated = true;
				}
			}
			// Symbol IDs 0 to 5 map to the M, O, R, L, E and Y sprites; any other ID keeps the M
			// default.
			Sprite symbol = symbolSpriteM;

			if(CurrentInteractableObjectToUse.GetComponent<ArtifactScript>().symbolID == 0)
				symbol = symbolSpriteM;
			if(CurrentInteractableObjectToUse.GetComponent<ArtifactScript>().symbolID == 1)
				symbol = symbolSpriteO;
			if(CurrentInteractableObjectToUse.GetComponent<ArtifactScript>().symbolID == 2)
				symbol = symbolSpriteR;
			if(CurrentInteractableObjectToUse.GetComponent<ArtifactScript>().symbolID == 3)
				symbol = symbolSpriteL;
			if(CurrentInteractableObjectToUse.GetComponent<ArtifactScript>().symbolID == 4)
				symbol = symbolSpriteE;
			if(CurrentInteractableObjectToUse.GetComponent<ArtifactScript>().symbolID == 5)
				symbol = symbolSpriteY;

			GameObject viewer = GameObject.Find ("HUD_ArtifactViewer");
			ArtifactViewerScript viewerScript =  viewer.GetComponent<ArtifactViewerScript>();
			// Falls back to this button's own transform when the color ID is not 0, 1 or 2.
			Transform hudSlot = transform;

			if(CurrentInteractableObjectToUse.GetComponent<ArtifactScript>().colorID == 0)
				hudSlot = viewerScript.artifactPointA;
			if(CurrentInteractableObjectToUse.GetComponent<ArtifactScript>().colorID == 1)
				hudSlot = viewerScript.artifactPointB;
			if(CurrentInteractableObjectToUse.GetComponent<ArtifactScript>().colorID == 2)
				hudSlot = viewerScript.artifactPointC;

			Vector2 artifactLoc = new Vector2(hudSlot.position.x, hudSlot.position.y);
			MyPlayerAttributesScript.AnimateArtifactPickup(artifactLoc, symbol);
			
			// The artifact is recorded after the pickup animation starts, using the same color and
			// symbol IDs.
			MyPlayerAttributesScript.AddArtifact(CurrentInteractableObjectToUse.GetComponent<ArtifactScript>().colorID, CurrentInteractableObjectToUse.GetComponent<ArtifactScript>().symbolID);
			
			// Reset the player's interact object
			MyPlayerInteractScript.CurrentInteractableObject = null;
			// Both references are cleared so the next Update does not pick up the hidden artifact
			// again.
			CurrentInteractableObjectToUse = null;
			
			// Reset the button's boolean
			isActive = false;
		}
		else if(CurrentInteractableObjectToUse.tag=="CodeBlock"){

			// A locked block plays the inactive sound and its symbol stays unchanged.
			if(CurrentInteractableObjectToUse.GetComponent<CodeBlockScript>().canBeActivated){
				// Play rotation sound
				if(!CurrentInteractableObjectToUse.GetComponent<CodeBlockScript>().symbolCorrect){
					// The activation sound plays only while the block's symbol is not yet correct,
					// but the symbol still advances either way.
					audio.clip = codeBlockActivate;
					audio.Play();
				}

				// Cycles -1 → 0 → 1 … 5 → 0; for example, 5 wraps to 0. Values below -1 match no
				// branch and stay unchanged.
				if(CurrentInteractableObjectToUse.GetComponent<CodeBlockScript>().mySymbolID == -1){
					CurrentInteractableObjectToUse.GetComponent<CodeBlockScript>().mySymbolID = 0;
				}

				else if(CurrentInteractableObjectToUse.GetComponent<CodeBlockScript>().mySymbolID >= 0 && CurrentInteractableObjectToUse.GetComponent<CodeBlockScript>().mySymbolID != 5){
					CurrentInteractableObjectToUse.GetComponent<CodeBlockScript>().mySymbolID ++;
				}

				else if(CurrentInteractableObjectToUse.GetComponent<CodeBlockScript>().mySymbolID == 5){
					CurrentInteractableObjectToUse.GetComponent<CodeBlockScript>().mySymbolID = 0;
				}
				// Only the local copy is cleared; the next Update copies the block back from
				// InteractScript while the player stays in range.
				CurrentInteractableObjectToUse = null;
				isActive = false;
			}
			else{
				audio.clip = codeBlockInactive;
				audio.Play();
			}
		}
	}
}
