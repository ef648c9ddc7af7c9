using UnityEngine;

[System.Serializable]
public class onmousedownmobile : MonoBehaviour
{
 /// <summary>
 /// This turns each new touch into an OnMouseDown on the first collider that the camera ray hits.
 /// </summary>
 public virtual void Update(){
        RaycastHit hit;
        for(var i=0; i<Input.touchCount; ++i) {
            if (Input.GetTouch(i).phase == TouchPhase.Began) {
                var ray=camera.ScreenPointToRay(Input.GetTouch(i).position);
                // A collider without an OnMouseDown, such as the ground, is passed over.
                if(Physics.Raycast(ray,out hit))
               hit.transform.gameObject.SendMessage("OnMouseDown", SendMessageOptions.DontRequireReceiver);
            }
        }
    }
}
