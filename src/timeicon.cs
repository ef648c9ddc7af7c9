using UnityEngine;


/// <summary>
/// Printout for timeshift.
/// </summary>
public class timeicon : MonoBehaviour {
	
	// Update is called once per frame
	void Update () {
		
		// Mirrors the static time-of-day flag from timeselect every frame.
		if ( timeselect.night == true)
			GetComponent<TextMesh>().text = "night";
		
		else if (timeselect.night == false)
			GetComponent<TextMesh>().text = "day";
	}
}
