using UnityEngine;

/// <summary>
/// Car control for a multiplayer race.
/// </summary>
public class carcontrolmultiplayer : MonoBehaviour {
	
	/// <summary>
	/// Static so networkconnnect can hold the car back until its countdown ends.
	/// </summary>
	public static bool go;
}
