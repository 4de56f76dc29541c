/*
 * Turns a drag that starts on the rock into a throw: the release height sets the strength, and the
 * marker positioned by controlDirection sets the heading. Update tracks each finger in the
 * fingerOnRock table shared through GUIFunctions, stretches the arrow while dragging and calls
 * CalculateVector on a valid release. The next FixedUpdate applies the force, attaches a
 * curlingScript using the angle from controlAngle, posts force and angle to the HUD, clears the
 * finger table, sends nextPhase upward and destroys this object.
 */
using UnityEngine;

[System.Serializable]
public class addForceOnTouch : MonoBehaviour {

  // Rock that will be moved
  public Transform activeRock;
  
  public Vector3 accelerationVector;
  private bool doIt = false;
  private Transform directionMarker;
  public Transform directionArrow;
  
  public GameObject selectionRing;
  
  public float touchPosX = 0;
  public float touchPosY = 0;
  public float touchTempPosY = 0;
  public float forceStrength = 680;
  public float ForceStrengthMark1 = 237;
  public float ForceStrengthMark2 = 290;
  public float ForceStrengthMark3 = 380;
  private float lastTimeTriggered;
  public float triggerTimeOffset = 2.0f;
  
  public Vector3 aRockLastPos;
  public bool rockIsMoving = false;
  
  public int triggerCount = 0;
  public bool editorSpaceHack = false;
  
  private float timeStep;
  public controlAngle controlAngle;
  
  public Vector2[] startPos = new Vector2[5];  
  public Rect rockRect = new Rect(158, 58, 85, 95);
  
  public void Awake() {
    useGUILayout = false;
  }

  public void Start () {
    // Start expects children named controlDirection and controlAngle under this object, and a
    // GUI_HUD object carrying GUIFunctions.
    directionMarker = transform.Find("controlDirection");
    selectionRing.renderer.enabled = false;
    Transform controlAngleTransform = transform.Find("controlAngle");
    controlAngle = (controlAngle)controlAngleTransform.GetComponent("controlAngle");
    
    GameObject GUIGameObject = GameObject.Find("GUI_HUD");
    GUIFunctions = (GUIFunctions)GUIGameObject.GetComponent("GUIFunctions");
    timeStep = Time.fixedTime;  
  }

  public void CalculateVector() {

    // Only the flat heading from the rock to the marker counts: y is zeroed, and the vector is
    // normalized before use, so its length never scales the force.
    accelerationVector = directionMarker.position-activeRock.position;
    accelerationVector.y = 0;

    // Update only fires on a release while triggerCount is below 1, so a touch throw happens at
    // most once; the space key path skips that check.
    triggerCount += 1;
    doIt = true;
  }


  private GUIFunctions GUIFunctions;
  public bool showSpeedHUD = false;
  public Texture2D speedMarker;
  public Texture2D speedoMeter;

  public void Update () {
    
    if (!GUIFunctions.fullscreenMenu) {
      
      foreach (iPhoneTouch touch in iPhoneInput.touches) {
        
        if (touch.phase == iPhoneTouchPhase.Began) {
          startPos[touch.fingerId] = touch.position;
          
          // Only a touch beginning inside rockRect grabs the rock; the rest are marked off, and
          // controlAngle treats them as aiming touches.
          if (rockRect.Contains(touch.position)) { // RING
            showSpeedHUD = true;
            selectionRing.renderer.enabled = true;
            GUIFunctions.fingerOnRock[touch.fingerId] = true;
          } else {
             GUIFunctions.fingerOnRock[touch.fingerId] = false;
          }
        }
        
        if (touch.phase == iPhoneTouchPhase.Moved) {
          if (GUIFunctions.fingerOnRock[touch.fingerId] == true) {
            touchTempPosY = touch.position.y;
            // The arrow's length follows finger height: at y 300, the z scale is 0.6.
            directionArrow.localScale = new Vector3(1,1,0.002f*touchTempPosY);
 
             continue;
          }   
        }
        
        if (touch.phase == iPhoneTouchPhase.Ended) {
          if (GUIFunctions.fingerOnRock[touch.fingerId] == true) {
            // A throw needs a release above y 240 and right of x 80; a release anywhere else makes
            // no throw.
            if (touch.position.y > 240) {  // White line
              if (touch.position.x > 80 && triggerCount < 1) {
                lastTimeTriggered = Time.time;
                  
                touchPosY = touch.position.y;
                CalculateVector();
              }
            }
          }
        }
        
      }

      if (iPhoneInput.touchCount < 1) {
        showSpeedHUD = false;
        selectionRing.renderer.enabled = false;
      }
      
      // The space key throws without touch, and the flag makes FixedUpdate replace the height
      // mapping with a random whole-number strength from 245 to 299.
      if (Input.GetKeyUp("space")){
        CalculateVector();
        editorSpaceHack = true;
      }
    }

  }
  
  public void FixedUpdate() {
    if (doIt == true) {

      // Strength is mapped in two ranges. From y 240 to 425 it moves from Mark1 to Mark2, and
      // above 425 it moves toward Mark3 over 55 px. For example, y 332.5 gives a t of 0.5, about
      // 264. Lerp clamps t, so anything above y 480 gives Mark3.
      if (touchPosY-240 > 185) {
        forceStrength = Mathf.Lerp(ForceStrengthMark2, ForceStrengthMark3, (touchPosY-425)/55);    
      } else {
        forceStrength = Mathf.Lerp(ForceStrengthMark1, ForceStrengthMark2, (touchPosY-240)/185);    
      }

      if (editorSpaceHack == true) {
        forceStrength=Random.Range(245,300);
        editorSpaceHack = false;
      }

      activeRock.rigidbody.AddForce((accelerationVector.normalized) * forceStrength);
      
      doIt=false;
      
      float angle =controlAngle.touchAngle;
      
      curlingScript curlingScript = (curlingScript)activeRock.gameObject.AddComponent("curlingScript");
      // The aim angle is capped at ±120 in controlAngle, so dividing by 120 gives a curl amount
      // from -1 to 1.
      curlingScript.curlingAmount = angle/120;

      string inputInfo = "F: "+Mathf.Round(forceStrength)+",  A: ";
      // Vector3.Angle returns an unsigned 0 to 180, so a minus sign marks throws whose heading has
      // positive z.
      if (accelerationVector.z > 0) inputInfo += "-";
      inputInfo += Mathf.Round(Vector3.Angle(new Vector3(1, 0, 0), accelerationVector))+"";
      GUI_HUD.SetStatusText(inputInfo, 0);


      // Clearing the table means no finger counts as holding the next rock.
      for (int i = 0; i < GUIFunctions.fingerOnRock.Length; i++) {
          GUIFunctions.fingerOnRock[i] = false;
      }
      
      // nextPhase reaches this object and its ancestors; the whole control object, including its
      // marker children, is then destroyed.
      SendMessageUpwards("nextPhase");
      Destroy(gameObject);      
    }
  }
  

  public void OnGUI() {
    if (showSpeedHUD) {
     
      GUI.DrawTexture(new Rect(81, 25, 239, 262), speedoMeter);
      
      
      // GUI y grows downward, so the marker sits at Screen.height minus the touch height; it only
      // shows above the y 240 line, where a release would throw.
      if (touchTempPosY > 240) {
        GUI.DrawTexture(new Rect(81, Screen.height-touchTempPosY+6, 239, 12), speedMarker);
      }
      
    }
  }
  
}
