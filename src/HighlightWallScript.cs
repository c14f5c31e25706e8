using UnityEngine;

/// <summary>
/// Cycles the material colour between its starting value and highlightColor, one leg every
/// timeForFading seconds.
/// </summary>
public class HighlightWallScript : MonoBehaviour {
	public Color highlightColor;
	public float timeForFading=5;
	private float timeCount;
	private bool reverse;
	private Color startColor;

	// Use this for initialization
	void Start () {
		timeCount =0;
		reverse=false;
		startColor=renderer.material.color;
	}
	
	// Update is called once per frame
	void FixedUpdate () {
		//compute alpha value
		if (!reverse){
			timeCount+=Time.fixedDeltaTime;
			// The weight runs from 1 down to 0, so this leg begins at highlightColor and fades to
			// startColor.
			renderer.material.color = Color.Lerp(startColor,highlightColor,(timeForFading-timeCount)/timeForFading);
			if (timeCount>=timeForFading){
				reverse=true;
				timeCount =0;
			}
		}//from bright to dark
		else{
			timeCount+=Time.fixedDeltaTime;
			// Here the fade goes the other way, from startColor back to highlightColor, so the
			// pulse stays continuous.
			renderer.material.color = Color.Lerp(highlightColor,startColor,(timeForFading-timeCount)/timeForFading);
			if (timeCount>=timeForFading){
				reverse=false;
				timeCount =0;
			}
		}//from dark to bright
	}
}
