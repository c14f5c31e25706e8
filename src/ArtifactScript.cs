using UnityEngine;

/// <summary>
/// Holds the color and symbol ids that identify a collected artifact.
/// </summary>
public class ArtifactScript : MonoBehaviour {

	public int colorID;
	public int symbolID;


	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
