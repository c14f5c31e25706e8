using UnityEngine;

/// <summary>
/// Removes this object when it touches something named Player.
/// </summary>
public class DestroyOnPlayerCollisionScript : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnTriggerEnter2D(Collider2D col)
	{
		// Matching is by object name, so the player object must be named exactly Player.
		if(col.name == "Player")
			Destroy(gameObject);
	}

}
