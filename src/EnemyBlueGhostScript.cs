using UnityEngine;

/// <summary>
/// State machine for the ghost: patrol, chase, attack and a one-frame wisp, each shown by turning
/// on one behaviour script and turning the others off.
/// </summary>
public class EnemyBlueGhostScript : MonoBehaviour {
	
	private EnemyState myCurrentState;
	public GameObject initialPatrolPoint;
	public GameObject victim;
	private Animator anim;
	public AudioClip wispingSound;
	
	// Use this for initialization
	void Start () 
	{	
		//get a reference to the animator component
		anim = GetComponent<Animator>();
		
		//disable the behavior scripts
		(GetComponent("PatrolScript") as MonoBehaviour).enabled = false;
		(GetComponent("ChaseScript") as MonoBehaviour).enabled = false;
		(GetComponent("BlueAttackScript") as MonoBehaviour).enabled = false;
		
		//set the enemy to patrol state
		myCurrentState = EnemyState.ENEMY_STATE_PATROL;
	}
	
	// Update is called once per frame
	void Update () 
	{
		//same update code for all variable
		SetStateBehavior();
	}
	
	//called when a radius touches the enemy
	void OnTriggerEnter2D(Collider2D other)
	{	
		//if this radius is the light radius, and we are transitioning TO ATTACK
		if(other.gameObject.tag == "LightRadius")
		{
			Debug.Log("Ghost Has Entered Light Radius!!");
			
			// Only patrol and chase move to attack, so re-entering the light while already
			// attacking does not mark the player again.
			if(myCurrentState == EnemyState.ENEMY_STATE_PATROL)
			{
				Debug.Log("Ghost was patrolling!");
				//set the state to attack
				myCurrentState = EnemyState.ENEMY_STATE_ATTACK;
				Debug.Log("Ghost is attacking!");
				
				//FOR SURE we were attacked
				PlayerAttributesScript tempAttributes = victim.GetComponent<PlayerAttributesScript>();
				tempAttributes.isAttacked = true;
			}
			
			else if(myCurrentState == EnemyState.ENEMY_STATE_CHASE)
			{
				Debug.Log("Ghost was chasing!");
				//set the state to attack
				myCurrentState = EnemyState.ENEMY_STATE_ATTACK;
				Debug.Log("Ghost is attacking!");
				
				//FOR SURE we were attacked
				PlayerAttributesScript tempAttributes = victim.GetComponent<PlayerAttributesScript>();
				tempAttributes.isAttacked = true;
			}
		}

		
	}
	
	//tells us when a radius has left us
	void OnTriggerExit2D(Collider2D other)
	{
		//this is the light radius, and the ghost has happily feasted.
		if (other.gameObject.tag == "LightRadius")
		{
			
			//if we were in attack state..
			if(myCurrentState == EnemyState.ENEMY_STATE_ATTACK)
			{
				// Entering attack never turns these off here, so the lamp is set back on and
				// un-flickered in case the attack scripts changed it.
				victim.transform.FindChild("Lamp").GetComponent<LightFlickerScript>().IsAttacked = false;
				victim.transform.FindChild("Lamp").light.enabled =true;
				
				//set the current state
				myCurrentState = EnemyState.ENEMY_STATE_CHASE;
				
				//set all of the vars that should be cleared
				ClearVariablesForAttackScript();
				ClearVariablesForChaseScript();
			}
		}
		
		else if (other.gameObject.tag == "ChaseRadius")
		{
			Debug.Log("Ghost Has Exited Chase Radius!!");
			
			if (myCurrentState == EnemyState.ENEMY_STATE_CHASE)
			{
				Debug.Log("Ghost was chasing!");
				//set all of the vars that should be cleared
				ClearVariablesForChaseScript();
				ClearVariablesForPatrolScript();
				//got to patrol
				myCurrentState = EnemyState.ENEMY_STATE_WISPING;
				Debug.Log("Ghost is wisping!");
			}
		}
	}
	
	//sets the object to do the necessary behaviors of his "myCurrentState",
	//and disables the others
	private void SetStateBehavior()
	{
		//PATROL STATE
		if(myCurrentState == EnemyState.ENEMY_STATE_PATROL)
		{
			//enable the patrol animation
			anim.SetBool("patrolling", true);
			anim.SetBool("attacking", false);
			
			//enable
			(GetComponent("PatrolScript") as MonoBehaviour).enabled = true;
			//disable
			(GetComponent("ChaseScript") as MonoBehaviour).enabled = false;
			(GetComponent("BlueAttackScript") as MonoBehaviour).enabled = false;
		}
		
		//CHASE STATE
		else if (myCurrentState == EnemyState.ENEMY_STATE_CHASE)
		{
			//disable the patrol animation
			anim.SetBool("patrolling", false);
			anim.SetBool("attacking", false);
			
			//enable
			(GetComponent("ChaseScript") as MonoBehaviour).enabled = true;
			//disable
			(GetComponent("PatrolScript") as MonoBehaviour).enabled =false;
			(GetComponent("BlueAttackScript") as MonoBehaviour).enabled = false;
		}
		
		//ATTACK STATE
		else if (myCurrentState == EnemyState.ENEMY_STATE_ATTACK)
		{
			//disable the patrol animation
			anim.SetBool("patrolling", false);
			anim.SetBool("attacking", true);
			
			//enable
			(GetComponent("BlueAttackScript") as MonoBehaviour).enabled = true;
			//disable
			(GetComponent("PatrolScript") as MonoBehaviour).enabled = false;
			(GetComponent("ChaseScript") as MonoBehaviour).enabled = false;
		}
		
		//WISPING STATE - This state only persists for 1 frame
		else if (myCurrentState == EnemyState.ENEMY_STATE_WISPING)
		{
			//start patrol script
			(GetComponent("PatrolScript") as MonoBehaviour).enabled = true;
			GetComponent<PatrolScript>().IsWisping = true;
		
			//set the state to patrol
			myCurrentState = EnemyState.ENEMY_STATE_PATROL;
		
			//play our audio
			audio.clip = wispingSound;
			audio.Play();
		
			//disable other scripts
			(GetComponent("ChaseScript") as MonoBehaviour).enabled = false;
			(GetComponent("BlueAttackScript") as MonoBehaviour).enabled = false;
		}
	}
	
	//clears variables in the patrol script
	private void ClearVariablesForPatrolScript()
	{
	}
	
	//clears the variables that need to be cleared in the attack script for the next activation
	private void ClearVariablesForAttackScript()
	{
		//Get a reference to our Attack Script
		BlueAttackScript tempAttack = GetComponent<BlueAttackScript>();
		//get a reference to the player's attributes
		PlayerAttributesScript tempAttributes = victim.GetComponent<PlayerAttributesScript>();
		
		//clear the necessary variables
		tempAttributes.isAttacked = false;
		// Reset so the next attack starts draining from zero elapsed time and zero damage.
		tempAttack.ElapsedDrainTime = 0f;
		tempAttack.GemDamageIncrement = 0;
	}
	
	//clears the variables for the chase script for the next activation
	private void ClearVariablesForChaseScript()
	{
		//Get a reference to our Chase Script
		ChaseScript tempChase = GetComponent<ChaseScript>();
		tempChase.chaseDelayCounter = 0f;
	}

}
