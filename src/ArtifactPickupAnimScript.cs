/*
 * Shrinks an artifact sprite while pulling it toward interactButtonCenterPosition, then destroys
 * the object once the animation time has run out.
 */
using UnityEngine;

public class ArtifactPickupAnimScript : MonoBehaviour {

	public Vector2 speed = new Vector2(10, 10);
	private Vector2 movement = new Vector2(0, 0);
	private float TotalTimeOfArtifactAnim = 0.8f;
	private float elapsedTimeOfArtifactAnim;
	public Vector2 interactButtonCenterPosition;
	
	
	// Use this for initialization
	void Start () {
		elapsedTimeOfArtifactAnim = 0;
		// Start replaces the 0.8 initializer, so the animation lasts 1.2 seconds and the scale
		// falls from 2 to about 1.
		TotalTimeOfArtifactAnim = 1.2f;
		transform.localScale = new Vector3(1f,1f,1f);
	}
	
	// Update is called once per frame
	void Update () {
		
		if(elapsedTimeOfArtifactAnim < TotalTimeOfArtifactAnim )
		{
			elapsedTimeOfArtifactAnim += Time.deltaTime;
			float progress = elapsedTimeOfArtifactAnim/TotalTimeOfArtifactAnim;
			transform.localScale = new Vector3(2.0f - progress, 2.0f - progress, 1f);
					
			Vector2 artifactPosition = new Vector2(transform.position.x, transform.position.y);
			Vector2 headingToButton = this.interactButtonCenterPosition - artifactPosition;

			// Each frame covers a share of the remaining distance: with speed 10, a 0.02-second
			// frame and progress 0.5, it closes 10% of the gap, so the pull starts slowly and
			// speeds up.
			movement = new Vector2(
					speed.x * headingToButton.x * Time.deltaTime * progress,
					speed.y * headingToButton.y * Time.deltaTime * progress);

			transform.position = new Vector3(artifactPosition.x + movement.x, artifactPosition.y + movement.y, transform.position.z);
			
		} 
		else
		{
			Destroy (gameObject);
		}

	}
}
