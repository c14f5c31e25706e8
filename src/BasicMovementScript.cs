/*
 * Moves the player each physics step from either touch or arrow-key input. In touch mode the
 * touched world point is tested against the on-screen direction colliders, and the hit collider's
 * name selects one of eight directions. For that direction the child sprite is rotated to face it,
 * the DPad animator highlights it, the walk animation runs and the transform shifts by a fixed
 * amount. Footsteps come at random from two clips, spaced by a timer. Keyboard mode only shifts
 * the transform along one axis per step.
 */
using UnityEngine;


public class BasicMovementScript : MonoBehaviour 
{
	public float moveSpeedX;

	public float moveSpeedY;
	
	/// <summary>
	/// Set by every move; the keyboard branch checks it before moving and clears it at the end of
	/// each step.
	/// </summary>
	private bool dirPressed;
	
	/// <summary>
	/// After any touch move exactly one of the eight facing flags is true; they let the sprite's
	/// rotation be set only when the direction changes.
	/// </summary>
	private bool facingRight = true;

	private bool facingDown = false;
	
	private bool facingLeft = false;
	
	private bool facingUp = false;

	private bool facingUpRight = false;
	
	private bool facingUpLeft = false;
	
	private bool facingDownRight = false;
	
	private bool facingDownLeft = false;
	
	private Animator anim;

	private Animator sarahAnim;

	public bool useTouchMovement;

	private bool moving = false;

	private Vector2 pos = new Vector2(0, 0);

	private Transform sarahSprite;

	private Rect debug;
	private string colName;

	private Vector2 padControllerPosition = Vector2.zero;
	private float joystickSize = 80.0f;
	public Texture2D padController;
	public GameObject directionColliders;
	
	public AudioClip myWalkSound1;
	public AudioClip myWalkSound2;
	/// <summary>
	/// soundDelay is the minimum number of seconds between footstep starts, and soundCount counts
	/// the seconds since the last one began.
	/// </summary>
	private float soundDelay;
	private float soundCount;
		
		
	// Use this for initialization
	void Start () 
	{
		// Both objects are found by name and must exist in the scene when Start runs.
		anim = GameObject.Find("DPad").GetComponent<Animator>();
		sarahAnim = GameObject.Find ("PlayerSprite").GetComponent<Animator>();
		// Rotations go to this child only, so turning to face a direction never rotates the root
		// whose position is moved.
		sarahSprite = transform.FindChild("PlayerSprite");
		debug = new Rect(10, 10, 500, 100);
		soundDelay = 0.5f;
		soundCount = 0.0f;
	}
	
	void OnGUI() 
	{	
	}

	void FixedUpdate () 
	{
		// Cleared at the start of every step so the walk animation and footsteps run only while a
		// direction is touched in this step.
		colName = string.Empty;
		sarahAnim.SetBool("moving",false);
		moving = false;
		
		if (useTouchMovement)
		{
			// Counts every touch-mode step, including those with no touch, so a footstep can sound
			// on the first move after a pause.
			soundCount += Time.fixedDeltaTime;
			// GetTouch(0) needs at least one active touch, so a step with no touch moves nothing.
			if (Input.touchCount == 0)
			{
				return;
			}
			pos = Camera.main.ScreenToWorldPoint(Input.GetTouch(0).position);
			// A zero-length ray acts as a point test, returning the collider under the finger if
			// there is one.
			RaycastHit2D hit = Physics2D.Raycast(pos, Vector2.zero);
			if (hit.collider != null)
			{
				// All eight DPad bools are cleared before the matched one is set, so at most one
				// button shows as pressed.
				anim.SetBool("upPressed", false);
				anim.SetBool("downPressed", false);
				anim.SetBool("rightPressed", false);
				anim.SetBool("leftPressed", false);
				anim.SetBool("upLeftPressed", false);
				anim.SetBool("downLeftPressed", false);
				anim.SetBool("upRightPressed", false);
				anim.SetBool("downRightPressed", false);
				
				colName = hit.collider.name;

				// The four diagonals are separate ifs and the four straight directions an else-if
				// chain; since a collider has one name, at most one branch runs.
				if (colName == "UpRightCollider")
				{	
					moving = true;
					if (!facingUpRight)
					{
						sarahSprite.transform.localEulerAngles = new Vector3(0, 0, 45);
						facingRight = false;
						facingLeft = false;
						facingDown = false;
						facingUp = false;
						facingUpRight = true;
						facingUpLeft = false;
						facingDownRight = false;
						facingDownLeft = false;			
					}
					
					dirPressed = true;
					sarahAnim.SetBool("moving",true);
					
					anim.SetBool("upRightPressed", true);
					
						
					Vector3 newPosition = transform.position;
					// 0.7 is close to 1/√2, so a diagonal step is about as long as a straight one:
					// with both speeds at 0.1 each axis gains 0.07, about 0.099 in all. The step
					// is per physics tick, not scaled by time, so at a 0.02-second tick 0.1 gives
					// 5 units a second.
					newPosition.x += moveSpeedX * 0.7f;
					newPosition.y += moveSpeedY * 0.7f;
					transform.position = newPosition;
				}
				
				if (colName == "UpLeftCollider")
				{
					moving = true;
					if (!facingUpLeft)
					{
						sarahSprite.transform.localEulerAngles = new Vector3(0, 0, 135);
						facingRight = false;
						facingLeft = false;
						facingDown = false;
						facingUp = false;
						facingUpRight = false;
						facingUpLeft = true;
						facingDownRight = false;
						facingDownLeft = false;			
					}
					
					dirPressed = true;
					sarahAnim.SetBool("moving",true);
					
					anim.SetBool("upLeftPressed", true);	
				
					Vector3 newPosition = transform.position;
					newPosition.x -= moveSpeedX * 0.7f;
					newPosition.y += moveSpeedY * 0.7f;
					transform.position = newPosition;
				}
				
				if (colName == "DownRightCollider")
				{
					moving = true;
					if (!facingDownRight)
					{
						sarahSprite.transform.localEulerAngles = new Vector3(0, 0, -45);
						facingRight = false;
						facingLeft = false;
						facingDown = false;
						facingUp = false;
						facingUpRight = false;
						facingUpLeft = false;
						facingDownRight = true;
						facingDownLeft = false;			
					}
					
					dirPressed = true;
					sarahAnim.SetBool("moving",true);
					
					anim.SetBool("downRightPressed", true);
					
					Vector3 newPosition = transform.position;
					newPosition.x += moveSpeedX * 0.7f;
					newPosition.y -= moveSpeedY * 0.7f;
					transform.position = newPosition;
				}
				
				if (colName == "DownLeftCollider")
				{
					moving = true;
					if (!facingDownLeft)
					{
						sarahSprite.transform.localEulerAngles = new Vector3(0, 0, -135);
						facingRight = false;
						facingLeft = false;
						facingDown = false;
						facingUp = false;
						facingUpRight = false;
						facingUpLeft = false;
						facingDownRight = false;
						facingDownLeft = true;			
					}
					
					dirPressed = true;
					sarahAnim.SetBool("moving",true);
					
					anim.SetBool("downLeftPressed", true);
					
					Vector3 newPosition = transform.position;
					newPosition.x -= moveSpeedX * 0.7f;
					newPosition.y -= moveSpeedY * 0.7f;
					transform.position = newPosition;
				}
				
				if (colName == "RightCollider")
				{
					moving = true;
					if (!facingRight)
					{
						sarahSprite.transform.localEulerAngles = new Vector3(0, 0, 0);
						facingRight = true;
						facingLeft = false;
						facingDown = false;
						facingUp = false;
						facingUpRight = false;
						facingUpLeft = false;
						facingDownRight = false;
						facingDownLeft = false;	
					}
					
					dirPressed = true;
					sarahAnim.SetBool("moving",true);
					
					anim.SetBool("rightPressed", true);	
						
					Vector3 newPosition = transform.position;
					newPosition.x += moveSpeedX;
					transform.position = newPosition;	
				}
				else if (colName == "LeftCollider")
				{
					moving = true;
					if (!facingLeft)
					{
						sarahSprite.transform.localEulerAngles = new Vector3(0, 0, 180);
						facingRight = false;
						facingLeft = true;
						facingDown = false;
						facingUp = false;
						facingUpRight = false;
						facingUpLeft = false;
						facingDownRight = false;
						facingDownLeft = false;			
					}
					
					dirPressed = true;
					sarahAnim.SetBool("moving",true);
					
					anim.SetBool("leftPressed", true);	
					
					Vector3 newPosition = transform.position;
					newPosition.x -= moveSpeedX;
					transform.position = newPosition;	
				} 
				else if (colName == "DownCollider")
				{
					moving = true;
					if (!facingDown)
					{
						sarahSprite.transform.localEulerAngles = new Vector3(0, 0, -90);
						facingRight = false;
						facingLeft = false;
						facingDown = true;
						facingUp = false;
						facingUpRight = false;
						facingUpLeft = false;
						facingDownRight = false;
						facingDownLeft = false;			
					}
					
					dirPressed = true;
					sarahAnim.SetBool("moving",true);
					anim.SetBool("downPressed", true);	
					Vector3 newPosition = transform.position;
					newPosition.y -= moveSpeedY;
					transform.position = newPosition;
					
				} 
				else if (colName == "UpCollider")
				{
					moving = true;
					if (!facingUp)
					{
						sarahSprite.transform.localEulerAngles = new Vector3(0, 0, 90);
						facingRight = false;
						facingLeft = false;
						facingDown = false;
						facingUp = true;
						facingUpRight = false;
						facingUpLeft = false;
						facingDownRight = false;
						facingDownLeft = false;			
					}
					
					dirPressed = true;
					sarahAnim.SetBool("moving",true);
					anim.SetBool("upPressed", true);	
					Vector3 newPosition = transform.position;
					newPosition.y += moveSpeedY;
					transform.position = newPosition;
				}
				// Any collider hit restores the direction colliders to normal size.
				directionColliders.transform.localScale = new Vector3(1f, 1f, 1f);
			}
			else
			{
				// With nothing hit, the colliders are enlarged to 3.15 times and the player stays
				// still, with no walk animation or footsteps.
				directionColliders.transform.localScale = new Vector3(3.15f, 3.15f, 1f);
			}

			if (moving)
			{
				sarahAnim.SetBool("moving",true);
				// The float is truncated: 1.1 to just under 2 gives 1 and 2.0 to 2.9 gives 2, two
				// equal ranges, so each clip is chosen about half the time.
				int choose = (int)Random.Range(1.1f, 2.9f);
				if(choose == 1)
				{
					audio.clip = myWalkSound1;
					// A footstep starts only when nothing is playing and more than soundDelay
					// seconds have passed; resetting soundCount then spaces out the next one.
					if(!(audio.isPlaying) && soundCount > soundDelay)
					{
						audio.Play();
						soundCount = 0.0f;
					}
				}
				else if(choose == 2)
				{
					audio.clip = myWalkSound2;
					if(!(audio.isPlaying) && soundCount > soundDelay)
					{
						audio.Play();
						soundCount = 0.0f;
					}
				}
			}
		}
		
		/*
		--------------------------------------------------------------
		This is where keyboard movement is broken out for desktop usage
		All keyboard aliases should go here.
		--------------------------------------------------------------
		*/
		else if (!useTouchMovement)
		{
			// The else-if chain moves along one axis per step, taking right, then left, then down,
			// then up when several keys are held; this mode neither rotates the sprite nor sets
			// any animator value.
			if ((Input.GetKey(KeyCode.RightArrow)) && (!dirPressed))
			{
				dirPressed = true;
				Vector3 newPosition = transform.position;
				newPosition.x += moveSpeedX;
				transform.position = newPosition;
			}
			else if ((Input.GetKey(KeyCode.LeftArrow)) && (!dirPressed))
			{
				dirPressed = true;
				Vector3 newPosition = transform.position;
				newPosition.x -= moveSpeedX;
				transform.position = newPosition;
			}
			else if ((Input.GetKey(KeyCode.DownArrow)) && (!dirPressed))
			{
				dirPressed = true;
				Vector3 newPosition = transform.position;
				newPosition.y -= moveSpeedY;
				transform.position = newPosition;
			}
			else if ((Input.GetKey(KeyCode.UpArrow)) && (!dirPressed))
			{
				dirPressed = true;
				Vector3 newPosition = transform.position;
				newPosition.y += moveSpeedY;
				transform.position = newPosition;
			}
			
			// Clearing dirPressed every step lets a held key move the player on each physics tick.
			dirPressed = false;
		}
	}
}
