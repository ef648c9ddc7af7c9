using UnityEngine;

/// <summary>
/// Printout for time.
/// </summary>
public class printstarttime : MonoBehaviour {
	
	// Update is called once per frame
	void Update () {
		
		// Shows the static lap time with two decimals.
		GetComponent<GUIText>().text = "Time: " + timer.totalTime.ToString("f2");
		
	}
}
