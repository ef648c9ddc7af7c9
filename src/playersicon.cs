using UnityEngine;


///<summary>
/// Printout for multiplayer.
/// </summary>
public class playersicon : MonoBehaviour {

	// Update is called once per frame
	void Update () {
		
		// Mirrors the static player count chosen in playersselect every frame.
		if ( playersselect.multiplayer == true)
			GetComponent<TextMesh>().text = "2P";
		
		else if (playersselect.multiplayer == false)
			GetComponent<TextMesh>().text = "1P";
	}
}
