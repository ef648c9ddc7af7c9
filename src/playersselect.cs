/*
 * Flips the static multiplayer flag, which playersicon shows as 2P or 1P, whenever a touch begins
 * on this object's collider, and plays a sound each time.
 */
using UnityEngine;


/// <summary>
/// Multiplayer script
/// </summary>
public class playersselect : MonoBehaviour {
	
	public static bool multiplayer;
	
	// Update is called once per frame
	void Update () {
		
			for (int i=0;i<Input.touches.Length;i++){
			Touch touch=Input.touches[i];
			Ray ray= Camera.main.ScreenPointToRay(touch.position);
	
			RaycastHit hit=new RaycastHit();
			if(Physics.Raycast(ray,out hit,1000)){
				if(hit.collider.gameObject==gameObject){
					switch(touch.phase){
	
					// Two touches that begin on it in one frame flip it twice.
					case TouchPhase.Began:
						
						if (multiplayer == false){
							multiplayer = true;
							audio.Play ();
						}
						else if (multiplayer == true)
						{
							multiplayer = false;
							audio.Play ();
						}
						break;
					}
				}
			}
		}
	}
}
