using UnityEngine;

/// <summary>
/// Printout for penaltytime.
/// </summary>
public class printpenaltytime : MonoBehaviour {
	
	// Update is called once per frame
	void Update () {
		
		// Shows the static penalty from penaltytimer with two decimals.
		GetComponent<GUIText>().text = "Penalty: " + penaltytimer.penaltyTimer.ToString("f2");
		
	}
}
