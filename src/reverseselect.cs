/*
 * Toggles the static reverse flag, which reverseicon shows as an arrow, when a touch begins on
 * this object's collider, with a sound on every flip.
 */
using UnityEngine;


/// <summary>
/// Reverse script
/// </summary>
public class reverseselect : MonoBehaviour {

	/// <summary>
	/// The flag is static and never reset here, so it outlasts this object.
	/// </summary>
	public static bool reverse;
	
	// Update is called once per frame
	void Update () {
				
		for (int i=0;i<Input.touches.Length;i++){
			Touch touch=Input.touches[i];
			Ray ray= Camera.main.ScreenPointToRay(touch.position);
	
			RaycastHit hit=new RaycastHit();
			if(Physics.Raycast(ray,out hit,1000)){
				if(hit.collider.gameObject==gameObject){
					switch(touch.phase){
	
					case TouchPhase.Began:
						
						if (reverse == false){
							reverse = true;
							audio.Play ();
						}
						else if (reverse == true)
						{
							reverse = false;
							audio.Play ();
						}
						break;
					}
				}
			}
		}
	}
}
