/*
 * Ends the run when the car touches an object named "sprinter" or slides sideways too hard. Each
 * frame the car's lateral speed, read from tyresmoke.sidespeed, picks a water-level texture, and
 * the spill checks after it can override that. Contact time builds a static counter separate from
 * penaltytimer's.
 */
using UnityEngine;

/// <summary>
/// Penaltytimer.
/// </summary>
public class penaltytimerwater : MonoBehaviour {

	public static float penaltyTimer;
	public float waterlevel;
	public bool IncreaseTime;
	public GUITexture waterhealth;
	public Texture2D water;
	public Texture2D water_1;
	public Texture2D water_2;
	public Texture2D water_3;
	public Texture2D water_4;
	public Texture2D water1;
	public Texture2D water2;
	public Texture2D water3;
	public Texture2D water4;
	public Texture2D waterspilled;
	public GUITexture menubutton;
	public GUITexture retrybutton;
	public GUITexture waterspill;
	
	public void Awake()
	{
	
		penaltyTimer = 0;
		menubutton = GameObject.Find ("menu").guiTexture;
		retrybutton = GameObject.Find ("retry").guiTexture;
		waterspill = GameObject.Find ("waterspill").guiTexture;
		waterspill.guiTexture.enabled = false;
	}
	
	public void Update()
	{
		if (IncreaseTime == true) 
		{
			penaltyTimer += Time.deltaTime;
			Handheld.Vibrate ();
		}
		
		waterlevel = tyresmoke.sidespeed;
		
		// Bands share their edges and later checks overwrite earlier ones, so -16 shows water_3
		// and 2 shows water1, while -10 falls only in the -13 to -7 band and shows water_2.
		// Between 18 and 18.6 in magnitude nothing matches and the texture is kept.
		if (waterlevel <=-16  && waterlevel >=-18 ) 
		{
			waterhealth.texture = water_4;
		} 
		if (waterlevel <=-13 && waterlevel >=-16 ) 
		{
			waterhealth.texture = water_3;
		}
		if (waterlevel <=-7 && waterlevel >=-13) 
		{
			waterhealth.texture = water_2;
		} 
		if (waterlevel <=-2 && waterlevel >=-7  ) 
		{
			waterhealth.texture = water_1;
		}
		if (waterlevel <=2  && waterlevel >=-2 ) 
		{
			waterhealth.texture = water;
		}
		if (waterlevel >=2  && waterlevel <=7 ) 
		{
			waterhealth.texture = water1;
		}
        if (waterlevel >=7  && waterlevel <=13 ) 
		{
			waterhealth.texture = water2;
		}
		if (waterlevel >=13  && waterlevel <=16 ) 
		{
			waterhealth.texture = water3;
		}
		if (waterlevel >=16  && waterlevel <=18 ) 
		{
			waterhealth.texture = water4;
		}

		// This runs after the bands, so the spilled texture replaces whatever they chose.
		if (penaltyTimer >=0.01f) 
		{
			waterhealth.texture = waterspilled;
			carcontrol.go = false;
		menubutton.guiTexture.enabled = true;
		retrybutton.guiTexture.enabled = true;
		waterspill.guiTexture.enabled = true;
		}
	
		// A sideways speed of 18.6 or more in either direction also stops the car and shows the
		// spill, vibrating every frame it lasts.
		if (waterlevel >= 18.6f) 
		{
		carcontrol.go = false;
		menubutton.guiTexture.enabled = true;
		retrybutton.guiTexture.enabled = true;
		Handheld.Vibrate ();
		waterspill.guiTexture.enabled = true;
		}
			if (waterlevel <= -18.6f) 
		{
		carcontrol.go = false;
		menubutton.guiTexture.enabled = true;
		retrybutton.guiTexture.enabled = true;
		Handheld.Vibrate ();
		waterspill.guiTexture.enabled = true;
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
