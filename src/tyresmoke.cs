using UnityEngine;

/// <summary>
/// Simulates the wheel marks and skidmarks.
/// </summary>
public class tyresmoke : MonoBehaviour {
	
    public float forwardspeed;
	public static float sidespeed;
	public AudioSource burnout;
	public GameObject leftwheel;
	public GameObject rightwheel;
	public GameObject leftrear;
	public GameObject rightrear;
	public static float steerangle;
	public int audioClipSpeed=15;
	float frontspin;
	
	public void Start () {
		
		Component[] audioSources = GetComponents(typeof(AudioSource));
		// Takes the second AudioSource on this object; a single source makes this index fail.
		burnout = (AudioSource)audioSources[1];
		burnout.enabled=false;
		leftwheel = GameObject.Find("FLWheel");
		rightwheel = GameObject.Find("FRWheel");
		leftrear = GameObject.Find("RLWheel");
		rightrear = GameObject.Find("RRWheel");
	}
	
    // Update is called once per frame
    void Update (){
		
        // Uses last frame's sideways speed, since sidespeed is updated only below.
        steerangle = sidespeed * 3;
        forwardspeed = transform.InverseTransformDirection(rigidbody.velocity).z;
        // Static, so the spill gauge in penaltytimerwater reads this value each frame.
        sidespeed = transform.InverseTransformDirection(rigidbody.velocity).x;
		leftwheel.transform.localRotation = Quaternion.Euler(new Vector3(frontspin, steerangle, 0));
        rightwheel.transform.localRotation = Quaternion.Euler(new Vector3(frontspin, steerangle, 0));		
		// Rotates by forward speed every frame, so wheel spin speed also depends on frame rate.
		leftrear.transform.Rotate (forwardspeed,0,0); // Rear wheels should remain still and be rotated in the forward direction.
		rightrear.transform.Rotate (forwardspeed,0,0);
		leftwheel.transform.Rotate (forwardspeed,0,0);
		rightwheel.transform.Rotate (forwardspeed,0,0);
		// The steer above sets the front wheels afresh, so their spin is carried here.
		frontspin = (frontspin + forwardspeed) % 360;
		
	
		// Lateral speed within plus or minus 5 counts as no skid.
		if (sidespeed <= 5 && sidespeed >= -5 )
		{
			particleSystem.enableEmission = false; // Skidmarks and smoke are only emmited if there's lateral movement
			burnout.enabled=false;
		}
		else if (forwardspeed>=3)
		{
			particleSystem.enableEmission = true;
			burnout.enabled =true;
		}
		
			// With audioClipSpeed 15, a speed of 30 gives pitch 2, clamped to 0.8 through 4.
			float pitch =rigidbody.velocity.magnitude/audioClipSpeed;
			burnout.pitch = Mathf.Clamp(pitch, 0.8f, 4f);
			/* Depending on car speed, the pitch of the burnout is increased,
			simulating effect of skidding in a higher speed
			*/

    }

}
