using UnityEngine;

/// <summary>
/// Menu and retry buttons, shown by the penalty timers when a run ends.
/// </summary>
public class racemenu : MonoBehaviour {
	
	public GUITexture menubutton;
	public GUITexture retrybutton;
	
	public void Awake () {
		
		menubutton = GameObject.Find ("menu").guiTexture;
		retrybutton = GameObject.Find ("retry").guiTexture;
	}
	
	// Update is called once per frame
	void Update () {
		
		foreach (Touch touch in Input.touches) {
			if (touch.phase == TouchPhase.Began) {
				// HitTest answers for a hidden button too, so each checks that it is shown.
				if (menubutton.HitTest (touch.position) && menubutton.enabled == true)
					Application.LoadLevel ("menu");
				if (retrybutton.HitTest (touch.position) && retrybutton.enabled == true)
					Application.LoadLevel (Application.loadedLevel);
			}
		}
	}
}
