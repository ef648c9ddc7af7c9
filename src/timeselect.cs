/*
 * Toggles the static night flag, which timeicon shows as night or day, when a touch begins on this
 * object's collider, and plays a sound on each flip.
 */
using UnityEngine;


/// <summary>
/// Time-shift script
/// </summary>
public class timeselect : MonoBehaviour {
	
	public static bool night;
	
	// Update is called once per frame
	void Update () {
		
			for (int i=0;i<Input.touches.Length;i++){
			Touch touch=Input.touches[i];
			Ray ray= Camera.main.ScreenPointToRay(touch.position);
	
			RaycastHit hit=new RaycastHit();
			// Only the first collider hit within 1000 units counts.
			if(Physics.Raycast(ray,out hit,1000)){
				if(hit.collider.gameObject==gameObject){
					switch(touch.phase){
	
					case TouchPhase.Began:
						
						if (night == false){
							night = true;
							audio.Play ();
						}
						else if (night == true)
						{
							night = false;
							audio.Play ();
						}
						break;
					}
				}
			}
		}
	}
}
