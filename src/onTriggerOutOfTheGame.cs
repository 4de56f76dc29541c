/*
 * When a rock enters this trigger, starts its TakeOutOfTheGame; detectCollision is true by
 * default, so the rock keeps colliding once out.
 */
using UnityEngine;

[System.Serializable]
public class onTriggerOutOfTheGame : MonoBehaviour {

  public bool detectCollision = true;

  public void OnTriggerEnter (Collider col) {
 
    // DETECTION
    if (col.gameObject.CompareTag("RockTeam1") || col.gameObject.CompareTag("RockTeam2") || col.gameObject.CompareTag("ActiveRock")) {
 
      rockStats targetRockStats = (rockStats)col.gameObject.GetComponent("rockStats");  
      targetRockStats.StartCoroutine(targetRockStats.TakeOutOfTheGame(detectCollision));
    }
  }
}
