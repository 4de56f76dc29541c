/*
 * In each physics step, there is a 0.5% chance of a push toward random positive x and z.
 */
using UnityEngine;

[System.Serializable]
public class addForceRandomly : MonoBehaviour {

  public void FixedUpdate() {
    if (Random.value < 0.005f) {
      rigidbody.AddForce(new Vector3(Random.value, 0, Random.value)*500);
    }
  }
}
