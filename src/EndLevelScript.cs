using UnityEngine;

/// <summary>
/// Trigger volume at the level exit; touching it hands off to the level transition.
/// </summary>
public class EndLevelScript : MonoBehaviour {

	public GameObject LevelTransition;
	private LevelTransitionScript myLevelTransitionScript;
	
	// Use this for initialization
	void Start () 
	{
		// LevelTransition must be assigned in the inspector and carry a LevelTransitionScript, or
		// the trigger will throw.
		myLevelTransitionScript = LevelTransition.GetComponent<LevelTransitionScript>();
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}
	
	
	void OnTriggerEnter2D(Collider2D col)
	{
		//did we touch the player?
		if(col.name == "Player")
		{
			//tell the level transition that the level is over!!
			myLevelTransitionScript.levelCompleted = true;
		}
	}
}
