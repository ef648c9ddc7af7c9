using UnityEngine;

/// <summary>
/// Car control for a race.
/// </summary>
public class carcontrol : MonoBehaviour {
	
	/// <summary>
	/// Static so the penalty scripts can stop the car; set again on each scene load, so that a retry
	/// races again.
	/// </summary>
	public static bool go;
	
	public void Awake () {
		
		go = true;
	}
}
