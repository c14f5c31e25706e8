/*
 * Trigger callbacks store the code block or artifact the player's collider touches in
 * CurrentInteractableObject, which InteractButtonScript polls each frame. Completed code blocks
 * are skipped on entry. Leaving any code block or artifact clears the field, even when a different
 * object is still held.
 */
using UnityEngine;

public class InteractScript : MonoBehaviour {

	public GameObject CurrentInteractableObject;

	public GameObject player;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnTriggerEnter2D (Collider2D other ) {
		if (other.gameObject.tag == "CodeBlock" && !other.gameObject.GetComponent<CodeBlockScript>().blockIsCompleted) {
			CurrentInteractableObject = other.gameObject;
		}
		else if (other.gameObject.name == "Artifact") {
			print("Artifact In Interact Range!\n");
			CurrentInteractableObject = other.gameObject;
		}
	}

	void OnTriggerExit2D (Collider2D other){
		if (other.gameObject.tag == "CodeBlock") {
			CurrentInteractableObject = null;	
		}
		else if (other.gameObject.name == "Artifact") {
			CurrentInteractableObject = null;	
		}

	}
}
