/*
 * Tracks one rock's state for the game controller: moving, in play, in the house and FGZ flags.
 * Start finds the GameController, gives the rock a random yaw and sets isOn. FixedUpdate reports
 * any x change to the controller as movement. TakeOutOfTheGame either raises an FGZ fault or marks
 * the rock out, fades it through ShaderChange and SetOpacityOffset, and clears the camera target
 * for the active rock. The trigger handlers remove a stopped rock in the hog areas and track house
 * entry and exit.
 */
using UnityEngine;
using System.Collections;

/*
  Contains information about rocks
*/

[System.Serializable]
public class rockStats : MonoBehaviour {

  public bool isOn = false;
  public bool isTransparent = false;
  public int rockID;
  
  public bool isMoving = false;
  public float lastPos;
  public bool inTheGame = true;
  public bool inTheHouse = false;
  public bool inTheFGZ = false;
  
  public int team;
  public float sqrVelocity;
  
  public bool FGZProtected = false;

  public void Awake() {
    useGUILayout = false;
  }

  public GameControlScript gameController;

  public void Start () {
  
    gameController = (GameControlScript)GameObject.FindWithTag ("GameController").GetComponent("GameControlScript");
    
    /* RANDOMIZE AND STORE POSITION */
    transform.Rotate(0, 90-Random.value*180, 0);
    
    lastPos = transform.position.x;
    timeStamp = Time.time;
    
    isOn = true;
  }

  public float timeStamp;
  public float timeStep = 1;
  
  public void FixedUpdate() {
    if (inTheGame ) {
      // Movement is judged by an exact comparison on x alone, so any x drift counts as moving.
      if (lastPos != transform.position.x) {
        isMoving = true;
        gameController.rockIsMoving(rockID);
      } else {
        isMoving = false;
      }
      
      lastPos = transform.position.x;
    } 
  }



  public float returnDistance(Vector3 targetPos) {
    float hDistance = 0f;
    
    // Rocks out of play return 0 and Vector3.zero.
    if (inTheGame) {
      hDistance = Vector3.Distance( targetPos, transform.position );
    }
    
    return hDistance;
  }
  
  public Vector3 returnRelativePosition(Vector3 targetPos) {
    Vector3 relativePos = Vector3.zero;
    
    if (inTheGame) {
      relativePos = targetPos - transform.position;
    }
    
    return relativePos;
  }
  
  public IEnumerator TakeOutOfTheGame (bool detectCol) {
  
    // The fault applies when the rock is FGZProtected, belongs to a team other than whose turn it
    // is, and the turn is below FGZTurnLimit; the rock then stays in play.
    if (FGZProtected == true && gameController.whosTurn != team && gameController.currentTurn < gameController.FGZTurnLimit) { //This rock went into FGZ even if it was not allowed
    print("FAULT! This rock was protected!");
      inTheFGZ = true; 
      gameController.SendMessage("FGZFault");
    
      yield return new WaitForSeconds(0.5f);
    }
    else {
      inTheGame = false;
      rigidbody.detectCollisions = detectCol;
      
      // isTransparent keeps the fade component from being added twice.
      if (isTransparent == false) {
        isTransparent = true;
        
        ShaderChange script = (ShaderChange)gameObject.AddComponent("ShaderChange");  
        script.oldMaterial = renderer.material;
        script.Change();
        
      gameObject.BroadcastMessage("SetOpacityOffset", 0.4f*-1);
   
      }
     
      if (gameObject.CompareTag("ActiveRock")) {
        gameController.StartCoroutine(gameController.SetCameraTarget(null));
      }
    }
  }
  
  public void DestroyRock () {
    Destroy(gameObject);
  }

  public void OnTriggerStay (Collider other) {
    if (inTheGame == true && isMoving==false) {
      // This check runs every physics step, so only a rock that stops inside a hog area is
      // removed; inTheGame turning false stops any repeat.
      if (other == gameController.hogArea || other == gameController.farHogArea) {
        StartCoroutine(TakeOutOfTheGame(false));
      }
    } 
  }
  
  public void OnTriggerEnter (Collider other) {
    if (isOn == true) {
  
      if (other == gameController.house) {
        inTheHouse = true;
        inTheFGZ = false;
      }
    }  
    
  }
  
  public void OnTriggerExit (Collider other) {
    if (isOn == true) {
      if (other == gameController.house) {
        inTheHouse = false;
      }
    }
  }
}
