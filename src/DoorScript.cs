using UnityEngine;

/// <summary>
/// Drives a door that swings 90 degrees about its pivot when opened and swings back when the player
/// leaves its trigger; the direction chosen at open time is reused for the close.
/// </summary>
public class DoorScript : MonoBehaviour {
	
	public Sprite LockedDoor;
	public Sprite UnlockedDoor;
	
	public AudioClip doorOpenSound;
	public AudioClip doorLockedSound;
	public AudioClip doorUnlockSound;
	public AudioClip doorSlamSound;
	
	
	private Transform MyDoorPivot;
	private Transform doorSprite;
	private Transform welMat;
	private Transform byeMat;
	
	/// <summary>
	/// Z angle the door starts at; both the open and the close loops measure TotalDegrees against
	/// it.
	/// </summary>
	private float initialOrientation;
	/// <summary>
	/// Running angle in degrees, kept apart from the transform so the loops never read Euler angles
	/// back, which wrap at 360.
	/// </summary>
	private float TotalDegrees;
	
	private Quaternion initialDoorRotation;
	private Vector3 initialDoorPos;
	
	private GameObject player;
	
	//flags
	public bool IsLocked;
	/// <summary>
	/// Set by whichever TryOpen ran last; the slam reads it too, so it must not change while the
	/// door is open.
	/// </summary>
	private bool openNormal;
	
	private bool beginOpen;
	private bool beginSlam;
	private bool doneOpening;
    private bool doneSlamming;
	private bool IsOpened;
	
	public float degreeIncrementPerFrame = 15f;
	public float degreeDecrPerFrameClose = 15f;
	
	// Use this for initialization
	void Start () 
	{
		player = GameObject.FindGameObjectWithTag("Player");
		
		//get the pivot transform
		MyDoorPivot = transform.FindChild("DoorPivot");
		
		//get the front face
		doorSprite = transform.FindChild("DoorSprite");
		
		//get a reference to both materials
		welMat = transform.FindChild("DoorWelcomeMat");
		byeMat = transform.FindChild("DoorGoodbyeMat");
		
		//get the necessary references
		initialOrientation = doorSprite.transform.eulerAngles.z;
		initialDoorRotation = doorSprite.rotation;
		initialDoorPos = doorSprite.position;
		
		//set the flags
		beginOpen = false;
		beginSlam = false;
		IsOpened = false;
		
		//both these are flipped because they are already done by default
		doneOpening = true;
		doneSlamming = true;
	}
	
	// Update is called once per frame
	void Update () 
	{
		// The sprite is reassigned every frame, so changing IsLocked at runtime shows at once.
		if(IsLocked)
		{
			doorSprite.GetComponent<SpriteRenderer>().sprite = LockedDoor;
		}
		
		else if(!IsLocked)
		{
			doorSprite.GetComponent<SpriteRenderer>().sprite = UnlockedDoor;
		}
		
		//Open the door
		if(beginOpen)
		{
			// The mat colliders are off for the whole swing so the player cannot retrigger an open
			// midway.
			welMat.GetComponent<Collider2D>().enabled = false;
			byeMat.GetComponent<Collider2D>().enabled = false;
			//clear this flag
			beginOpen = false;
			doneOpening = false;
			
			// Each open restarts the count from the rest angle; the slam always returns the door
			// there, so that start point holds.
			TotalDegrees = initialOrientation;
			
			audio.clip = doorOpenSound;
			audio.Play();
		}
		
		//keep opening until we're done
		if(!doneOpening)
		{
			//open door normal direction
			if(openNormal)
			{
				// With 15 degrees per frame the door stops after 6 steps at exactly +90; a step
				// that does not divide 90 overshoots by up to one step.
				if(TotalDegrees >= (initialOrientation + 90))
				{
					//if we end up here, we're done
					doneOpening = true;
					
					IsOpened = true;
				}
				
				//rotate some more
				else
				{
					TotalDegrees += degreeIncrementPerFrame;
					doorSprite.transform.RotateAround(MyDoorPivot.position, Vector3.forward, degreeIncrementPerFrame);
				}
			}
			
			//open the door in the reverse direction
			else
			{
				if(TotalDegrees <= (initialOrientation - 90))
				{
					//if we end up here, we're done
					doneOpening = true;
					IsOpened = true;
				}
				
				//rotate some more
				else
				{
					TotalDegrees -= degreeIncrementPerFrame;
					doorSprite.transform.RotateAround(MyDoorPivot.position, Vector3.forward, -degreeIncrementPerFrame);
				}
			}	
		}
		
		//close the door in SLAM mode
		if(beginSlam)
		{
			//clear this flag
			beginSlam = false;
			doneSlamming = false;
			
			audio.clip = doorSlamSound;
			audio.Play();
		}
		
		if(!doneSlamming)
		{
			//if we are supposed to close the door normally
			if(openNormal)
			{
				//if we get here we're done
				if(TotalDegrees <= initialOrientation)
				{
					// Snapping back to the stored rotation and position clears the drift that
					// repeated RotateAround steps leave behind.
					doorSprite.transform.rotation = initialDoorRotation;
					doorSprite.transform.position = initialDoorPos;
					IsOpened = false;
					// The mats only come back once the door is fully shut, so the next open cannot
					// begin during a slam.
					welMat.GetComponent<Collider2D>().enabled = true;
					byeMat.GetComponent<Collider2D>().enabled = true;
					doneSlamming = true;
				}
				
				//rotate some more
				else
				{
					TotalDegrees -= degreeDecrPerFrameClose;
					doorSprite.transform.RotateAround(MyDoorPivot.position, Vector3.forward, -degreeDecrPerFrameClose);
				}
			}
			
			//we are supposed to close the door in a reverse direction
			else
			{
				//if we get here we're done
				if(TotalDegrees >= initialOrientation)
				{
					doorSprite.transform.rotation = initialDoorRotation;
					doorSprite.transform.position = initialDoorPos;
					IsOpened = false;
					welMat.GetComponent<Collider2D>().enabled = true;
					byeMat.GetComponent<Collider2D>().enabled = true;
					doneSlamming = true;
				}
				
				//rotate some more
				else
				{
					TotalDegrees += degreeDecrPerFrameClose;
					doorSprite.transform.RotateAround(MyDoorPivot.position, Vector3.forward, degreeDecrPerFrameClose);
				}
			}
		}
	}
	
	
	//Called from DoorTrigger script, if the player is registered to be touching it
	public void TryOpenNormal()
	{
		//set this flag so we know the direction to open the door with
		openNormal = true;
		
		//if we haven't already opened it
		if(!IsOpened)
		{
			//First check if the door is unlocked, open if so
			if(!IsLocked)
			{
				//set this flag for the Update method to begin opening the door
				beginOpen = true;
			}
			//otherwise, check for the key
			else
			{
				//has the key
				if(player.GetComponent<PlayerAttributesScript>().HasKey)
				{
					//begin opening the door
					audio.clip = doorUnlockSound;
					// The unlock sound plays here, but the open step in Update then swaps in the
					// open clip on the next frame, so it may barely be heard.
					audio.Play();
					beginOpen = true;
				}
				//does not have the key
				else
				{
					audio.clip = doorLockedSound;
					audio.Play();					
				}
			}
		}
	}
	
	
	//Same as TryOpen except door is opened in reverse direction
	public void TryOpenReverse()
	{
		//set this flag so we know the direction to open the door with
		openNormal = false;
		
		//if we haven't already opened it
		if(!IsOpened)
		{
			//First check if the door is unlocked, open if so
			if(!IsLocked)
			{
				//set this flag for the Update method to begin opening the door
				beginOpen = true;
			}
			//otherwise, check for the key
			else
			{
				//has the key
				if(player.GetComponent<PlayerAttributesScript>().HasKey)
				{
					//begin opening the door
					audio.clip = doorUnlockSound;
					audio.Play();
					beginOpen = true;
				}
				//does not have the key
				else
				{
					audio.clip = doorLockedSound;
					audio.Play();
				}
			}
		}
	}
	
	//called when the player has left the door
	void OnTriggerExit2D(Collider2D col)
	{
		// Matched by object name rather than tag, so the player object must be named exactly
		// "Player".
		if(IsOpened && col.name == "Player")
		{
			// The slam starts only once per exit; more exits during the swing do nothing.
			if(beginSlam == false)
			{
				beginSlam = true;
			}
		}
	}
	
}
