using UnityEngine;

/// <summary>
/// Sits on a child trigger of a door and picks which way the parent door swings when the player
/// walks in.
/// </summary>
public class DoorTriggerAttributes : MonoBehaviour {
	
	public bool openNormal;
	
	// Use this for initialization
	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}
	
	void OnTriggerEnter2D (Collider2D col)
	{
		if (col.name == "Player")
		{
			if(openNormal)
			{
				// Expects the parent to carry a DoorScript; otherwise GetComponent returns null
				// and this call throws.
				transform.parent.GetComponent<DoorScript>().TryOpenNormal();
			}
			
			else if(!openNormal)
			{
				transform.parent.GetComponent<DoorScript>().TryOpenReverse();
			}
		}
	}
}
