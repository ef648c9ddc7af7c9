/*
 * Adds up, in a static counter shown by printpenaltytime, the time the car spends touching an
 * object named "sprinter". Collisions switch IncreaseTime on and off. Update then adds elapsed
 * time, vibrates and picks a tofu texture from the total.
 */
using UnityEngine;

/// <summary>
/// Penalty timer for the tofu shake.
/// </summary>
public class penaltytimer : MonoBehaviour {
	
	public static float penaltyTimer;
	public bool IncreaseTime;
	public GUITexture tofuhealth;
	public Texture2D tofu;
	public Texture2D tofu1;
	public Texture2D tofu2;
	public Texture2D tofu3;
	public Texture2D tofu4;
	public Texture2D tofu5;
	public Texture2D tofu6;
	public GUITexture menubutton;
	public GUITexture retrybutton;
	
	public void Awake()
	{
	
		penaltyTimer = 0;
		menubutton = GameObject.Find ("menu").guiTexture;
		retrybutton = GameObject.Find ("retry").guiTexture;
	}
	
	public void Update()
	{
		if (IncreaseTime == true) 
		{
			penaltyTimer += Time.deltaTime;
			Handheld.Vibrate ();
		}
		
		// Later checks overwrite earlier ones, so the highest threshold reached wins: 0.06 gives
		// tofu3. Between 0 and 0.01 no check matches and the texture stays unchanged.
		if (penaltyTimer ==0) tofuhealth.texture = tofu;
		if (penaltyTimer >=0.01f) tofuhealth.texture = tofu1;
		if (penaltyTimer >=0.03f) tofuhealth.texture = tofu2;
		if (penaltyTimer >=0.05f) tofuhealth.texture = tofu3;
       	if (penaltyTimer >=0.07f) tofuhealth.texture = tofu4;
		if (penaltyTimer >=0.08f) tofuhealth.texture = tofu5;
		// From 0.1 seconds on, carcontrol.go is cleared and the menu and retry buttons are shown.
		if (penaltyTimer >=0.1f)
		{
			tofuhealth.texture = tofu6;
			carcontrol.go = false;
			menubutton.guiTexture.enabled = true;
			retrybutton.guiTexture.enabled = true;
		}
	}
	
	public void OnCollisionEnter(Collision Col){
	
		if (Col.gameObject.name == "sprinter") 
		{
			IncreaseTime = true;
			
		}
		
		
		
	}
	
	public void OnCollisionExit(Collision Col){
	if (Col.gameObject.name == "sprinter") 
		{
			IncreaseTime = false;
			
		}
	}
}
