/*
 * Counts run time in a static total, shown by printstarttime, starting once a collider tagged
 * Player enters this trigger.
 */
using UnityEngine;

/// <summary>
/// Time script.
/// </summary>
public class timer : MonoBehaviour {
	
	public static float totalTime;
	public static bool startTime;
	
	public void Awake () {
		
		// Reset on each load.
		totalTime = 0;
		startTime = false;
		
	}

	public void Update () {
		
		if (startTime == true) 
		{
			totalTime += Time.deltaTime;
		}
	}
	
	public void OnTriggerEnter(Collider CollisionInfo){
	
		if (CollisionInfo.gameObject.tag =="Player") 
		{
			startTime = true;
		}
		
	}
}
