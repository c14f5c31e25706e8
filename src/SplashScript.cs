using UnityEngine;

public class SplashScript : MonoBehaviour {

	private float timeCount;
	public float timeDelay = 4;

	// Use this for initialization
	void Start () {
		timeCount = 0;
	}
	
	// Update is called once per frame
	void Update () {
		timeCount += Time.deltaTime;
		// Uses the frame delta, so the delay is counted in scaled seconds; with the default 4 it
		// loads the menu on the first frame past 4 seconds.
		if(timeCount > timeDelay){
			 Application.LoadLevel("MansionRaid_MainMenu");
		}
	}
}
