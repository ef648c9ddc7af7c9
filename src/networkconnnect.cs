/*
 * Runs a two-player network race lobby driven by touches. Awake finds the buttons by object name
 * and resets everything. Update checks each tap in order: picking player 1 or 2 sets player and
 * shows the cars. A car tap stores choice; player 1 starts a one-slot server and shows its IP,
 * while player 2 opens a keyboard to type the host's IP. Go then either sends Readytorace to
 * everyone or connects to the typed IP. While the counter is shown, Startrace counts down and
 * finally sets carcontrolmultiplayer.go.
 */
using UnityEngine;

[System.Serializable]
public class networkconnnect : MonoBehaviour
{
	public GUITexture gobutton;
	public bool useNAT;
	/// <summary>
	/// The server listens on this port, and the client connects to it too, so both devices must use
	/// the same value.
	/// </summary>
	public int listenPort = 25007;
	public GameObject ipadress;
	public GameObject startgame;
	public GUITexture menubutton;
	public GUITexture retrybutton;
	public GUITexture pausebutton;
	/// <summary>
	/// Static, so it keeps the last typed IP across scene loads. It is the keyboard's starting text
	/// and is replaced by the typed text on go.
	/// </summary>
	static public string connectip = "10.0.0.1";
	/// <summary>
	/// Opened only in the player-2 car branch and read on the go tap.
	/// </summary>
	private TouchScreenKeyboard keyboard;
	public GameObject counter;
	/// <summary>
	/// Seconds left in the pre-race countdown, run down by Startrace.
	/// </summary>
	public float countdown = 5;
	public GUITexture ae86;
	public GUITexture rx7fc;
	public GUITexture rx7fd;
	public GUITexture skyline;
	public GUITexture sil80;
	public GUITexture evo;
	public GUITexture player1;
	public GUITexture player2;
	/// <summary>
	/// Static car name taken from the tapped car button, "car" until one is picked.
	/// </summary>
	static public string choice = "car";
	/// <summary>
	/// Lobby step: "none" before a player button is tapped, then "1" (host) or "2" (joiner). The
	/// car branches act only on "1" or "2".
	/// </summary>
	public string player = "none";
	public virtual void Awake () {
		player1 = GameObject.Find("player1").guiTexture;
		player2 = GameObject.Find("player2").guiTexture;
		ae86 = GameObject.Find("ae86").guiTexture;
		rx7fc = GameObject.Find("rx7fc").guiTexture;
		rx7fd = GameObject.Find("rx7fd").guiTexture;
		sil80 = GameObject.Find("sil80").guiTexture;
		skyline = GameObject.Find("skyline").guiTexture;
		evo = GameObject.Find("evo").guiTexture;
		menubutton = GameObject.Find("menu").guiTexture;
		retrybutton = GameObject.Find("retry").guiTexture;
		pausebutton = GameObject.Find("pause").guiTexture;
		gobutton = GameObject.Find("go").guiTexture;
		ipadress = GameObject.Find("ipnumber");
		startgame = GameObject.Find("countdown");
		counter = GameObject.Find("counter");
		// Cars stay held until the countdown in Startrace sets this back to true.
		carcontrolmultiplayer.go = false;
		counter.guiText.enabled = false;
		(player1.guiTexture).enabled = true;
		(player2.guiTexture).enabled = true;
		ipadress.guiText.enabled = false;
		gobutton.guiTexture.enabled = false;
		menubutton.guiTexture.enabled = false;
		retrybutton.guiTexture.enabled = false;
		(ae86.guiTexture).enabled = false;
		(rx7fc.guiTexture).enabled = false;
		(skyline.guiTexture).enabled = false;
		(rx7fd.guiTexture).enabled = false;
		(sil80.guiTexture).enabled = false;
		(evo.guiTexture).enabled = false;
		// Retry reloads this scene, so the countdown and player step are reset here and not only
		// by the field initialisers.
		countdown = 5;
		player = "none";
		// A retry from the pause menu arrives with timeScale 0 and the sound off, so both are set back.
		Time.timeScale = 1;
		AudioListener.volume = 1;
}
	
	
	public virtual void Start () {
		
	}
	
	public virtual void Update () {
		// Each button has its own pass over all touches. A car acts only while disconnected and
		// after a player is chosen.
		foreach (Touch touch in Input.touches) {
		if(touch.phase == TouchPhase.Began) {
		if(evo.HitTest(touch.position)) {
		if(Network.peerType == NetworkPeerType.Disconnected && player == "1") {
		choice = "evo";
		// One allowed connection: the second player.
		Network.InitializeServer(1,listenPort,useNAT);
		(evo.guiTexture).enabled = false;
		(ae86.guiTexture).enabled = false;
		(rx7fc.guiTexture).enabled = false;
		(rx7fd.guiTexture).enabled = false;
		(skyline.guiTexture).enabled = false;
		(sil80.guiTexture).enabled = false;
		ipadress.guiText.enabled = true;
		// The host's local IP is shown so the second player can type it.
		ipadress.guiText.text = Network.player.ipAddress;
		gobutton.guiTexture.enabled = true;
}
 else if(Network.peerType == NetworkPeerType.Disconnected && player == "2") {
choice = "evo";
(evo.guiTexture).enabled = false;
(ae86.guiTexture).enabled = false;
(rx7fc.guiTexture).enabled = false;
(rx7fd.guiTexture).enabled = false;
(sil80.guiTexture).enabled = false;
(skyline.guiTexture).enabled = false;
gobutton.guiTexture.enabled = true;
// The keyboard is prefilled with connectip. Its text is read when go is tapped.
keyboard = TouchScreenKeyboard.Open(connectip);
}
}
}
}
		
		// Same as the evo block, differing only in the value stored in choice.
		foreach (Touch touch in Input.touches) {
		if(touch.phase == TouchPhase.Began) {
		if(sil80.HitTest(touch.position)) {
		if(Network.peerType == NetworkPeerType.Disconnected && player == "1") {
		choice = "sil80";
		Network.InitializeServer(1,listenPort,useNAT);
		(evo.guiTexture).enabled = false;
		(ae86.guiTexture).enabled = false;
		(rx7fc.guiTexture).enabled = false;
		(rx7fd.guiTexture).enabled = false;
		(skyline.guiTexture).enabled = false;
		(sil80.guiTexture).enabled = false;
		ipadress.guiText.enabled = true;
		ipadress.guiText.text = Network.player.ipAddress;
		gobutton.guiTexture.enabled = true;
}
 else if(Network.peerType == NetworkPeerType.Disconnected && player == "2") {
choice = "sil80";
(evo.guiTexture).enabled = false;
(ae86.guiTexture).enabled = false;
(rx7fc.guiTexture).enabled = false;
(rx7fd.guiTexture).enabled = false;
(sil80.guiTexture).enabled = false;
(skyline.guiTexture).enabled = false;
gobutton.guiTexture.enabled = true;
keyboard = TouchScreenKeyboard.Open(connectip);
}
		}
		}
		}
		
foreach (Touch touch in Input.touches) {
		if(touch.phase == TouchPhase.Began) {
		if(rx7fc.HitTest(touch.position)) {
		if(Network.peerType == NetworkPeerType.Disconnected && player == "1") {
		choice = "rx7fc";
		Network.InitializeServer(1,listenPort,useNAT);
		(evo.guiTexture).enabled = false;
		(ae86.guiTexture).enabled = false;
		(rx7fc.guiTexture).enabled = false;
		(rx7fd.guiTexture).enabled = false;
		(sil80.guiTexture).enabled = false;
		(skyline.guiTexture).enabled = false;
		ipadress.guiText.enabled = true;
		ipadress.guiText.text = Network.player.ipAddress;
		gobutton.guiTexture.enabled = true;
}
 else if(Network.peerType == NetworkPeerType.Disconnected && player == "2") {
choice = "rx7fc";
(evo.guiTexture).enabled = false;
(ae86.guiTexture).enabled = false;
(rx7fc.guiTexture).enabled = false;
(rx7fd.guiTexture).enabled = false;
(sil80.guiTexture).enabled = false;
(skyline.guiTexture).enabled = false;
gobutton.guiTexture.enabled = true;
keyboard = TouchScreenKeyboard.Open(connectip);
}
		}
		}
		}
		
		foreach (Touch touch in Input.touches) {
		if(touch.phase == TouchPhase.Began) {
		if(rx7fd.HitTest(touch.position)) {
		if(Network.peerType == NetworkPeerType.Disconnected && player == "1") {
		choice = "rx7fd";
		Network.InitializeServer(1,listenPort,useNAT);
		(evo.guiTexture).enabled = false;
		(ae86.guiTexture).enabled = false;
		(rx7fc.guiTexture).enabled = false;
		(rx7fd.guiTexture).enabled = false;
		(sil80.guiTexture).enabled = false;
		(skyline.guiTexture).enabled = false;
		ipadress.guiText.enabled = true;
		ipadress.guiText.text = Network.player.ipAddress;
		gobutton.guiTexture.enabled = true;
}
 else if(Network.peerType == NetworkPeerType.Disconnected && player == "2") {
choice = "rx7fd";
(evo.guiTexture).enabled = false;
(ae86.guiTexture).enabled = false;
(rx7fc.guiTexture).enabled = false;
(rx7fd.guiTexture).enabled = false;
(sil80.guiTexture).enabled = false;
(skyline.guiTexture).enabled = false;
gobutton.guiTexture.enabled = true;
keyboard = TouchScreenKeyboard.Open(connectip);
}
		}
		}
		}
foreach (Touch touch in Input.touches) {
		if(touch.phase == TouchPhase.Began) {
		if(skyline.HitTest(touch.position)) {
		if(Network.peerType == NetworkPeerType.Disconnected && player == "1") {
		choice = "skyline";
		Network.InitializeServer(1,listenPort,useNAT);
		(evo.guiTexture).enabled = false;
		(ae86.guiTexture).enabled = false;
		(rx7fc.guiTexture).enabled = false;
		(rx7fd.guiTexture).enabled = false;
		(skyline.guiTexture).enabled = false;
		(sil80.guiTexture).enabled = false;
		ipadress.guiText.enabled = true;
		ipadress.guiText.text = Network.player.ipAddress;
		gobutton.guiTexture.enabled = true;
}
 else if(Network.peerType == NetworkPeerType.Disconnected && player == "2") {
choice = "skyline";
(evo.guiTexture).enabled = false;
(ae86.guiTexture).enabled = false;
(rx7fc.guiTexture).enabled = false;
(rx7fd.guiTexture).enabled = false;
(skyline.guiTexture).enabled = false;
(sil80.guiTexture).enabled = false;
gobutton.guiTexture.enabled = true;
keyboard = TouchScreenKeyboard.Open(connectip);
}
		}
		}
		}
		
		foreach (Touch touch in Input.touches) {
		if(touch.phase == TouchPhase.Began) {
		if(ae86.HitTest(touch.position)) {
		if(Network.peerType == NetworkPeerType.Disconnected && player == "1") {
		choice = "ae86";
		Network.InitializeServer(1,listenPort,useNAT);
		(evo.guiTexture).enabled = false;
		(ae86.guiTexture).enabled = false;
		(rx7fc.guiTexture).enabled = false;
		(rx7fd.guiTexture).enabled = false;
		(skyline.guiTexture).enabled = false;
		(sil80.guiTexture).enabled = false;
		ipadress.guiText.enabled = true;
		ipadress.guiText.text = Network.player.ipAddress;
		gobutton.guiTexture.enabled = true;
}
 else if(Network.peerType == NetworkPeerType.Disconnected && player == "2") {
choice = "ae86";
(evo.guiTexture).enabled = false;
(ae86.guiTexture).enabled = false;
(rx7fc.guiTexture).enabled = false;
(rx7fd.guiTexture).enabled = false;
(skyline.guiTexture).enabled = false;
(sil80.guiTexture).enabled = false;
gobutton.guiTexture.enabled = true;
keyboard = TouchScreenKeyboard.Open(connectip);
}
		}
		}
		}

		foreach (Touch touch in Input.touches) {
		if(touch.phase == TouchPhase.Began) {
		// Requires player "none", so a player can be picked once per scene load.
		if(player1.HitTest(touch.position) && Network.peerType == NetworkPeerType.Disconnected && player == "none") {
		(player1.guiTexture).enabled = false;
		(player2.guiTexture).enabled = false;
		(evo.guiTexture).enabled = true;
		(ae86.guiTexture).enabled = true;
		(rx7fc.guiTexture).enabled = true;
		(rx7fd.guiTexture).enabled = true;
		(sil80.guiTexture).enabled = true;
		(skyline.guiTexture).enabled = true;
		player = "1";
}
}	
}

foreach (Touch touch in Input.touches) {
		if(touch.phase == TouchPhase.Began) {
		if(player2.HitTest(touch.position) && Network.peerType == NetworkPeerType.Disconnected && player == "none") {
		(player1.guiTexture).enabled = false;
		(player2.guiTexture).enabled = false;
		(evo.guiTexture).enabled = true;
		(ae86.guiTexture).enabled = true;
		(rx7fc.guiTexture).enabled = true;
		(rx7fd.guiTexture).enabled = true;
		(sil80.guiTexture).enabled = true;
		(skyline.guiTexture).enabled = true;
		player = "2";
 }
}
}

foreach (Touch touch in Input.touches) {
		if(touch.phase == TouchPhase.Began) {
		// Go only counts while shown, which is after a car tap or OnServerInitialized.
		if(gobutton.HitTest(touch.position) && gobutton.guiTexture.enabled == true) {
		if(Network.isServer) {
			// RPCMode.All includes the server itself, so both devices show the counter and run
			// their own countdown.
			this.networkView.RPC("Readytorace",RPCMode.All);
			ipadress.guiText.enabled = false;
			gobutton.guiTexture.enabled = false;
		}
		else if (Network.peerType == NetworkPeerType.Disconnected) {
			// The connection finishes later. On success, OnConnectedToServer runs on this side.
			connectip = keyboard.text;
			Network.Connect(connectip,listenPort);
			gobutton.guiTexture.enabled = false;
		}
    }
    }
} 
foreach (Touch touch in Input.touches) {
		if(touch.phase == TouchPhase.Began) {
		if(pausebutton.HitTest(touch.position)) {
		// Pausing toggles between exactly 1 and 0, the only timeScale values set here. While
		// paused, Time.deltaTime is 0, so the countdown freezes.
		if(Time.timeScale == 1) {
		Time.timeScale = 0;
		// Menu and retry are shown only while paused. Their handlers also require them to be
		// enabled.
		menubutton.guiTexture.enabled = true;
		retrybutton.guiTexture.enabled = true;
		AudioListener.volume = 0;
		} else if(Time.timeScale == 0) {
			Time.timeScale = 1;
			menubutton.guiTexture.enabled = false;
			retrybutton.guiTexture.enabled = false;
			AudioListener.volume = 1;
		}
    }
    }
} 

foreach (Touch touch in Input.touches) {
		if(touch.phase == TouchPhase.Began) {
		if(menubutton.HitTest(touch.position) && menubutton.guiTexture.enabled == true) {
		// Disconnect waits up to 200 ms to tell the peer before the menu scene loads.
		Network.Disconnect(200);
		Application.LoadLevel("menu");
 }
}
}

foreach (Touch touch in Input.touches) {
		if(touch.phase == TouchPhase.Began) {
		if(retrybutton.HitTest(touch.position) && retrybutton.guiTexture.enabled == true) {
		Network.Disconnect(200);
		// Reloads the current scene, so Awake runs again and restores the lobby state.
		Application.LoadLevel(Application.loadedLevel);
 }
}
}
	// The counter is shown by Readytorace and hidden at the end of Startrace, which bounds how
	// long Startrace is called each frame.
	if(counter.guiText.enabled == true)Startrace();
}

/// <summary>
/// Unity calls this on the host once the server is up. It shows the IP and go again and hides the
/// player buttons.
/// </summary>
public virtual void OnServerInitialized() {
		(player1.guiTexture).enabled = false;
		(player2.guiTexture).enabled = false;
		ipadress.guiText.enabled = true;
		ipadress.guiText.text = Network.player.ipAddress;
		gobutton.guiTexture.enabled = true;
}

/// <summary>
/// Client-side callback after Network.Connect succeeds.
/// </summary>
public virtual void OnConnectedToServer() {
		(player1.guiTexture).enabled = false;
		(player2.guiTexture).enabled = false;
}

	/// <summary>
	/// Only shows the counter; Update then drives the countdown through Startrace.
	/// </summary>
	[RPC] public virtual void Readytorace ()
{
	counter.guiText.enabled = true;
	
}
	
/// <summary>
/// Called once a frame while the counter is shown. Starting from 5, the text stays unchanged until
/// countdown drops to 4. Later checks overwrite earlier ones: at 1.5, "three", "two" and "one" are
/// set in turn, leaving "one".
/// </summary>
public virtual void Startrace() {
if(countdown > 0) countdown -= Time.deltaTime;

if(countdown <= 4) counter.guiText.text = "three";
if(countdown <= 3) counter.guiText.text = "two";
if(countdown <= 2) counter.guiText.text = "one";
if(countdown <= 1) counter.guiText.text = "go!!";

// At or below 0, the cars are released and the counter hidden, so Update stops calling this.
// countdown stays at or below 0 until the next Awake.
if(countdown <= 0) {
	carcontrolmultiplayer.go = true;
	counter.guiText.enabled = false;
}
}
}
