using UnityEngine;


/// <summary>
/// Printout for reverse.
/// </summary>
public class reverseicon : MonoBehaviour {
	
	// Update is called once per frame
	void Update () {
		
		// Shows an arrow for the static direction chosen in reverseselect.
		if ( reverseselect.reverse == true)
			GetComponent<TextMesh>().text = "<-";
		
		else if (reverseselect.reverse == false)
			GetComponent<TextMesh>().text = "->";
	}
}
