using UnityEngine;

[System.Serializable]
public class loadlevel : MonoBehaviour
{
 /// <summary>
 /// Each true branch below calls LoadLevel, and the checks run from least to most specific, so the
 /// scene name is built from the track object's own name plus suffixes in a fixed order: reverse,
 /// night, multiplayer.
 /// </summary>
 public virtual void OnMouseDown() {
 var isreverse = true;
  if(reverseselect.reverse == false) {
  Application.LoadLevel(this.gameObject.name);
  this.audio.Play();
  Handheld.StartActivityIndicator();
   }
   if(reverseselect.reverse == isreverse) {
   Application.LoadLevel(this.gameObject.name + "reverse");
   this.audio.Play();
   Handheld.StartActivityIndicator();
   }
   // isreverse is only the constant true, so this reads as "night is on".
   if(timeselect.night == isreverse && reverseselect.reverse == false) {
   Application.LoadLevel(this.gameObject.name + "night");
   this.audio.Play();
   Handheld.StartActivityIndicator();
   }
   if(timeselect.night == isreverse && reverseselect.reverse == isreverse) {
   Application.LoadLevel(this.gameObject.name + "reversenight");
   this.audio.Play();
   Handheld.StartActivityIndicator();
   }
   if(playersselect.multiplayer == isreverse) {
   Application.LoadLevel(this.gameObject.name + "multiplayer");
   this.audio.Play();
   Handheld.StartActivityIndicator();
   }
   if(playersselect.multiplayer == isreverse && reverseselect.reverse == isreverse) {
   Application.LoadLevel(this.gameObject.name + "reversemultiplayer");
   this.audio.Play();
   Handheld.StartActivityIndicator();
   }
   if(playersselect.multiplayer == isreverse && timeselect.night == isreverse) {
   Application.LoadLevel(this.gameObject.name + "nightmultiplayer");
   this.audio.Play(); 
   Handheld.StartActivityIndicator();
    }
   // All three options together give the name plus "reversenightmultiplayer".
   if(playersselect.multiplayer == isreverse && timeselect.night == isreverse && reverseselect.reverse == isreverse) {
   Application.LoadLevel(this.gameObject.name + "reversenightmultiplayer");
   this.audio.Play();
   Handheld.StartActivityIndicator();
    }
   }
}
