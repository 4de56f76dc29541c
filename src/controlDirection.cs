/*
 * Slides this aiming marker in z while a finger that began on the rock is dragged or lifted right
 * of x 80. It shows the arrow only while the active rock lies at a lower x than the marker.
 * addForceOnTouch aims from the rock toward this marker.
 */
using UnityEngine;

[System.Serializable]
public class controlDirection : MonoBehaviour {
  
  private GameObject activeRock;
  public GameObject thisArrow;
 
  private Transform target;
  private Vector3 targetStartPos;

  public void Start () {
    activeRock = GameObject.FindWithTag ("ActiveRock");
    target = transform;
    targetStartPos = target.position;
    
    GameObject GUIGameObject = GameObject.Find("GUI_HUD");
    GUIFunctions = (GUIFunctions)GUIGameObject.GetComponent("GUIFunctions");
  }

  public void Update () {
    if (activeRock.transform.position.x < target.position.x) {
      thisArrow.active = true;
    } else {
      thisArrow.active = false;
    }
  }
  

  private GUIFunctions GUIFunctions;
   
  public void FixedUpdate() {

      if (!GUIFunctions.fullscreenMenu) {  
        foreach (iPhoneTouch touch in iPhoneInput.touches) {
          if (GUIFunctions.fingerOnRock[touch.fingerId] == true) {
            if (touch.phase == iPhoneTouchPhase.Ended || touch.phase == iPhoneTouchPhase.Moved) {
              if (touch.position.x > 80) {
                  
                // The offset is 0.0045 per pixel measured from x 200: x 80 shifts z by +0.54, x
                // 200 by zero, and x 300 by -0.45.
                float newZ = targetStartPos.z + (120-(touch.position.x-80)) * 0.0045f;
                
                
                Vector3 tempPos = target.position;
                tempPos.z = newZ;
                target.position = tempPos;
              }
            }
          }
        }
      }
  }
}
