/*
 * Reads aiming touches, meaning those not holding the rock, below y 240 and right of x 80, and
 * turns each into a signed curl angle capped at 120 degrees. The angle is stored in touchAngle,
 * which addForceOnTouch reads when throwing. It also rotates both arrows, showing the right arrow
 * for angles of 5 or more, the left arrow for -5 or less, and neither in between.
 */
using UnityEngine;

[System.Serializable]
public class controlAngle : MonoBehaviour {
  
  public GameObject activeRock;
  public GameObject leftArrow;
  public GameObject rightArrow;
 
  private Transform target;
  private Vector3 targetStartPos;

  public float touchAngle;

  public void Start () {
    activeRock = GameObject.FindWithTag ("ActiveRock");
    target = transform;
    targetStartPos = target.position;
    
    GameObject GUIGameObject = GameObject.Find("GUI_HUD");
    GUIFunctions = (GUIFunctions)GUIGameObject.GetComponent("GUIFunctions");
    
    rightArrow.active = false;
    leftArrow.active = false;
  }

  public void Update () {
    
  }
  

  private GUIFunctions GUIFunctions;
   
  public void FixedUpdate() {

      if (!GUIFunctions.fullscreenMenu) {  
        foreach (iPhoneTouch touch in iPhoneInput.touches) {
          
          if (GUIFunctions.fingerOnRock[touch.fingerId] != true) {
            if (touch.phase == iPhoneTouchPhase.Ended || touch.phase == iPhoneTouchPhase.Moved) {
              if (touch.position.y < 240) {
                if (touch.position.x > 80) {
                                
                  // The size comes from the angle between straight down and the offset from the
                  // touch to the point (200,114): a touch at (300,114) gives (-100,0), which is 90
                  // degrees.
                  touchAngle = Vector3.Angle( new Vector3(0,-100,0), new Vector3(200,114,0) - (Vector3)touch.position);
                 
                   if (touchAngle > 120) touchAngle = 120;
                  
                  // Vector3.Angle has no sign, so touches left of x 200 are made negative.
                  if (touch.position.x < 200) touchAngle *= -1;
                  
                  leftArrow.transform.rotation = Quaternion.AngleAxis(90+touchAngle*0.7f, Vector3.up);
                  rightArrow.transform.rotation = leftArrow.transform.rotation;
                  
                  if (touchAngle > -5 && touchAngle < 5) {
                    leftArrow.active = false;
                    rightArrow.active = false;
                  } else if (touchAngle > -5) {
                    leftArrow.active = false;
                rightArrow.active = true;
                  } else {
                    rightArrow.active = false;
                    leftArrow.active = true;
                  }
                }
              }
            }
          }
        }
      }
  }
}
