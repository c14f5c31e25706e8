/*
 * Drains gems from the victim at a fixed cooldown once an initial delay has passed, with the
 * damage growing over time. Each frame marks the victim as attacked, and each drain also triggers
 * the GemTransfer animation, the lamp flicker and the attack sound.
 */
using UnityEngine;

public class BlueAttackScript : MonoBehaviour {
	public Vector2 speed = new Vector2(0, 0);
	private Vector2 movement;
	private Vector2 direction = new Vector2(0, 0);
	private Vector2 playerPosition = new Vector2(0, 0);
	public float DelayBeforeAttack = 2;
	public float DelayBeforeAttackCounter;

	public float BroodingDrainCooldown = 1;
	public float BroodingDrainCooldownCounter;

	public int StartingGemDamage = 2;
	private int CurrentGemDamage = 2;
	public int GemDamageIncrement;

	public float ElapsedDrainTime;

	public int damageDealt;
	public GameObject victim;
	public AudioClip ghostAttackSound;
	private GameObject gemTransfer;
	private Animator gemAnim;
	// Use this for initialization
	void Start () {
			gemTransfer = GameObject.Find ("GemTransfer");
			gemAnim = gemTransfer.GetComponent<Animator> ();
		}
		
		// Update is called once per frame
	void Update () {
			PlayerAttributesScript playerAttributes = victim.GetComponent<PlayerAttributesScript> ();
		playerAttributes.isAttacked = true;
		// Reset every frame so the attacked bool is true only on frames where a drain happens.
		gemAnim.SetBool("attacked", false);
		DelayBeforeAttackCounter += Time.deltaTime;

		BroodingDrainCooldownCounter += Time.deltaTime;

		ElapsedDrainTime += Time.deltaTime;

		// Both counters start on the first frame; with the defaults the first drain lands after 2
		// seconds and later ones every second.
		if(BroodingDrainCooldownCounter >= BroodingDrainCooldown && DelayBeforeAttackCounter >= DelayBeforeAttack)
		{
			gemAnim.SetBool("attacked", true);
			victim.transform.FindChild("Lamp").GetComponent<LightFlickerScript>().IsAttacked = true;
			audio.clip = ghostAttackSound;
			audio.Play();
			CurrentGemDamage = StartingGemDamage + GemDamageIncrement; //stays fixed until 4 seconds have passed
			playerAttributes.GemDrain(CurrentGemDamage);

			BroodingDrainCooldownCounter = 0;
			// Computed after the drain, so it applies to the next one: with the defaults, drains
			// at 2, 3 and 4 seconds deal 2, then the one at 5 seconds deals 3, since floor(4/4) is
			// 1.
			GemDamageIncrement= (int)Mathf.Floor(ElapsedDrainTime/4f);

		}
	}

	void FixedUpdate()
	{
		rigidbody2D.velocity = movement;
	}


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
