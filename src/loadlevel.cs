/*
 * Loads the scene named after the clicked object, adding the suffixes "reverse", "night" and
 * "multiplayer" from the static flags reverseselect.reverse, timeselect.night and
 * playersselect.multiplayer.
 */
using UnityEngine;

[System.Serializable]
public class loadlevel : MonoBehaviour
{
 /// <summary>
 /// Each check runs on its own, and the checks go from the fewest flags to the most. With reverse
 /// and night both set, the click loads name+"reverse" and then name+"reversenight", playing the
 /// sound and starting the activity indicator each time.
 /// </summary>
 public virtual void OnMouseDown() {
  if(reverseselect.reverse == false) {
  Application.LoadLevel(this.gameObject.name);
  this.audio.Play();
  Handheld.StartActivityIndicator();
   }
   if(reverseselect.reverse == true) {
   Application.LoadLevel(this.gameObject.name + "reverse");
   this.audio.Play();
   Handheld.StartActivityIndicator();
   }
   if(timeselect.night == true && reverseselect.reverse == false) {
   Application.LoadLevel(this.gameObject.name + "night");
   this.audio.Play();
   Handheld.StartActivityIndicator();
   }
   if(timeselect.night == true && reverseselect.reverse == true) {
   Application.LoadLevel(this.gameObject.name + "reversenight");
   this.audio.Play();
   Handheld.StartActivityIndicator();
   }
   // The multiplayer checks do not test for reverse or night being false, so they also fire after
   // the single-player checks above.
   if(playersselect.multiplayer == true) {
   Application.LoadLevel(this.gameObject.name + "multiplayer");
   this.audio.Play();
   Handheld.StartActivityIndicator();
   }
   if(playersselect.multiplayer == true && reverseselect.reverse == true) {
   Application.LoadLevel(this.gameObject.name + "reversemultiplayer");
   this.audio.Play();
   Handheld.StartActivityIndicator();
   }
   if(playersselect.multiplayer == true && timeselect.night == true) {
   Application.LoadLevel(this.gameObject.name + "nightmultiplayer");
   this.audio.Play(); 
   Handheld.StartActivityIndicator();
    }
   if(playersselect.multiplayer == true && timeselect.night == true && reverseselect.reverse == true) {
   Application.LoadLevel(this.gameObject.name + "reversenightmultiplayer");
   this.audio.Play();
   Handheld.StartActivityIndicator();
    }
   }
}
