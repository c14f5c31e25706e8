/*
 * Steers this object's rigidbody toward the player: Update computes a velocity each frame and
 * FixedUpdate applies it, with no movement until chaseDelay seconds have accumulated.
 */
using UnityEngine;


public class ChaseScript : MonoBehaviour {
	public Vector2 speed = new Vector2(10, 10);
	public GameObject player;
	private Vector2 movement;
	private Vector2 direction = new Vector2(0, 0);
	public Vector2 playerPosition = new Vector2(0, 0);
	public float chaseDelay = 0.25f;
	public float chaseDelayCounter;
	private float angularDisplacementOfGhost;

	void Update()
	{
		playerPosition = player.transform.position;
		chaseDelayCounter += Time.deltaTime;

		if(chaseDelayCounter >= chaseDelay)
		{
			Vector2 myPosition;
			
			myPosition = new Vector2(transform.position.x, transform.position.y);
			// Outside a 0.2-unit box around the player the heading is recomputed; inside it the
			// last heading is kept, so a zero distance is never divided.
			if(!(myPosition.x >= playerPosition.x - 0.2f && myPosition.y >= playerPosition.y - 0.2f &&
			   	myPosition.x <= playerPosition.x + 0.2f && myPosition.y <= playerPosition.y + 0.2f))
			{
				direction = GetHeadingTowardsPlayer();
			}
			movement = new Vector2(
				speed.x * direction.x,
				speed.y * direction.y);
		}
		else
		{
			movement = new Vector2(
				0 * direction.x,
				0 * direction.y);
		}
	}

	void FixedUpdate()
	{

		rigidbody2D.velocity = movement;
	}

	/// <summary>
	/// Dividing the heading by its length gives a unit vector, so speed alone sets how fast the
	/// ghost moves.
	/// </summary>
	private Vector2 GetHeadingTowardsPlayer()
	{
		Vector2 heading;
		float distance;
		Vector2 direction;
		Vector2 myPosition;

		myPosition = new Vector2(transform.position.x, transform.position.y);

		heading = playerPosition - myPosition;
		distance = heading.magnitude;
		direction = heading / distance;

		return direction;
	}
}
