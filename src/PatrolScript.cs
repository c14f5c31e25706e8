/*
 * Steers a 2D object along a path of scene points and shows one of two sprites depending on
 * IsWisping. Each frame Update steers toward the point at patrolCounter, scales the unit heading
 * by speed, and FixedUpdate applies the result as rigidbody velocity. When the object comes within
 * 0.2 units on both axes, patrolCounter steps by the current direction, and the reached point's
 * tag decides whether the walk turns back or wraps.
 */
using UnityEngine;

public class PatrolScript : MonoBehaviour
{
	public bool IsWisping;
	public Sprite wispingSprite;
	public Sprite normalPatrolSprite;


	public Vector2 speed = new Vector2(10, 10);

	private Vector2 movement;

	private Animator anim;

	public Vector2[] enemyPatrolPath;
	public GameObject[] myPatrolPoints;
	
	/// <summary>
	/// Index of the current target, shared by both path-following methods; it must stay a valid
	/// index into the array in use.
	/// </summary>
	public int patrolCounter = 0;

	/// <summary>
	/// Keeps the last heading on frames where a point is reached, because those frames do not
	/// recompute it.
	/// </summary>
	private Vector2 direction = new Vector2(0, 0);

	private int currentPatrolDirection = 1;

	// Use this for initialization
	void Start ()
	{
		anim = GetComponent<Animator>();
	}

	void Update ()
	{

		if (IsWisping) {
			GetComponent<SpriteRenderer>().sprite = wispingSprite;
		}
		else {
			GetComponent<SpriteRenderer>().sprite = normalPatrolSprite;
		}

		SetPatrolBasedOnPatrolPoints();

		// For example, speed (10,10) with heading (0.6,0.8) gives a velocity of (6,8).
		movement = new Vector2(speed.x * direction.x, speed.y * direction.y);
	}

	void FixedUpdate()
	{
		rigidbody2D.velocity = movement;
	}
	
	Vector2 GetHeadingTowardsNextPatrolVector(int i)
	{
		Vector2 currentPosition = new Vector2(transform.position.x, transform.position.y);
		Vector2 vectorToTarget = enemyPatrolPath[i] - currentPosition;
		float distanceToTarget = vectorToTarget.magnitude;
		// Only reached when outside the 0.2 box, so the distance is never zero here.
		Vector2 headingTowardsTarget = vectorToTarget/distanceToTarget;
		return headingTowardsTarget;
	}

	Vector2 GetHeadingTowardsNextPatrolPoint(int i)
	{
		Vector2 currentPosition = new Vector2(transform.position.x, transform.position.y);

		Vector2 vectorToTarget = new Vector2(myPatrolPoints[i].transform.position.x, myPatrolPoints[i].transform.position.y) - currentPosition;
		float distanceToTarget = vectorToTarget.magnitude;
		Vector2 headingTowardsTarget = vectorToTarget/distanceToTarget;
		return headingTowardsTarget;
	}
	
	void SetPatrolBasedOnVectors()
	{
		Vector2 currentPosition = new Vector2(transform.position.x, transform.position.y);

		if	((currentPosition.x >= enemyPatrolPath[patrolCounter].x - .2f)
		     && 
		     (currentPosition.y >= enemyPatrolPath[patrolCounter].y - .2f)
		     &&
		     (currentPosition.x <= enemyPatrolPath[patrolCounter].x + .2f)
		     && 
		     (currentPosition.y <= enemyPatrolPath[patrolCounter].y + .2f)
		     )
		{
			patrolCounter++;
			
			// Wraps to 0 after the last entry, so this path loops forward forever.
			if(patrolCounter >= enemyPatrolPath.Length)
			{
				patrolCounter = 0;
			}
		}
		else
		{
			direction = GetHeadingTowardsNextPatrolVector(patrolCounter);
		}
	}

	void SetPatrolBasedOnPatrolPoints()
	{
		int positiveDirection = 1;
		int negativeDirection = -1;

		Vector2 currentPosition = new Vector2(transform.position.x, transform.position.y);

		if	((currentPosition.x >= myPatrolPoints[patrolCounter].transform.position.x - .2f)
		     && 
		     (currentPosition.y >= myPatrolPoints[patrolCounter].transform.position.y - .2f)
		     &&
		     (currentPosition.x <= myPatrolPoints[patrolCounter].transform.position.x + .2f)
		     && 
		     (currentPosition.y <= myPatrolPoints[patrolCounter].transform.position.y + .2f)
		     )
		{
			// Reaching any point clears the flag, so Update shows the normal sprite from the next
			// frame on.
			IsWisping = false;
			if(myPatrolPoints[patrolCounter].tag == "StartPoint")
			{
				currentPatrolDirection = positiveDirection;
			}
			else if(myPatrolPoints[patrolCounter].tag == "ReversePoint")
			{
				// Turns back only when the ReversePoint is the last element.
				if(patrolCounter == myPatrolPoints.Length - 1)
				{
					//Last point in path
					currentPatrolDirection = negativeDirection;
				}
			}
			else if(myPatrolPoints[patrolCounter].tag == "LoopPoint")
			{
				//This is going back to origin, so reset counter.
				if(patrolCounter == myPatrolPoints.Length - 1)
				{
					// Set to -1 so that adding the forward direction of 1 gives index 0.
					patrolCounter = -1;
				}
			}

			// For example, at index 3 heading back (-1), the next target is index 2.
			patrolCounter = patrolCounter + currentPatrolDirection;
		}
		else
		{
			direction = GetHeadingTowardsNextPatrolPoint(patrolCounter);
		}
	}
}
