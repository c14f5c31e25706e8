/*
 * Holds the player's run state: held gems, gems stolen, the key and up to three artifacts stored
 * as color and symbol IDs. Colliding with objects named Gem or Key picks them up, and GemDrain
 * moves gems from the held count to the stolen tally. Each AddArtifact call stores an artifact and
 * sets Animator bools on ViewerSprite to match the colors collected so far. Start must run first,
 * since it creates the artifact array and finds that Animator.
 */
using UnityEngine;

/// <summary>
/// Color IDs 0–2 and symbol IDs 0–5 map to names; any other value, such as -1, reads as None.
/// </summary>
public struct ArtifactData {
	private int colorID;
	private int symbolID;

	public void SetIDs( int color, int symbol){
		colorID = color;
		symbolID = symbol;
	}

	public string GetColorString(){
		if (colorID == 0){
			return "Orange";
		}
		else if (colorID == 1){
			return "Purple";
		}
		else if (colorID == 2){
			return "Aqua"; 
		}
		return "None";
	}

	public string GetSymbolString(){
		if (symbolID == 0){
			return "M";
		}
		else if (symbolID == 1){
			return "O";
		}
		else if (symbolID == 2){
			return "R";
		}
		else if (symbolID == 3){
			return "L";
		}
		else if (symbolID == 4){
			return "E";
		}
		else if (symbolID == 5){
			return "Y";
		}
		return "None";
	}
}


public class PlayerAttributesScript : MonoBehaviour {

	/// <summary>
	/// Can go below zero through GemDrain.
	/// </summary>
	public int GemCounter;		
	public int GemsStolen;
	public bool HasKey;
	public ArtifactData[] ArtifactsCollected;
	/// <summary>
	/// Index of the next free slot in ArtifactsCollected, from 0 up to 3.
	/// </summary>
	public int ArtifactCollectionCounter;

	public AudioClip gemPickupSound;
	
	public AudioClip keyPickupSound;

	public string currentLevelName;

	public  Transform  artifactSymbolAnimObject;
	public bool isAttacked;
	private Transform myCurrentArtifactSymbol;

	private Animator anim;
	/// <summary>
	/// Set only to true, by AddArtifact, once a slot holds that color.
	/// </summary>
	private bool orange;
	private bool purple;
	private bool aqua;
	private bool orangePurple;
	private bool orangeAqua;
	private bool purpleAqua;
	private bool checking;
	
	// Use this for initialization
	void Start () {	
		// Empty slots get -1 so they read as None. Left at the default 0, they would read as
		// Orange and be counted as orange artifacts.
		ArtifactsCollected = new ArtifactData[3];
		ArtifactsCollected [0].SetIDs (-1, -1);
		ArtifactsCollected [1].SetIDs (-1, -1);
		ArtifactsCollected [2].SetIDs (-1, -1); 

		currentLevelName = Application.loadedLevelName;

		// Needs an object named ViewerSprite with an Animator in the scene.
		anim = GameObject.Find ("ViewerSprite").GetComponent<Animator>();
		checking = true;
		anim.SetBool ("orange", false);
		anim.SetBool ("purple", false);
		anim.SetBool ("aqua", false);
		anim.SetBool ("orangeAqua", false);
		anim.SetBool ("purpleAqua", false);
		anim.SetBool ("orangePurple", false);
		anim.SetBool ("all", false);
		orange = false;
		purple = false;
		aqua = false;
	}
	
	// Update is called once per frame
	void Update () {
		// While the count stays negative, defeat is flagged every frame on the object named
		// MansionRaidLevelTransition.
		if(GemCounter < 0)
		{
			LevelTransitionScript levelTransitionScript = GameObject.Find("MansionRaidLevelTransition").GetComponent<LevelTransitionScript>();
			levelTransitionScript.levelDefeat = true;
		}
	}
	
	void OnCollisionEnter2D(Collision2D other)
	{
		// Matching uses the exact object name, so an instantiated pickup carrying Unity's Clone
		// suffix would not match.
		if(other.gameObject.name == "Gem")
		{
			gameObject.audio.PlayOneShot(gemPickupSound);
			Destroy(other.gameObject);
			GemCounter++;
		}
		
		else if(other.gameObject.name == "Key")
		{
			gameObject.audio.PlayOneShot(keyPickupSound);
			Destroy(other.gameObject);
			HasKey = true;
		}
		
	}	
	/// <summary>
	/// There is no lower bound: 2 gems drained by 3 leaves -1, and Update then flags defeat.
	/// </summary>
	public void GemDrain(int numberOfGems)
	{
		GemCounter -= numberOfGems;
		GemsStolen += numberOfGems;
		
	}
	
	/// <summary>
	/// Fills the next free slot. Once all three are filled, a new artifact is not stored, but the
	/// color flags and animations are still recomputed.
	/// </summary>
	public void AddArtifact (int color, int symbol)
	{
		if(ArtifactCollectionCounter < ArtifactsCollected.Length)
		{
			ArtifactsCollected[ArtifactCollectionCounter].SetIDs(color, symbol);
			ArtifactCollectionCounter++;
		}	
		// Scans every slot, so a color held twice sets its flag just once.
		for(int i = 0; i < ArtifactsCollected.Length; i++){
			if(ArtifactsCollected [i].GetColorString() == "Orange"){
				orange = true;
			}
			if(ArtifactsCollected [i].GetColorString() == "Purple"){
				purple = true;
			}
			if(ArtifactsCollected [i].GetColorString() == "Aqua"){
				aqua = true;
			}
		}
		// Branches go from most to fewest colors. For example, orange plus aqua sets orangeAqua
		// and clears the other pair, all and single flags. Single-color branches clear only the
		// other single flags. Each branch ends with break.
		while(checking){
			if(orange && purple && aqua){
				anim.SetBool ("all", true);
				anim.SetBool ("orangePurple", false);
				anim.SetBool ("orangeAqua", false);
				anim.SetBool ("purpleAqua", false);
				anim.SetBool ("orange", false);
				anim.SetBool ("purple", false);
				anim.SetBool ("aqua", false);
				break;
			}
			else if(orange && purple){
				anim.SetBool ("orangePurple", true);
				anim.SetBool ("orangeAqua", false);
				anim.SetBool ("purpleAqua", false);
				anim.SetBool ("orange", false);
				anim.SetBool ("purple", false);
				anim.SetBool ("aqua", false);
				break;
			}
			else if(orange && aqua){
				anim.SetBool ("orangeAqua", true);
				anim.SetBool ("orangePurple", false);
				anim.SetBool ("purpleAqua", false);
				anim.SetBool ("orange", false);
				anim.SetBool ("purple", false);
				anim.SetBool ("aqua", false);
				break;
			}
			else if(purple && aqua){
				anim.SetBool ("purpleAqua", true);
				anim.SetBool ("orangePurple", false);
				anim.SetBool ("orangeAqua", false);
				anim.SetBool ("orange", false);
				anim.SetBool ("purple", false);
				anim.SetBool ("aqua", false);
				break;
			}
			else if(orange){
				anim.SetBool ("orange", true);
				anim.SetBool ("purple", false);
				anim.SetBool ("aqua", false);
				break;
			}
			else if(purple) {
				anim.SetBool ("purple", true);
				anim.SetBool ("orange", false);
				anim.SetBool ("aqua", false);
				break;
			}
			else if(aqua){ 
				anim.SetBool ("aqua", true);
				anim.SetBool ("orange", false);
				anim.SetBool ("purple", false);
				break;
			}
		}
	}
	
	/// <summary>
	/// Spawns the symbol prefab at the player's position and gives it the collected symbol's
	/// sprite. It also passes the interact button position to the prefab's
	/// ArtifactPickupAnimScript, so the prefab needs a SpriteRenderer and that script.
	/// </summary>
	public void AnimateArtifactPickup(Vector2 interactButtonCenter, Sprite mySymbolAnimTex)
	{
		
		myCurrentArtifactSymbol = Instantiate(artifactSymbolAnimObject, gameObject.transform.position, Quaternion.identity) as Transform;
		
		myCurrentArtifactSymbol.GetComponent<SpriteRenderer>().sprite = mySymbolAnimTex;
		
		myCurrentArtifactSymbol.GetComponent<ArtifactPickupAnimScript>().interactButtonCenterPosition = interactButtonCenter;
	}
}
