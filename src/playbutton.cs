/*
 * Starts the opening camera animation and a sound when a touch begins on this object's collider.
 */
using UnityEngine;


/// <summary>
/// Play button.
/// </summary>
public class playbutton : MonoBehaviour {
	
	public GameObject camerapath;

	public void Awake () {
		
		// Restores normal speed and full volume each time this object loads.
		Time.timeScale = 1;
		AudioListener.volume = 1;
	}
	
	// Update is called once per frame
	void Update () {
		
		for (int i=0;i<Input.touches.Length;i++){
			Touch touch=Input.touches[i];
			Ray ray= Camera.main.ScreenPointToRay(touch.position);
	
			RaycastHit hit=new RaycastHit();
			// Rays reach 1000 units from the main camera.
			if(Physics.Raycast(ray,out hit,1000)){
				if(hit.collider.gameObject==gameObject){
					switch(touch.phase){
	
					case TouchPhase.Began:
						
						camerapath.animation["camerastart"].speed = 1;
						camerapath.animation.Play();
						audio.Play ();
						break;
							}
						}
					}
				}
			}
		}
