/*
 * Makes a thrown rock curl. Start gives a one-time spin in the sign of curlingAmount, with no spin
 * when the amount is within ±0.1. Each physics step measures the rock's x movement since the last
 * step and uses it to pick a factor. That factor blends torque and sideways force from their
 * minimum toward a maximum scaled by the amount's size, and both are applied while the rock moves.
 * The component removes itself on any collision, or when the rock is still after three seconds.
 */
using UnityEngine;

[System.Serializable]
public class curlingScript : MonoBehaviour {
  
  public Transform activeRock;
  public Vector3 aRockLastPos;
  public bool rockIsMoving = false;

  // our starting time
  private float startTime;

  public float curlingAmount;
  public float curlingDirection;

  public float constantTorqueMin = 0.5f;
  public float constantSideForceMin = 0.01f;
  public float constantTorqueMax = 1.65f;
  public float constantSideForceMax = 0.35f;

  public float startTorque = 1;
  public float constantTorque = 0;
  public float constantSideForce = 0;
  

  public void Start () {
    activeRock = GameObject.FindWithTag ("ActiveRock").transform;

    startTime = Time.time;
    
    if (curlingAmount < 0.1f && curlingAmount > 0.1f*-1) {
      startTorque = 0;
      constantTorqueMax = 0;
      constantSideForceMax = 0;
    } else {
      constantTorque = constantTorqueMin;
      constantSideForce = constantSideForceMin;
    }
    
    curlingDirection = Mathf.Sign(curlingAmount);
    activeRock.rigidbody.AddRelativeTorque(Vector3.up * curlingDirection * startTorque);
  }
  
  public float mFactor = 0f;
  public void ChangeFactor(float newFactor) {
    if (mFactor != newFactor) {
      mFactor = newFactor;
      // For an amount of 0.5 and a factor of 1, the torque is 1.65 × 0.5 = 0.825; a factor of 0
      // gives the minimum, 0.5.
      constantTorque = Mathf.Lerp(constantTorqueMin, constantTorqueMax*Mathf.Abs(curlingAmount), mFactor);
      constantSideForce = Mathf.Lerp(constantSideForceMin, constantSideForceMax*Mathf.Abs(curlingAmount), mFactor);
    }
  }
  
  public void FixedUpdate() {
    Vector3 rockMoved = activeRock.position - aRockLastPos;
    
    if (rockMoved.x > 0.005f) {
      rockIsMoving = true;
    } else { 
      rockIsMoving = false;
      
      //After 3s destroy this script
      if (Time.time-startTime > 3) Destroy(this);   

    }

    // Clac. how much inpact off-axis gets on the rock
    if (curlingAmount != 0.0f) {
      // The very fastest steps (above 0.2) and the slowest (below 0.005) get 0. The peak of 1 lies
      // between 0.02 and 0.06. Between 0.15 and 0.2, the previous factor is kept.
      if (rockMoved.x > 0.200f) {
        ChangeFactor(0f);
      } else if (rockMoved.x < 0.005f) {
        ChangeFactor(0f);
      } else if (rockMoved.x < 0.010f) {
        ChangeFactor(0.7f);
      } else if (rockMoved.x < 0.020f) {
        ChangeFactor(0.9f);
      } else if (rockMoved.x < 0.060f) {
        ChangeFactor(1f);
      } else if (rockMoved.x < 0.07f) {
        ChangeFactor(0.7f);
      } else if (rockMoved.x < 0.085f) {
        ChangeFactor(0.5f);
      } else if (rockMoved.x < 0.110f) {
        ChangeFactor(0.35f);
      } else if (rockMoved.x < 0.150f) {
        ChangeFactor(0.20f);
      }
    }


    if (rockIsMoving == true) {
      activeRock.rigidbody.AddTorque(Vector3.up * rockMoved.x * curlingDirection*constantTorque);
      activeRock.rigidbody.AddForce(new Vector3(0, 0, -1)*curlingDirection*constantSideForce);
    }
    aRockLastPos = activeRock.position;
  }
  

  
  public void OnCollisionEnter (Collision collision) {
    Destroy(this);
  }
}
