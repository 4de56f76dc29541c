/*
 * Turns this object every frame so its forward axis points at target.
 */
using UnityEngine;

[System.Serializable]
public class orientTowards : MonoBehaviour{
  public Transform target;
  
  public void Update() {
    transform.LookAt(target);
  }
}
