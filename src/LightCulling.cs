/*
 * Moves this object and all its children, inactive ones included, to the "PlayerInRoom" layer when
 * an object named "Player" enters its trigger, and back to "PlayerNotInRoom" when it leaves.
 */
using UnityEngine;

public class LightCulling : MonoBehaviour {

	LayerMask myMask;
	
	void Start () {
		myMask = gameObject.layer;
	}

	void Update () {
	
	}

	void OnTriggerEnter2D (Collider2D col) {
		if (col.name == "Player") {
			myMask = LayerMask.NameToLayer("PlayerInRoom");
			gameObject.layer = myMask;
			SetChildren(gameObject);
		}
	}
	
	void OnTriggerExit2D (Collider2D col) {
		if (col.name == "Player") {
			myMask = LayerMask.NameToLayer("PlayerNotInRoom");
			gameObject.layer = myMask;
			SetChildren(gameObject);
		}
	}

	public void SetChildren(GameObject parent){
		
		foreach(Transform child in parent.GetComponentsInChildren<Transform>(true)){
			child.gameObject.layer = myMask;
		}
	}
}
