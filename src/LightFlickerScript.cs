using UnityEngine;

/// <summary>
/// Keeps the light at its normal colour, or flickers it red at slightly random intervals while
/// IsAttacked is set.
/// </summary>
public class LightFlickerScript : MonoBehaviour {

	public bool IsAttacked;

	Color myLightColor = new Color(252/255f, 253/255f, 194/255f, 1);

	public float flickerCooldown = .1f;
	float flickerCooldownMin;
	float flickerCounter;

	
	// Use this for initialization
	void Start () {
		flickerCooldownMin = flickerCooldown;
	}
	
	// Update is called once per frame
	void Update () {
	
		if(IsAttacked){
			AttackFlicker();
		}
		else{
			// Restores the colour but not the enabled state, so a light switched off mid-flicker
			// stays off.
			light.color = myLightColor;
		}
	}	
	void AttackFlicker(){
		
		flickerCounter += Time.deltaTime;
		
		if(flickerCounter >= flickerCooldown){
			light.enabled = !light.enabled;
			light.color = Color.red;
			flickerCounter = 0;
			// Each new cooldown is drawn from the starting one up to .05 seconds more.
			flickerCooldown = Random.RandomRange(flickerCooldownMin, flickerCooldownMin + .05f);
		}
	}
}
